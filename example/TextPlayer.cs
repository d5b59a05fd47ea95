// The host's part, in place of the Unity player: it loads the stand-in scenes (Scenes.cs), takes
// typed commands and prints what the screen shows.
//   click NAME | type NAME TEXT | choose NAME INDEX | toggle NAME | wait SECONDS | look | quit
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TextPlayer {
	public static void Main() {
		// UTF-8 output keeps the accented characters of the scene texts readable.
		Console.OutputEncoding = Encoding.UTF8;
		Scenes.Register();
		TextPlayer player = new TextPlayer();
		Console.Write(player.Start());
		string line;
		// The loop ends once Host.QuitCalled is set, when input runs out, or on a "quit" line; the
		// flag is checked before each read.
		while (!Host.QuitCalled && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Console.Write(player.Do(line));
			} catch (Exception e) {
				// A failing command, such as choose with a non-numeric index, prints its innermost
				// exception's message, and the loop goes on.
				Console.WriteLine("Error: " + e.GetBaseException().Message);
			}
		}
	}

	// Loads MainScene, as the engine does at launch.
	public string Start() {
		SceneManager.LoadScene("MainScene");
		Host.RunPending();
		return Screen();
	}

	// Runs one command, ends the frame and prints the screen.
	public string Do(string command) {
		// The command is split on single spaces, so "click Login button" gives rest "Login button"
		// and object names containing spaces still match.
		string[] words = command.Trim().Split(' ');
		string rest = string.Join(" ", words.Skip(1));
		string said = null;
		switch (words[0]) {
		case "click":
			Button b = GameObject.Find(rest)?.GetComponent<Button>();
			if (b == null) {
				said = rest + " is not a button";
			} else if (!b.enabled || !b.interactable) {
				said = rest + " can't be pressed";
			} else {
				b.onClick.Invoke();
			}
			break;
		case "type":
			// Only words[1] names the field, so that name can't contain a space. The remaining
			// words become the text, which is passed to onEndEdit as if typed and confirmed.
			InputField input = GameObject.Find(words[1])?.GetComponent<InputField>();
			if (input == null) {
				said = words[1] + " is not a text field";
			} else {
				input.text = string.Join(" ", words.Skip(2));
				input.onEndEdit.Invoke(input.text);
			}
			break;
		case "choose":
			// The last word is the index and the words between are the name, so "choose Member1
			// drop 2" selects option 2 of "Member1 drop".
			Dropdown d = GameObject.Find(string.Join(" ", words.Skip(1).SkipLast(1)))?.GetComponent<Dropdown>();
			if (d == null) {
				said = "no such dropdown";
			} else {
				d.value = int.Parse(words.Last());
			}
			break;
		case "toggle":
			Toggle t = GameObject.Find(rest)?.GetComponent<Toggle>();
			if (t == null) {
				said = rest + " is not a toggle";
			} else {
				// A toggle in a group is only ever switched on, as a click would do; a toggle
				// without a group flips.
				t.isOn = t.group != null || !t.isOn;
			}
			break;
		case "wait":
			// The invariant culture makes "0.5" parse the same under every locale.
			Host.Advance(float.Parse(rest, CultureInfo.InvariantCulture));
			break;
		case "look":
			break;
		default:
			said = "commands: click NAME, type NAME TEXT, choose NAME INDEX, toggle NAME, wait SECONDS, look, quit";
			break;
		}
		// This runs after every command, even one whose target was not found, and before the
		// screen is printed.
		Host.RunPending();
		return (said == null ? "" : "> " + said + "\n") + Screen();
	}

	// The scene's name, then every active object that shows something, indented by depth.
	public string Screen() {
		StringWriter w = new StringWriter();
		w.WriteLine("== " + Host.Scene + (Host.QuitCalled ? " (quit)" : "") + " ==");
		foreach (GameObject root in Host.SceneRoots()) {
			print(w, root, 0);
		}
		return w.ToString();
	}

	private static void print(StringWriter w, GameObject o, int depth) {
		// An inactive object hides its whole subtree, because the return comes before the
		// recursion.
		if (!o.activeSelf) {
			return;
		}
		StringBuilder line = new StringBuilder();
		Image image = o.GetComponent<Image>();
		// Disabled images, such as Pick's hidden marks and the Done marks in Mission3Part2, are
		// left out; an image with no sprite prints as [image].
		if (image != null && image.enabled) {
			line.Append(" [" + (image.sprite == null ? "image" : image.sprite.name) + "]");
		}
		Text text = o.GetComponent<Text>();
		if (text != null && text.enabled) {
			line.Append(" \"" + text.text.Replace("\n", " / ") + "\"");
		}
		InputField input = o.GetComponent<InputField>();
		if (input != null) {
			line.Append(" {" + input.text + "}");
		}
		Toggle toggle = o.GetComponent<Toggle>();
		if (toggle != null) {
			line.Append(toggle.isOn ? " (x)" : " ( )");
		}
		Dropdown dropdown = o.GetComponent<Dropdown>();
		if (dropdown != null) {
			// For example, the Gender dropdown prints " <Noia> of 0 Noia|1 Noi".
			line.Append(" <" + dropdown.options[dropdown.value].text + "> of " + string.Join("|", dropdown.options.Select((x, i) => i + " " + x.text)));
		}
		Button button = o.GetComponent<Button>();
		if (button != null) {
			line.Append(button.enabled && button.interactable ? " (button)" : " (button, can't be pressed)");
		}
		// An object with nothing to show gets no line, but its children are still printed one
		// level deeper.
		if (line.Length > 0) {
			w.WriteLine(new string(' ', 2 * depth) + o.name + ":" + line);
		}
		for (int i = 0; i < o.transform.childCount; i++) {
			print(w, o.transform.GetChild(i).gameObject, depth + 1);
		}
	}
}
