// Stand-in for Unity's UI components (UnityEngine.UI): only the members that the game, the scenes
// and the player call, with Unity's event behaviour where the game depends on it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color { get; set; } = new Color(1f, 1f, 1f);
	}

	public class Image : Graphic {
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic {
		public string text { get; set; } = "";
	}

	public class Selectable : Behaviour {
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable {
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class ToggleGroup : Behaviour {
		internal readonly List<Toggle> toggles = new List<Toggle>();

		public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
	}

	public class Toggle : Selectable {
		private bool on;
		private ToggleGroup toggleGroup;

		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

		public ToggleGroup group {
			get => toggleGroup;
			set {
				toggleGroup?.toggles.Remove(this);
				toggleGroup = value;
				toggleGroup?.toggles.Add(this);
			}
		}

		// Turning one on in a group first turns the others off. Each change fires onValueChanged.
		public bool isOn {
			get => on;
			set {
				if (on == value) {
					return;
				}
				if (value && toggleGroup != null) {
					foreach (Toggle t in toggleGroup.toggles.Where(t => t != this)) {
						t.isOn = false;
					}
				}
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class InputField : Selectable {
		// Setting text from code fires nothing.
		public string text { get; set; } = "";
		public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
	}

	public class Dropdown : Selectable {
		private int current;

		public List<OptionData> options { get; set; } = new List<OptionData>();
		public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

		public int value {
			get => current;
			set {
				if (current != value) {
					current = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public class OptionData {
			public string text { get; set; }
			public Sprite image { get; set; }

			public OptionData(string text, Sprite image) {
				this.text = text;
				this.image = image;
			}
		}
	}
}
