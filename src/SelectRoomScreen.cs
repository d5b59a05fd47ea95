/*
 * Runs the mission 3 room picker: five fixed room buttons plus an optional sixth room the player
 * can add from four templates or delete. initButton wires each button to next, marks completed
 * rooms and counts them in done. When done equals the game's room count, part 1 of Mission3 is
 * flagged complete. back then either returns to the dashboard or ends the mission. Ending adds 8
 * points and loads Score, after a confirmation message when only five rooms exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectRoomScreen : MonoBehaviour {
	private Game game;
	private int currentMission;
	private int done;
	private Button room6;
	private Button plus;
	private Button deleteB;
	private GameObject message;
	private GameObject addPanel;

	// Use this for initialization
	void Awake () {
		game = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();

		// Counted up by initButton for every completed room.
		done = 0;

		GameObject.Find ("Previous").GetComponent<Button> ().onClick.AddListener (() => back());

		// The template buttons map in reverse order, RoomA1 to room 3 through RoomA4 to room 0.
		// Their second Text supplies the suffix appended to the new room's name.
		Button addR1 = GameObject.Find ("RoomA1").GetComponent<Button> ();
		Button addR2 = GameObject.Find ("RoomA2").GetComponent<Button> ();
		Button addR3 = GameObject.Find ("RoomA3").GetComponent<Button> ();
		Button addR4 = GameObject.Find ("RoomA4").GetComponent<Button> ();

		addR1.onClick.AddListener (() => changeRoom (3, addR1.GetComponentsInChildren<Text> ()[1].text));
		addR2.onClick.AddListener (() => changeRoom (2, addR2.GetComponentsInChildren<Text> ()[1].text));
		addR3.onClick.AddListener (() => changeRoom (1, addR3.GetComponentsInChildren<Text> ()[1].text));
		addR4.onClick.AddListener (() => changeRoom (0, addR4.GetComponentsInChildren<Text> ()[1].text));

		GameObject.Find ("Ok").GetComponent<Button> ().onClick.AddListener (() => ok ());
		GameObject.Find ("Cancel").GetComponent<Button> ().onClick.AddListener (() => cancel ());

		// Found while still active, because GameObject.Find cannot locate inactive objects; later
		// code toggles them through these fields.
		addPanel = GameObject.Find ("Add Panel"); 
		addPanel.SetActive (false);

		message = GameObject.Find ("Message"); 
		message.SetActive (false);

		plus = GameObject.Find ("Plus button").GetComponent<Button> ();
		plus.onClick.AddListener (() => showPanel());

		Button b = GameObject.Find ("Room1 button").GetComponent<Button> ();
		Button b1 = GameObject.Find ("Room2 button").GetComponent<Button> ();
		Button b2 = GameObject.Find ("Room3 button").GetComponent<Button> ();
		Button b3 = GameObject.Find ("Room4 button").GetComponent<Button> ();
		Button b4 = GameObject.Find ("Room5 button").GetComponent<Button> ();
		room6 = GameObject.Find ("Room6 button").GetComponent<Button> ();
			// Assigned before any initButton call, since initButton hides it once the sixth room
			// is completed.
			deleteB = GameObject.Find("Delete button").GetComponent<Button>();
			deleteB.onClick.AddListener(() => delete());

		room6.gameObject.SetActive (false);

		// When rooms exist, these calls read rooms 0 to 4, so the game's list needs at least five
		// entries.
		initButton (b, 0); initButton (b1, 1); initButton (b2, 2); initButton (b3, 3); initButton (b4, 4);

		// A sixth room already present is restored on its button, and the plus button is hidden so
		// no second extra room can be added.
		if (game.getRooms().Count == 6) {
			room6.gameObject.SetActive (true);

			room6.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Rooms/"+game.getRoomAt(5).getDarkImage());
			room6.GetComponentInChildren<Text>().text = game.getRoomAt(5).getName();

			initButton (room6, 5);
			plus.gameObject.SetActive (false);
		}

		// Example: six rooms with six completed sets the flag, while five of six does not.
		if(done == game.getRooms().Count) {
			((Mission3)game.getMission (3)).setPart1Completed (true);
		}
	}

	private void initButton(Button b, int idx) {
		b.onClick.AddListener(() => next(idx));
		b.gameObject.GetComponentsInChildren<Image>()[1].enabled = false;

		// With an empty room list, no room is read and the button stays unmarked.
		if (game.getRooms ().Count != 0) {
			if (game.getRoomAt (idx).isCompleted ()) {
				b.gameObject.GetComponentsInChildren<Image> () [1].enabled = true;
				b.interactable = false;

				// A completed extra room can no longer be deleted.
				if (idx == 5) {
					deleteB.gameObject.SetActive(false);
				}

				done++;
			}
		}
	}

	private void showPanel() {
		addPanel.SetActive (true);
	}

	/// <summary>
	/// Copies both images from the template room at idx and names the copy with the template's name
	/// plus the suffix, e.g. the template name followed by "2".
	/// </summary>
	private void changeRoom(int idx, string number) {
		room6.gameObject.SetActive (true);

		string name = game.getRoomAt (idx).getName () + number;
		string image = game.getRoomAt(idx).getImage();
		string darkImage = game.getRoomAt(idx).getDarkImage();

		room6.gameObject.GetComponentsInChildren<Image>()[0].sprite = Resources.Load<Sprite>("Images/Rooms/"+darkImage);
		room6.GetComponentInChildren<Text>().text = name;

		Room myRoom = new Room (name, image, darkImage);
		game.addRoom(myRoom);

		initButton (room6, 5);
		plus.gameObject.SetActive (false);

		addPanel.SetActive (false);
	}

	/// <summary>
	/// Mission3 reads this selection to know which room to open.
	/// </summary>
	public void next(int idx) {
		game.getMission (3).setCurrentSelection (idx);
		SceneManager.LoadScene ("Mission3");
	}

	/// <summary>
	/// If part 1 is done with six rooms, the mission finishes at once. With fewer rooms the message
	/// is shown, where Ok finishes anyway and Cancel hides it. Before part 1 is done, the player
	/// returns to the dashboard without points.
	/// </summary>
	public void back() {
		if (((Mission3)game.getMission (3)).isPart1Completed ()){

			if (game.getRooms ().Count == 6) {
				finished ();
			} else {
				message.SetActive (true);
			}
		} else {
			SceneManager.LoadScene ("Dashboard");
		}
	}

	public void finished() {
		game.getPlayer ().addPoints (8f);

		SceneManager.LoadScene ("Score");
	}

	public void cancel() {
		message.SetActive (false);
	}

	public void ok() {
		finished ();
	}

	/// <summary>
	/// Removes the extra room from the game and brings back the plus button so another can be
	/// added.
	/// </summary>
	public void delete() {
		game.deleteExtraRoom ();

		room6.gameObject.SetActive (false);
		plus.gameObject.SetActive (true);
	}
}
