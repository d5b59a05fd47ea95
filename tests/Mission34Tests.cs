/*
 * Exercises mission 3, which places appliances in rooms and then records each appliance's usage on
 * two days, and mission 4's questionnaire with its child and adult branches. Some helpers click
 * through the screens (place, answer), and others set the model directly (part2, use). Checks read
 * the Game model, the Screen text and the requests the test server received. Late missions earn 60
 * %: mission 3's 8 points become 4.8 and mission 4's 9 become 5.4.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Mission 3 (rooms, then the usage on both days) and mission 4.
public class Mission34Tests {
	// Places the appliances in the room through Mission3: the palette, Next and Ok.
	private static void place(Session s, int room, params string[] appliances) {
		s.Do("click Room" + room + " button");
		foreach (string a in appliances) {
			s.Do("click " + a);
		}
		s.Do("click Next", "click Ok");
	}

	[Fact]
	public void Part1NeedsTwoAppliancesPerRoomAndEndsWhenAllRoomsAreDone() {
		using (Session s = new Session().SignUp()) {
			s.Do("click Mission 3", "click Ok", "click Room1 button");
			Assert.Equal("Cuina", s.Text("Label room"));
			// Microones is clicked twice, so only Nevera is left and Next shows the Error. After
			// the wait, Microones is added again. Ids follow placement order, "00" and "01", and
			// the post's id_app is the player id followed by that id, "anna01".
			s.Do("click Nevera", "click Microones", "click Microones", "click Next");
			Assert.True(s.Shown("Error"));
			s.Do("wait 3", "click Microones", "click Next", "click Ok");
			Assert.Equal("SelectRoom", s.Scene);
			Room kitchen = s.Game.getRoomAt(0);
			Assert.Equal(new[] { ("Nevera", "00"), ("Microones", "01") }, kitchen.getAppliances().Select(a => (a.getName(), a.getId())));
			Assert.True(kitchen.isCompleted());
			var post = s.Server.Requests.Last(r => r.script == "addappliance.php").fields;
			Assert.Equal(("anna01", "Cuina"), (post["id_app"], post["room"]));
			Assert.Contains("Room1 button: [KitchenDark] (button, can't be pressed)", s.Screen);

			// Plus adds a sixth room, "Dormitori 2", and hides itself at six rooms; Delete removes
			// that room and brings Plus back.
			s.Do("click Plus button", "click RoomA1");
			Assert.Equal("Dormitori 2", s.Text("Room6 button"));
			Assert.Equal(6, s.Game.getRooms().Count);
			Assert.False(s.Shown("Plus button"));
			s.Do("click Delete button");
			Assert.Equal(5, s.Game.getRooms().Count);
			Assert.True(s.Shown("Plus button") && !s.Shown("Room6 button"));

			s.Do("click Previous", "click Mission 3");
			for (int r = 2; r <= 5; r++) {
				place(s, r, "Televisió", "Ordinador");
			}
			Assert.True(((Mission3)s.Game.getMission(3)).isPart1Completed());
			s.Do("click Previous");
			Assert.True(s.Shown("Message"));
			s.Do("click Ok");
			Assert.Equal(("Score", 8f), (s.Scene, s.Game.getPlayer().getPointsToAdd()));
		}
	}

	// Mission 3 accepted, two appliances in every room, part 1 done: the day picker.
	private static Session part2() {
		Session s = new Session().SignUp();
		for (int r = 0; r < 5; r++) {
			// Each id is the room index followed by the position, "00", "01", "10" and so on, and
			// is added without any request.
			s.Game.getRoomAt(r).addAppliance(new Appliance("Nevera", "Nevera", r + "0"));
			s.Game.getRoomAt(r).addAppliance(new Appliance("Forn", "Forn", r + "1"));
			s.Game.getRoomAt(r).setCompleted(true);
		}
		s.Do("click Mission 3", "click Ok", "click Previous", "click Ok", "click Next");
		Assert.Equal("SelectDay", s.Scene);
		return s;
	}

	private static void use(Session s, int day) {
		foreach (Room r in s.Game.getRooms()) {
			r.getAppliances().ForEach(a => a.setUsage(day, 3));
		}
	}

	[Fact]
	public void Part2RecordsTheUsageOfEachDayThenAsksTheReflectionAndGivesTheBadge() {
		using (Session s = part2()) {
			s.Do("click Day1 button");
			Assert.Contains("dia feiner", s.Text("Mission label"));
			Assert.Equal("Nevera", s.Text("Room1 app1"));
			Assert.False(s.Shown("Room1 app3"));
			s.Do("click Room1 app1");
			Assert.True(s.Shown("Usage"));
			// The toggle "D'1 a 2 hores" stores 2 for day 1 and leaves day 2 at 0, while "Sempre"
			// stores 6. The post sends the day-1 value as u_labor.
			s.Do("toggle D'1 a 2 hores", "click OK");
			Appliance fridge = s.Game.getRoomAt(0).getAppliance(0);
			Assert.Equal((2, 0), (fridge.getUsage(1), fridge.getUsage(2)));
			Assert.Equal(("anna00", "2"), (s.Server.Requests.Last().fields["id_app"], s.Server.Requests.Last().fields["u_labor"]));
			Assert.False(s.Shown("Usage"));
			Assert.Contains("Room1 app1: [Nevera] (button, can't be pressed)", s.Screen);
			s.Do("click Room1 app2", "click Sempre", "click OK");
			Assert.Equal(6, s.Game.getRoomAt(0).getAppliance(1).getUsage(1));
			s.Do("click Room2 app1");
			// OK with no usage chosen leaves day 1 incomplete, as checked back on SelectDay. The
			// third room page has no Next.
			Assert.True(s.Shown("Options"));
			s.Do("click OK", "click Next", "click Next");
			Assert.True(s.Shown("RoomPack3") && !s.Shown("Next"));
			s.Do("click Previous", "click Previous", "click Previous");
			Assert.Equal("SelectDay", s.Scene);
			Assert.False(((Mission3)s.Game.getMission(3)).getDayCompleted(1));

			// Once every appliance has a day-1 value, opening the day and leaving it gives Score
			// with 8 points, and Day1 can no longer be pressed.
			use(s, 1);
			s.Do("click Day1 button", "click Previous");
			Assert.Equal(("Score", 8f), (s.Scene, s.Game.getPlayer().getPointsToAdd()));
			s.Do("click Next");
			Assert.Contains("Day1 button: [Button] (button, can't be pressed)", s.Screen);
			// The Reflection appears only after both days are done; its answer is posted once to
			// addusage.php, and the mission completes with its badge.
			Assert.False(s.Shown("Reflection"));
			use(s, 2);
			s.Do("click Day2 button", "click Previous", "click Next");
			Assert.True(s.Shown("Reflection"));
			s.Do("toggle Yes", "type Answer Els caps de setmana som a casa", "click End");
			Player p = s.Game.getPlayer();
			Assert.Equal(("Sí", "Els caps de setmana som a casa"), (p.getDiffUsage(), p.getWhyUsage()));
			Assert.Equal(1, s.Count("addusage.php"));
			Assert.True(s.Game.getMission(3).isCompleted() && s.Game.getMission(3).hasBadge());
			Assert.Equal("Electricista expert", s.Text("Label"));
			Assert.Equal("True", s.Server.Requests.Last().fields["badge"]);
		}
	}

	// Answers one panel per list: each toggle's name, then Next.
	private static void answer(Session s, params string[] panels) {
		foreach (string panel in panels) {
			foreach (string t in panel.Split(' ')) {
				s.Do("toggle " + t);
			}
			s.Do("click Next");
		}
	}

	[Fact]
	public void Mission4AsksUntilEachQuestionIsAnsweredWithAChildAndAnAdultBranch() {
		using (Session s = new Session().SignUp()) {
			s.Do("click Mission 4", "click Ok", "click Member1 button", "click Next");
			Assert.True(s.Shown("Warning"));
			Assert.False(s.Shown("Both questions 2"));
			// Next with nothing toggled shows the Warning. P1.1 reveals P1a, and P1.2 swaps it for
			// P1b.
			s.Do("wait 2", "toggle P1.1");
			Assert.True(s.Shown("P1a") && !s.Shown("P1b"));
			s.Do("toggle P1.2", "click Next");
			Assert.True(s.Shown("P1b") && !s.Shown("P1a"));
			Assert.True(s.Shown("Warning"));
			answer(s, "P1b.1", "P2.1 P2a.3", "P3.1 P4.2", "P5.1 P6.1", "P7.3 P8.1", "A1.1 A2.1", "A3.1 A4.1");
			// The adult branch confirms only after the A5/A6 panel: 16 answers, each posted to
			// addanswer.php, and 9 points.
			Assert.False(s.Shown("Message"));
			answer(s, "A5.1 A6.1");
			Assert.True(s.Shown("Message"));
			s.Do("click Cancel", "click Previous");
			Assert.False(s.Shown("Message") || s.Shown("Adult questions 3"));
			s.Do("click Next", "click Next", "click Ok");
			Assert.Equal(("Score", 9f), (s.Scene, s.Game.getPlayer().getPointsToAdd()));
			var answers = s.Game.getFamilyMember(0).getAnswers();
			Assert.Equal(16, answers.Count);
			Assert.Equal(("Saps què és l'energia?", "No"), (answers[0].getQuestion(), answers[0].getAnswer()));
			Assert.Equal(("T'agradaria saber-ho?", "Sí"), (answers[1].getQuestion(), answers[1].getAnswer()));
			Assert.Equal(("Per costum", 16), (answers[3].getAnswer(), s.Count("addanswer.php")));

			s.Do("click Next", "click Member3 button");
			// For member 3 the child branch skips the adult questions; six panels give 12 answers.
			answer(s, "P1.1 P1a.2", "P2.2 P2b.1", "P3.1 P4.2", "P5.1 P6.1", "P7.3 P8.1");
			Assert.False(s.Shown("Adult questions 1"));
			answer(s, "C1.1 C2.3");
			Assert.True(s.Shown("Message"));
			s.Do("click Ok");
			Assert.Equal(12, s.Game.getFamilyMember(2).getAnswers().Count);
			Assert.Equal("Molt", s.Game.getFamilyMember(2).getAnswers()[11].getAnswer());
		}
	}

	[Fact]
	public void LateMissions3And4EarnLessAndMission3NoBadge() {
		using (Session s = part2()) {
			s.Do("click Previous", "click Mission 4", "click Ok", "click Previous");
			s.Expire(3);
			s.Expire(4);
			use(s, 1);
			use(s, 2);
			// Both missions are expired, and every appliance has usage on both days. Finishing day
			// 1 gives 4.8 points; ending without a reflection answer stores "Sense resposta", and
			// no badge is given.
			s.Do("click Badges button", "click Previous", "click Mission 3", "click Day1 button", "click Previous");
			Assert.Equal(4.8f, s.Game.getPlayer().getPointsToAdd(), 3);
			s.Do("click Next", "click Day2 button", "click Previous", "click Next", "click End");
			Assert.True(s.Game.getMission(3).isCompleted());
			Assert.False(s.Game.getMission(3).hasBadge() || s.Shown("Info badge"));
			Assert.Equal("Sense resposta", s.Game.getPlayer().getWhyUsage());

			s.Do("click Previous", "click Mission 4", "click User button");
			answer(s, "P1.1 P1a.2", "P2.2 P2b.1", "P3.1 P4.2", "P5.1 P6.1", "P7.3 P8.1", "C1.1 C2.3");
			s.Do("click Ok");
			Assert.Equal(5.4f, s.Game.getPlayer().getPointsToAdd(), 3);
		}
	}
}
