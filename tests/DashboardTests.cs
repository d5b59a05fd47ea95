/*
 * Drives the dashboard, the accept-mission screen and the badge screens through Session commands,
 * then checks the scene and the Game model. Mission state is often set straight on the model, and
 * the dashboard is reached again through the Badges screen before its marks are read. Points show
 * on the Score panel multiplied by 10000 as kWh, so the 5-point bonus reads 50000 kWh. One test
 * closes a session and reopens its folder to check that the finish date is kept.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The dashboard, accepting a mission and the badges.
public class DashboardTests {
	// Child image idx of a mission button: 2 in progress, 3 completed, 4 and 5 on time, 6 badge.
	private static bool mark(int mission, int idx) => GameObject.Find("Mission " + mission).GetComponentsInChildren<Image>()[idx].enabled;

	[Fact]
	public void DashboardShowsDaysAndMissionStatesAndOpensEachMission() {
		using (Session s = new Session().SignUp()) {
			Assert.Equal("8", s.Text("Duration label"));
			s.Do("click Rules button");
			Assert.True(s.Shown("Remember panel"));
			s.Do("click Close");
			Assert.False(s.Shown("Remember panel"));

			Game g = s.Game;
			g.getMission(2).setUnlocked(true);
			g.getMission(2).setDate();
			g.getMission(3).setUnlocked(true);
			g.getMission(3).setDate();
			s.Expire(3);
			g.getMission(4).setUnlocked(true);
			g.getMission(4).setCompleted(true);
			s.Do("click Badges button", "click Previous");
			// Mission 1 was never unlocked, so it has no in-progress image. Mission 2 shows both
			// on-time images. Mission 3 is in progress but, after Expire(3), shows no on-time
			// image. Mission 4 is completed without its badge image.
			Assert.False(mark(1, 2));
			Assert.True(mark(2, 2) && mark(2, 4) && mark(2, 5));
			Assert.True(mark(3, 2) && !mark(3, 4));
			Assert.False(g.getMission(3).isOnTime());
			Assert.True(mark(4, 3) && !mark(4, 6));
			// A completed mission's button can't be pressed: Do reports it, and the scene stays on
			// Dashboard.
			Assert.Contains("can't be pressed", s.Do("click Mission 4"));
			Assert.Equal("Dashboard", s.Scene);

			// Where a click leads depends on the mission: the locked mission 1 asks to be accepted
			// first, while the unlocked missions 2 and 3 open SelectPerson and SelectRoom.
			s.Do("click Mission 1");
			Assert.Equal("AcceptMission", s.Scene);
			s.Do("click Cancel", "click Mission 2");
			Assert.Equal("SelectPerson", s.Scene);
			s.Do("click Previous", "click Mission 3");
			Assert.Equal("SelectRoom", s.Scene);
			s.Do("click Previous", "click Out button");
			Assert.True(Host.QuitCalled);
		}
	}

	// All four missions completed, each with its badge.
	private static void completeAll(Session s) {
		for (int i = 1; i <= 4; i++) {
			s.Game.getMission(i).setUnlocked(true);
			s.Game.getMission(i).setCompleted(true);
			s.Game.getMission(i).setBadge(true);
		}
	}

	[Fact]
	public void FinishingAllMissionsWithAllBadgesGivesTheBonus() {
		using (Session s = new Session().SignUp()) {
			completeAll(s);
			s.Do("click Badges button", "click Previous");
			Assert.True(s.Game.isFinished());
			Assert.StartsWith("La teva feina aquí ja ha acabat", s.Text("Info finish"));
			s.Do("click CloseFinish", "click CloseBadge");
			Assert.Equal("Score", s.Scene);
			// The bonus is 5 points, shown as 5 × 10000 = 50000 kWh. Next adds them to the player,
			// giving 5, and hides the finish popup.
			Assert.Equal("50000 kWh", s.Text("Info panel"));
			s.Do("click Next");
			Assert.Equal("Dashboard", s.Scene);
			Assert.Equal(5f, s.Game.getPlayer().getPoints());
			Assert.False(s.Shown("Info finish"));
		}
	}

	// Quitting at the finish popup keeps the finish; two days after the start the badge popup
	// closes with no bonus.
	[Fact]
	public void TheFinishIsSavedAndALateBadgePopupClosesWithoutTheBonus() {
		string folder;
		DateTime finished;
		using (Session s = new Session().SignUp()) {
			folder = s.Folder;
			// Reflection writes the private startDate three days back, so the finish falls more
			// than two days after the start; nothing is left to add.
			typeof(Game).GetField("startDate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(s.Game, DateTime.Now.AddDays(-3));
			completeAll(s);
			s.Do("click Badges button", "click Previous", "click CloseFinish", "click CloseBadge");
			Assert.Equal("Dashboard", s.Scene);
			Assert.False(s.Shown("Info badge"));
			Assert.Equal(0f, s.Game.getPlayer().getPointsToAdd());
			finished = s.Game.getFinishedDate();
			s.Do("click Out button");
		}
		// A second Session over the same folder logs back in: the finish popup stays hidden and
		// the finished date matches the one read before quitting.
		using (Session s = new Session(folder)) {
			s.Do("click Login button");
			Assert.False(s.Shown("Info finish"));
			Assert.Equal(finished, s.Game.getFinishedDate());
		}
	}

	[Fact]
	public void AcceptingUnlocksAndDatesTheMissionAndCancelLeavesItLocked() {
		using (Session s = new Session().SignUp()) {
			s.Do("click Mission 3");
			Assert.Equal("Bogeria Energètica - Missió Electricista", s.Text("Title"));
			s.Do("click Cancel");
			Assert.False(s.Game.getMission(3).isUnlocked());
			Assert.Equal(0, s.Count("updatemission.php"));
			s.Do("click Mission 3", "click Ok");
			Assert.Equal("SelectRoom", s.Scene);
			Mission m = s.Game.getMission(3);
			Assert.True(m.isUnlocked());
			Assert.InRange(m.getStartDate(), DateTime.Now.AddMinutes(-1), DateTime.Now);
			// The end date lies 48 hours after the start; the range allows ±0.01 h, about 36
			// seconds.
			Assert.InRange((m.getEndDate() - m.getStartDate()).TotalHours, 47.99, 48.01);
			Assert.Equal("True", s.Server.Requests.FindLast(r => r.script == "updatemission.php").fields["unlocked"]);
			s.Do("click Previous", "click Mission 1", "click Ok");
			Assert.Equal("SelectPerson", s.Scene);
		}
	}

	[Fact]
	public void BadgesShowTheMissionsThatHaveOneAndTheFifthWithAllFour() {
		using (Session s = new Session().SignUp()) {
			s.Game.getMission(1).setBadge(true);
			s.Game.getMission(3).setBadge(true);
			s.Do("click Badges button");
			// Badges 1 to 4 follow the missions' badges. Badge5 appears only once all four are
			// set, as the second check shows after badges 2 and 4 are added.
			Assert.Equal((true, false, true, false, false), (s.Shown("Badge1"), s.Shown("Badge2"), s.Shown("Badge3"), s.Shown("Badge4"), s.Shown("Badge5")));
			s.Game.getMission(2).setBadge(true);
			s.Game.getMission(4).setBadge(true);
			s.Do("click Previous", "click Badges button");
			Assert.True(s.Shown("Badge4") && s.Shown("Badge5"));
		}
	}
}
