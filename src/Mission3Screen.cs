/*
 * Lets the player confirm the appliances placed in the room chosen for mission 3 and records them.
 * Start finds the shared Game through the object tagged "game" and loads the room picked by
 * mission 3's current selection. It also wires the four buttons and hides the error and
 * confirmation panels. next collects every object tagged "image" into apps and opens the
 * confirmation panel. ok, pressed on that panel, reads the same array, so it only works after next
 * has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mission3Screen : MonoBehaviour {
	private Game game;
	private GameControl control;
	private Room room;

	private GameObject panel;
	private GameObject error;
	private GameObject[] apps;

	// Use this for initialization
	void Start () {
		control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
		game = control.getGame();
		room = game.getRoomAt(game.getMission(3).getCurrentSelection());
		GameObject.Find("Room image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Rooms/" + room.getImage());
		GameObject.Find("Label room").GetComponent<Text>().text = room.getName();
		GameObject.Find("Next").GetComponent<Button>().onClick.AddListener(() => {next();});
		GameObject.Find("Previous").GetComponent<Button>().onClick.AddListener(() => {back();});
		GameObject.Find("Ok").GetComponent<Button>().onClick.AddListener(() => {ok();});
		GameObject.Find("Cancel").GetComponent<Button>().onClick.AddListener(() => {cancel();});
		error = GameObject.Find("Error");
		panel = GameObject.Find("Message");
		error.SetActive(false);
		panel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void back() {
		SceneManager.LoadScene("SelectRoom");
	}
	public void next() {
		// The array is captured here and not refreshed in ok, so ok saves what was tagged at the
		// moment Next was pressed.
		apps = GameObject.FindGameObjectsWithTag("image");
		// With fewer than two tagged objects, the error shows for 3 seconds; Invoke calls
		// hidePanel by name, so renaming that method breaks the timeout.
		if(apps.Length < 2) {
			error.SetActive(true);
			Invoke("hidePanel", 3f);
		} else
			panel.SetActive(true);
	}
	public void cancel() {
		panel.SetActive(false);
	}
	public void hidePanel() {
		error.SetActive(false);
	}
	public void ok() {
		for(int i = 0; i < apps.Length; i++) {
			// The id joins the selection and the index as strings, so room 4, appliance 2 gives
			// "42".
			string id = game.getMission(3).getCurrentSelection().ToString() + i.ToString();
			Appliance appliance = new Appliance(apps[i].GetComponentInChildren<Text>().text, apps[i].GetComponent<Image>().sprite.name, id);
			game.getRoomAt(game.getMission(3).getCurrentSelection()).addAppliance(appliance);
			BDControl.Instance.startPostAppliance(id, appliance.getName(), game.getRoomAt(game.getMission(3).getCurrentSelection()).getName());
		}
		// The room is marked completed only after every appliance has been added and posted.
		game.getRoomAt(game.getMission(3).getCurrentSelection()).setCompleted(true);
		SceneManager.LoadScene("SelectRoom");
	}
}
