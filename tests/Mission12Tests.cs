/*
 * Exercises mission 1 (pairing a member's emotion with an appliance), mission 2 (behaviours, the
 * green question and its feedback), the Score screen and the ranking. UI steps go through Session
 * and post to the test server, which the tests count by script name. Direct edits to Game members
 * post nothing. Points to add are read against the kWh text, and a late mission earns 60 %:
 * mission 1's 4 points become 2.4, shown as 24000 kWh.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Missions 1 and 2, the score and the ranking.
public class Mission12Tests {
	// Adds one combination through Mission1: the emotion, the appliance, Next and Ok.
	private static string combine(Session s, string emotion, string appliance) {
		return s.Do("click Plus button", "click " + emotion, "click " + appliance, "click Next", "click Ok");
	}

	private static void fill(Member m, int count) {
		for (int i = 0; i < count; i++) {
			// Writes straight to the model, so no addcombination.php request is made; count must
			// not exceed the length of Scenes.Appliances, or the indexing throws.
			m.addCombination(new Combination("Calma", "Calma", Scenes.Appliances[i], Scenes.Appliances[i]));
		}
	}

	[Fact]
	public void Mission1TakesFiveCombinationsPerMemberThenCompletesWithTheBadge() {
		using (Session s = new Session().SignUp()) {
			s.Do("click Mission 1", "click Ok", "click Member1 button");
			Assert.Equal("Joan", s.Text("Member image"));
			// Next before an appliance is chosen shows the Error and no confirming Message. After
			// the wait, the appliance is picked and the pair goes through to CombinationList.
			s.Do("click Plus button", "click Alegria", "click Next");
			Assert.True(s.Shown("Error"));
			Assert.False(s.Shown("Message"));
			s.Do("wait 3", "click Televisió", "click Next", "click Ok");
			Assert.Equal("CombinationList", s.Scene);
			Assert.Equal("Alegria", s.Text("Comb1"));
			Assert.Equal("Televisió", s.Server.Requests.Last().fields["appliance"]);
			combine(s, "Tristesa", "Televisió");
			Assert.Equal("Mission1", s.Scene);
			Assert.Equal("Ja has relacionat aquest membre amb aquest aparell anteriorment!", s.Text("Error"));
			s.Do("click Previous");
			// Indices 1 to 4 make four more pairs, five in all with the first. Only these UI pairs
			// are counted as addcombination.php posts, and at five the Plus button hides.
			for (int i = 1; i < 5; i++) {
				combine(s, Scenes.Emotions[i], Scenes.Appliances[i]);
			}
			Assert.Equal(5, s.Game.getFamilyMember(0).getCombinations().Count);
			Assert.Equal(5, s.Count("addcombination.php"));
			Assert.False(s.Shown("Plus button"));
			s.Do("click Previous");
			// After the member's five pairs, Score shows 4 points to add. Next returns to the
			// member list, where that member's button can no longer be pressed.
			Assert.Equal(("Score", 4f), (s.Scene, s.Game.getPlayer().getPointsToAdd()));
			s.Do("click Next");
			Assert.Contains("Member1 button: [Person] (button, can't be pressed)", s.Screen);

			// Members 2 and 3 are filled to five and member 4 to four. The single combination
			// added after User button brings every member to five and completes the mission with
			// its badge.
			fill(s.Game.getFamilyMember(1), 5);
			fill(s.Game.getFamilyMember(2), 5);
			fill(s.Game.getFamilyMember(3), 4);
			s.Do("click User button");
			combine(s, "Por", "Videoconsola");
			s.Do("click Previous", "click Next");
			Assert.True(s.Game.getMission(1).isCompleted() && s.Game.getMission(1).hasBadge());
			Assert.Equal("Psicòleg expert", s.Text("Label"));
			var update = s.Server.Requests.FindLast(r => r.script == "updatemission.php").fields;
			Assert.Equal(("True", "True"), (update["completed"], update["badge"]));
		}
	}

	// Past its 48 hours a mission earns 60 % of its points, and no badge.
	[Fact]
	public void LateMissionsEarnLessAndNoBadge() {
		using (Session s = new Session().SignUp()) {
			// Mission 1 is accepted, then expired. Member1 is left one pair short, so the UI pair
			// finishes the mission late: 2.4 points, no badge and no badge popup.
			s.Do("click Mission 1", "click Ok", "click Previous");
			s.Expire(1);
			s.Do("click Badges button", "click Previous", "click Mission 1");
			fill(s.Game.getFamilyMember(0), 4);
			fill(s.Game.getFamilyMember(1), 5);
			fill(s.Game.getFamilyMember(2), 5);
			fill(s.Game.getFamilyMember(3), 5);
			s.Do("click Member1 button");
			combine(s, "Por", "Videoconsola");
			s.Do("click Previous");
			Assert.Equal("24000 kWh", s.Text("Info panel"));
			s.Do("click Next");
			Assert.True(s.Game.getMission(1).isCompleted());
			Assert.False(s.Game.getMission(1).hasBadge());
			Assert.False(s.Shown("Info badge"));

			s.Do("click Previous", "click Mission 2", "click Ok", "click Previous");
			s.Expire(2);
			// Mission 2 is expired and finished for one member: the on-time 6 points become 3.6.
			// The third argument compares to 3 decimal places.
			s.Do("click Badges button", "click Previous", "click Mission 2", "click Member1 button", "click Adult 1", "click Next", "click Next", "click Ok", "click End", "click End");
			Assert.Equal(3.6f, s.Game.getPlayer().getPointsToAdd(), 3);
		}
	}

	[Fact]
	public void Mission2SavesTheBehavioursTheGreenAnswerAndTheFeedback() {
		using (Session s = new Session().SignUp()) {
			s.Do("click Mission 2", "click Ok", "click Member1 button");
			Assert.True(s.Shown("Adult actions") && !s.Shown("Children actions"));
			s.Do("click Adult 1", "click Adult 2", "click Adult 2", "click Adult 3", "click Next", "click Adult 5", "click Adult 6", "click Next", "click Ok", "click Ok");
			Member joan = s.Game.getFamilyMember(0);
			Assert.Equal(new[] { true, true, true, false }, joan.getActions().Select(a => a.isCorrect()));
			Assert.Equal(4, s.Count("addaction.php"));
			Assert.Contains("Creus que el comportament de Joan", s.Text("QuestionG"));
			s.Do("toggle Yes", "click End");
			// No reason was typed, so the reason is stored as "Sense resposta", the same value the
			// last request sends as whyGreen.
			Assert.Equal(("Sí", "Sí", "Sense resposta"), (joan.getGreen(), joan.getRealGreen(), joan.getWhyGreen()));
			Assert.Contains("és força responsable", s.Text("Feedback"));
			Assert.Equal("Sense resposta", s.Server.Requests.Last().fields["whyGreen"]);
			s.Do("click End");
			Assert.Equal(("Score", 6f), (s.Scene, s.Game.getPlayer().getPointsToAdd()));

			s.Do("click Next", "click Member3 button");
			Assert.True(s.Shown("Children actions"));
			s.Do("click Nen 2", "click Next", "click Nen 8", "click Next", "click Ok", "toggle No", "type Answer Deixa la tele encesa", "click End");
			Member pere = s.Game.getFamilyMember(2);
			Assert.Equal(("No", "No", "Deixa la tele encesa"), (pere.getGreen(), pere.getRealGreen(), pere.getWhyGreen()));
			s.Do("click End", "click Next", "click Member2 button", "click Adult 1", "click Adult 2", "click Next", "click Next", "click Ok", "click End");
			// Member 2 ends without answering the green question: getGreen stays null while the
			// real rating is "Mig".
			Assert.Equal("Mig", s.Game.getFamilyMember(1).getRealGreen());
			Assert.Null(s.Game.getFamilyMember(1).getGreen());
		}
	}

	// The Score screen after part 1 of mission 3 (all rooms filled).
	private static void score(Session s) {
		for (int i = 0; i < 5; i++) {
			s.Game.getRoomAt(i).setCompleted(true);
		}
		s.Do("click Mission 3", "click Ok", "click Previous", "click Ok");
		Assert.Equal("Score", s.Scene);
	}

	[Fact]
	public void ScoreShowsThePointsAsKwhThenAddsThemAndPostsTheScore() {
		using (Session s = new Session().SignUp()) {
			s.Game.getPlayer().setPoints(10);
			score(s);
			Assert.Equal("80000 kWh", s.Text("Info panel"));
			Assert.Equal("Bogeria Energètica - Missió Electricista", s.Text("Title"));
			s.Do("click Next");
			Assert.Equal("SelectDay", s.Scene);
			// With 10 points already held, part 1's 8 are added to give 18, and points to add drop
			// to 0. addscore.php posts 18 × 10000 = 180000.
			Assert.Equal((18f, 0f), (s.Game.getPlayer().getPoints(), s.Game.getPlayer().getPointsToAdd()));
			var post = s.Server.Requests.Last(r => r.script == "addscore.php").fields;
			Assert.Equal(("anna", "Anna", "180000"), (post["id_player"], post["name"], post["score"]));
		}
	}

	[Fact]
	public void RankingListsThePlayersBestFirst() {
		using (Session a = new Session().SignUp()) {
			score(a);
			a.Do("click Next");
			// The second session shares the first one's server, so the ranking holds both players,
			// Pau's 180000 above Anna's 80000, and no third row.
			using (Session b = new Session(server: a.Server).SignUp("pau@escola.cat", "Pau")) {
				b.Game.getPlayer().setPoints(10);
				score(b);
				b.Do("click Next", "click Previous", "click Ranking button");
				Assert.Equal("Ranking", b.Scene);
				Assert.Equal("1. Pau - 180000 kWh", b.Text("Row1"));
				Assert.Equal("2. Anna - 80000 kWh", b.Text("Row2"));
				Assert.False(b.Shown("Row3"));
				b.Do("click Previous");
				Assert.Equal("Dashboard", b.Scene);
			}
		}
	}
}
