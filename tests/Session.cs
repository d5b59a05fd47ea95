using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game as the player runs it: the stand-in scenes, the server stand-in on a free
// port (reached as through http_proxy) and a saved-game folder of its own.
public class Session : IDisposable {
	public readonly GameServer Server;
	public readonly TextPlayer Player = new TextPlayer();
	public readonly string Folder;
	public string Screen;

	public Session(string folder = null, bool serverUp = true, GameServer server = null) {
		// The engine's state is global: a new run starts with no objects and no screen singletons.
		Host.Reset();
		foreach (FieldInfo f in typeof(GameControl).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))) {
			if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) {
				f.SetValue(null, null);
			}
		}
		Folder = folder ?? Directory.CreateTempSubdirectory().FullName;
		Application.persistentDataPath = Folder;
		if (server == null) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Server = new GameServer(port, "anna@escola.cat", "pau@escola.cat") { Log = s => { } };
			if (serverUp) {
				Server.Start();
			}
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		} else {
			Server = server;
		}
		Scenes.Register();
		Screen = Player.Start();
	}

	public Game Game => GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();

	// Runs the commands, one a line, and keeps the last screen.
	public string Do(params string[] commands) {
		foreach (string c in commands) {
			Screen = Player.Do(c);
		}
		return Screen;
	}

	public int Count(string script) => Server.Requests.Count(r => r.script == script);

	public string Scene => Host.Scene;

	// The text of an active object, or null when none is shown under that name.
	public string Text(string name) => GameObject.Find(name)?.GetComponentInChildren<UnityEngine.UI.Text>()?.text;

	public bool Shown(string name) => GameObject.Find(name) != null;

	// Login, the introduction, the registration (Joan Pare, Maria Mare, Pere Germà) and the avatar
	// (Anna), up to the dashboard.
	public Session SignUp(string mail = "anna@escola.cat", string name = "Anna") {
		Do("click Login button", "click Next", "click Next", "click Next", "type Email " + mail, "choose Member2 drop 1", "choose Member3 drop 2",
			"type Name1 Joan", "type Name2 Maria", "type Name3 Pere", "click Next", "type Name " + name, "click Next");
		Assert.Equal("Dashboard", Scene);
		return this;
	}

	// Moves a mission's 48-hour window into the past, as if it had been accepted three days ago.
	public void Expire(int mission) {
		typeof(Mission).GetField("endDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Game.getMission(mission), DateTime.Now.AddDays(-1));
	}

	public void Dispose() {
		Server.Stop();
	}
}
