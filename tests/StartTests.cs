/*
 * Drives the start screens through Session's text commands, then checks the current scene, the
 * objects shown, the saved file and how many requests of each script the local server received.
 * The first test reuses one folder across three sessions, so a completed sign-up turns a later
 * login into a jump straight to the dashboard. A final session there never starts its server,
 * which makes the error message appear.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Login, introduction, registration and avatar.
public class StartTests {
	[Fact]
	public void LoginGoesToIntroductionOrToTheSavedDashboardAndShowsTheServerError() {
		string folder;
		// On an empty folder, login asks checkmail.php once and opens the introduction.
		using (Session s = new Session()) {
			folder = s.Folder;
			s.Do("click Login button");
			Assert.Equal("Introduction", s.Scene);
			Assert.Equal(1, s.Count("checkmail.php"));
		}
		using (Session s = new Session(folder)) {
			s.SignUp();
		}
		// The game saved by SignUp in the shared folder is loaded, so login skips registration.
		using (Session s = new Session(folder)) {
			s.Do("click Login button");
			Assert.Equal("Dashboard", s.Scene);
			Assert.Equal("Anna", s.Game.getPlayer().getUsername());
		}
		// A port is picked but nothing listens on it, so the login request fails and MainScene
		// stays with its error, which "wait 3" clears.
		using (Session s = new Session(serverUp: false)) {
			Assert.False(s.Shown("Error"));
			s.Do("click Login button");
			Assert.Equal("MainScene", s.Scene);
			Assert.True(s.Shown("Error"));
			s.Do("wait 3");
			Assert.False(s.Shown("Error"));
			s.Do("click Logout button");
			Assert.True(Host.QuitCalled);
		}
	}

	[Fact]
	public void IntroductionPanelsGoBackAndForth() {
		using (Session s = new Session()) {
			s.Do("click Login button", "click Next");
			Assert.True(s.Shown("Info panel2"));
			// Next then Previous lands on panel 2 again, so panel 3 is hidden.
			s.Do("click Next", "click Previous");
			Assert.False(s.Shown("Info panel3"));
			// From panel 2, the second Previous goes past the first panel back to MainScene.
			s.Do("click Previous", "click Previous");
			Assert.Equal("MainScene", s.Scene);
			s.Do("click Login button", "click Next", "click Next", "click Next");
			Assert.Equal("Registration", s.Scene);
		}
	}

	[Fact]
	public void RegistrationNeedsAListedMailAndAllNamesThenSavesTheFamily() {
		using (Session s = new Session()) {
			// This mail is not among the server's registered ones.
			s.Do("click Login button", "click Next", "click Next", "click Next", "type Email nobody@escola.cat", "type Name1 Joan", "type Name2 Maria", "type Name3 Pere", "click Next");
			Assert.Equal("El correu electrònic introduït no existeix. Prova de nou!", s.Text("Error"));
			// The mail is now accepted, so the error turns to the missing-name message.
			s.Do("type Email pau@escola.cat", "type Name2 ", "click Next");
			Assert.Equal("Has d'introduïr el nom de tots els familiars per continuar!", s.Text("Error"));
			// Gender 1 leads to the boy avatar scene, and drop choice 3 gives the relation and
			// image asserted below.
			s.Do("choose Gender 1", "choose Member1 drop 3", "type Name2 Maria", "click Next");
			Assert.Equal("Avatar_boy", s.Scene);
			Game g = s.Game;
			Assert.Equal("pau", g.getPlayer().getId());
			Assert.Equal(new[] { "Joan", "Maria", "Pere" }, new[] { g.getFamilyMember(0).getName(), g.getFamilyMember(1).getName(), g.getFamilyMember(2).getName() });
			Assert.Equal("Germana", g.getFamilyMember(0).getRelation());
			Assert.Equal("Sister", g.getFamilyMember(0).getImage());
			// Registration has already saved the game before any avatar is picked.
			Assert.True(File.Exists(s.Folder + "/gameInfo.dat"));

			s.Do("click Previous");
			// Going back refills the fields from the saved game.
			Assert.Equal("pau@escola.cat", GameObject.Find("Email").GetComponent<UnityEngine.UI.InputField>().text);
			Assert.Equal("Sister", GameObject.Find("Member1 image").GetComponent<UnityEngine.UI.Image>().sprite.name);
			s.Do("choose Gender 0", "click Next");
			Assert.Equal("Avatar_girl", s.Scene);
			// Only three members exist until the avatar screen adds the user.
			Assert.Throws<System.ArgumentOutOfRangeException>(() => s.Game.getFamilyMember(3));
		}
	}

	// A screen made again (the scene loaded a second time) is the one that gets the server's answer.
	[Fact]
	public void TheLiveRegistrationScreenChecksTheChangedMail() {
		using (Session s = new Session()) {
			s.Do("click Login button", "click Next", "click Next", "click Next", "type Email anna@escola.cat", "type Name1 Joan", "type Name2 Maria", "type Name3 Pere", "click Next", "click Previous");
			s.Do("type Email nobody@escola.cat", "click Next");
			Assert.Equal("Registration", s.Scene);
			Assert.Equal("El correu electrònic introduït no existeix. Prova de nou!", s.Text("Error"));
		}
	}

	[Fact]
	public void AvatarNeedsANameAddsTheUserOnceAndPostsTheTeam() {
		using (Session s = new Session()) {
			s.Do("click Login button", "click Next", "click Next", "click Next", "type Email anna@escola.cat", "type Name1 Joan", "type Name2 Maria", "type Name3 Pere", "click Next");
			// With no name typed, the default gender's scene stays and shows an error.
			s.Do("click Avatar3", "click Next");
			Assert.Equal("Avatar_girl", s.Scene);
			Assert.True(s.Shown("Error"));
			s.Do("type Name Anna", "click Next");
			Assert.Equal("Dashboard", s.Scene);
			Member user = s.Game.getFamilyMember(3);
			Assert.Equal(("Anna", "Noia3", -1), (user.getName(), user.getImage(), user.getValue()));
			Assert.Equal("Avatar3", s.Game.getPlayer().getImageName());
			// One player, four members (three relatives plus the user) and four missions are
			// posted.
			Assert.Equal((1, 4, 4), (s.Count("addplayer.php"), s.Count("addmember.php"), s.Count("addmission.php")));

			s.Do("click Avatar button");
			Assert.Equal("Anna", GameObject.Find("Name").GetComponent<UnityEngine.UI.InputField>().text);
			Assert.Equal("Noia3", GameObject.Find("Avatar image").GetComponent<UnityEngine.UI.Image>().sprite.name);
			Assert.False(s.Shown("Previous"));
			s.Do("click Avatar1", "type Name Anneta", "click Next");
			// Editing from the dashboard replaces member 3 instead of adding one, and no further
			// addplayer.php request is sent.
			Assert.Throws<System.ArgumentOutOfRangeException>(() => s.Game.getFamilyMember(4));
			Assert.Equal(("Anneta", "Noia1"), (s.Game.getFamilyMember(3).getName(), s.Game.getFamilyMember(3).getImage()));
			Assert.Equal(1, s.Count("addplayer.php"));
		}
	}
}
