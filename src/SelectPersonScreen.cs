/*
 * Runs the family-member picker for missions 1, 2 and 4 using the shared Game held by the object
 * tagged "game". Awake wires four member buttons to goToMember, fills in their avatars and names,
 * then tints the screen and marks members whose mission data is complete. Each mark passes through
 * showCompleted, which counts into done. checkDone then compares that count to four to close the
 * mission, award the badge when on time, and start the BDControl update. goToMember stores the
 * picked member in the current mission and loads that mission's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectPersonScreen : MonoBehaviour {
	private Game game;
	private int currentMission;
	private int done;
	private GameObject panelB;

	void Start() {
		
	}

	void Awake() {
		// Every later step reads from this Game, so it must be fetched first.
		game = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();
		currentMission = game.getCurrentMission();
		gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Backgrounds/"+game.getMission(currentMission).getBack());

		Button b = GameObject.Find("User button").GetComponent<Button>();
		Button b1 = GameObject.Find("Member1 button").GetComponent<Button> ();
		Button b2 = GameObject.Find("Member2 button").GetComponent<Button> ();
		Button b3 = GameObject.Find("Member3 button").GetComponent<Button> ();

		// Each lambda captures a constant index: the three member buttons map to 0–2 and the
		// user's own button to 3, matching the initButton calls below.
		b1.onClick.AddListener(() => goToMember(0));
		b2.onClick.AddListener(() => goToMember(1));
		b3.onClick.AddListener(() => goToMember(2));
		b.onClick.AddListener(() => goToMember(3));

		initButton (b1, 0);
		initButton (b2, 1);
		initButton (b3, 2);
		initButton (b, 3);

		GameObject.Find ("Previous").GetComponent<Button> ().onClick.AddListener (() => back());

		Image img = GameObject.Find ("Mission image").GetComponent<Image> ();
		img.sprite = Resources.Load<Sprite>("Images/Missions/"+game.getMission(game.getCurrentMission()).getImage());

		Text missionLabel = GameObject.Find ("Mission label").GetComponent<Text> ();
		Text missionTitle = GameObject.Find ("Title").GetComponent<Text> ();
		missionTitle.text = "Bogeria Energètica - Missió "+game.getMission(game.getCurrentMission()).getName();

		// Reset before the per-mission checks, since showCompleted increments it and checkDone
		// expects exactly four marks.
		done = 0;
		// GameObject.Find only returns active objects, so the badge panel is looked up before it
		// is hidden; checkDone later reactivates it through this reference.
		panelB = GameObject.Find ("Info badge");

		panelB.SetActive (false);

		// Only missions 1, 2 and 4 have a case; any other mission number leaves colours, label and
		// completion marks untouched.
		switch(currentMission) {
		case 1:
			GameObject.Find ("Previous").GetComponent<Image> ().color = new Color32(0xfd, 0xb5, 0xdc, 0xff);
			b.GetComponent<Image>().color = new Color32(0xfd, 0xb5, 0xdc, 0xff);
			b1.GetComponent<Image>().color = new Color32(0xfd, 0xb5, 0xdc, 0xff);
			b2.GetComponent<Image>().color = new Color32(0xfd, 0xb5, 0xdc, 0xff);
			b3.GetComponent<Image>().color = new Color32(0xfd, 0xb5, 0xdc, 0xff);
			gameObject.GetComponent<Image> ().color = new Color32(0xAA, 0x4c, 0x7d, 0xff);

			missionLabel.text = "Selecciona el membre de la família a qui vols analitzar";


			// A member counts as done in mission 1 only with exactly five combinations: 4 or 6
			// stored leaves the button unmarked.
			if(game.getFamilyMember(0).getCombinations().Count == 5) {
				showCompleted (b1);
			}
			if(game.getFamilyMember(1).getCombinations().Count == 5) {
				showCompleted (b2);
			}
			if(game.getFamilyMember(2).getCombinations().Count == 5) {
				showCompleted (b3);
			}
			if(game.getFamilyMember(3).getCombinations().Count == 5) {
				showCompleted (b);
			}

			// Called after all four checks so done already holds the full count.
			checkDone();

			break;
		case 2: 
			GameObject.Find ("Previous").GetComponent<Image> ().color = new Color32(0x74, 0xd7, 0xff, 0xff);
			b.GetComponent<Image>().color = new Color32(0x74, 0xd7, 0xff, 0xff);
			b1.GetComponent<Image>().color = new Color32(0x74, 0xd7, 0xff, 0xff);
			b2.GetComponent<Image>().color = new Color32(0x74, 0xd7, 0xff, 0xff);
			b3.GetComponent<Image>().color = new Color32(0x74, 0xd7, 0xff, 0xff);
			gameObject.GetComponent<Image> ().color = new Color32(0x4c, 0x92, 0xAA, 0xff);

			missionLabel.text = "Selecciona el membre de la família a qui has investigat";

			// Mission 2 treats one or more recorded actions as complete.
			if(game.getFamilyMember(0).getActions().Count > 0) {
				showCompleted (b1);
			}
			if(game.getFamilyMember(1).getActions().Count > 0) {
				showCompleted (b2);
			}
			if(game.getFamilyMember(2).getActions().Count > 0) {
				showCompleted (b3);
			}
			if(game.getFamilyMember(3).getActions().Count > 0) {
				showCompleted (b);
			}

			checkDone();

			break;
		case 4: 
			GameObject.Find ("Previous").GetComponent<Image> ().color = new Color32(0xe0, 0x73, 0xff, 0xff);
			b.GetComponent<Image>().color = new Color32(0xe0, 0x73, 0xff, 0xff);
			b1.GetComponent<Image>().color = new Color32(0xe0, 0x73, 0xff, 0xff);
			b2.GetComponent<Image>().color = new Color32(0xe0, 0x73, 0xff, 0xff);
			b3.GetComponent<Image>().color = new Color32(0xe0, 0x73, 0xff, 0xff);
			gameObject.GetComponent<Image> ().color = new Color32(0x82, 0x4C, 0xAA, 0xff);

			missionLabel.text = "Selecciona el membre de la família a qui vols entrevistar";

			// Mission 4 treats one or more recorded answers as complete.
			if(game.getFamilyMember(0).getAnswers().Count > 0) {
				showCompleted (b1);
			}
			if(game.getFamilyMember(1).getAnswers().Count > 0) {
				showCompleted (b2);
			}
			if(game.getFamilyMember(2).getAnswers().Count > 0) {
				showCompleted (b3);
			}
			if(game.getFamilyMember(3).getAnswers().Count > 0) {
				showCompleted (b);
			}

			checkDone();

			break;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// GetComponentsInChildren includes the button's own Image at index 0, so index 1 is the avatar
	/// and index 2 the completion mark, which starts hidden.
	/// </summary>
	private void initButton(Button b, int m) {
		b.gameObject.GetComponentsInChildren<Image> () [1].sprite = Resources.Load<Sprite>("Images/Avatar/"+game.getFamilyMember(m).getImage());
		b.GetComponentInChildren<Text>().text = game.getFamilyMember(m).getName();

		b.gameObject.GetComponentsInChildren<Image> () [2].enabled = false;
	}

	/// <summary>
	/// Shows the mark and disables the Button component so the member can no longer be opened; each
	/// call adds one to done.
	/// </summary>
	private void showCompleted(Button b) {
		b.gameObject.GetComponentsInChildren<Image> () [2].enabled = true;
		b.enabled = false;
		done++;
	}

	/// <summary>
	/// With all four members marked, the mission is flagged completed. The badge is granted and
	/// shown only if the mission is on time. Badges are indexed from zero, so mission 1 uses badge
	/// 0 and mission 4 badge 3. The BDControl update runs in both cases.
	/// </summary>
	private void checkDone() {
		if (done == 4) {

			game.getMission (currentMission).setCompleted (true);

			if (game.getMission (currentMission).isOnTime ()) {
				game.getMission (currentMission).setBadge(true);

				panelB.SetActive (true);

				panelB.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Images/Backgrounds/" + game.getMission (currentMission).getBack2 ());
				GameObject.Find ("Icon").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Images/Badges/" + game.getBadgeAt (currentMission - 1).getImage ());

				GameObject.Find ("Label").GetComponent<Text> ().text = game.getBadgeAt (currentMission - 1).getName ();
			}

			BDControl.Instance.startUpdateMission(currentMission);
		}
	}


	/// <summary>
	/// Mission numbers without a case do nothing, so the click is ignored.
	/// </summary>
	private void goToMember(int idMemb) {
		
		switch (currentMission) {
		case 1:
			game.getMission (1).setCurrentSelection (idMemb);
			SceneManager.LoadScene ("CombinationList");
			break;
		case 2:
			game.getMission(2).setCurrentSelection(idMemb);
			SceneManager.LoadScene ("Mission2");
			break;
		case 4:
			game.getMission(4).setCurrentSelection(idMemb);
			SceneManager.LoadScene ("Mission4");
			break;
		}
	}

	/// <summary>
	/// Leaves the screen without changing any mission state.
	/// </summary>
	public void back() {
		SceneManager.LoadScene ("Dashboard");
	}

}
