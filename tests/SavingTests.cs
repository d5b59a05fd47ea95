/*
 * Checks that a game saved to one folder loads back with its fields intact, and that loading
 * refuses a file holding some other serialized type. Each GameControl comes from a fresh Session
 * on the same folder. The first one's game is changed and saved. The second one loads it and its
 * fields are compared. The file is then overwritten with a serialized Uri, and a third control's
 * Load must throw.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SavingTests {
	// A GameControl as MainScene holds it, with its RoomCreation and BadgeCreation children.
	private static GameControl control(string folder) {
		// The session is disposed at once, which only stops its server; the scene objects it
		// registered stay findable by the "game" tag afterwards.
		new Session(folder).Dispose();
		return GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
	}

	[Fact]
	public void SavedGameLoadsBackEqualAndForeignTypesAreRefused() {
		// Both controls share this folder, because Session points Application.persistentDataPath
		// at it.
		string folder = Directory.CreateTempSubdirectory().FullName;
		GameControl first = control(folder);
		Game g = first.getGame();
		g.getPlayer().setUserConf("anna@escola.cat", 0);
		g.setFamily(new Member("Joan", "Father", 0, "Pare"), new Member("Maria", "Mother", 1, "Mare"), new Member("Pere", "Brother", 2, "Germà"));
		g.setPlaying(true);
		g.getMission(1).setUnlocked(true);
		g.getFamilyMember(1).addCombination(new Combination("Alegria", "Alegria", "Televisió", "Televisió"));
		first.Save();

		GameControl second = control(folder);
		// The five rooms are there before Load, so they come from scene setup and not from the
		// saved file.
		Assert.Equal(5, second.getGame().getRooms().Count);
		second.Load();
		Game h = second.getGame();
		// Load replaces the game object rather than filling in the old one.
		Assert.NotSame(g, h);
		Assert.True(h.getPlaying());
		// The id is the part of the mail before the @.
		Assert.Equal("anna", h.getPlayer().getId());
		Assert.Equal("Mare", h.getFamilyMember(1).getRelation());
		Assert.Equal("Televisió", h.getFamilyMember(1).getCombinations()[0].getApplianceName());
		Assert.True(h.getMission(1).isUnlocked());
		// Only mission 1 was unlocked before saving, so mission 2 must come back locked.
		Assert.False(h.getMission(2).isUnlocked());
		Assert.Equal("Cuina", h.getRoomAt(0).getName());
		Assert.Equal("Badge4", h.getBadgeAt(3).getImage());

		using (FileStream f = File.Create(Application.persistentDataPath + "/gameInfo.dat")) {
#pragma warning disable SYSLIB0011
			new BinaryFormatter().Serialize(f, new Uri("http://gamehost.example/"));
#pragma warning restore SYSLIB0011
		}
		// SerializationException is expected, not a cast failure.
		Assert.Throws<SerializationException>(() => control(folder).Load());
	}
}
