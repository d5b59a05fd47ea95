/*
 * Lets the player pick which of mission 3's two days to fill in and marks the days already done.
 * After both days are done, it asks the reflection question. Finishing saves the answers,
 * completes the mission, and grants the badge when the mission is on time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectDayScreen : MonoBehaviour {
	private Game game;
	/// <summary>
	/// Counts completed days as showCompleted runs; it reaches 2 only when both days are completed.
	/// </summary>
	private int done;
	private GameObject panelB;
	private GameObject panelQ;
	private InputField answer;

	// Use this for initialization
	void Start () {
		game = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();
		Button b = GameObject.Find("Day1 button").GetComponent<Button>();
		Button b2 = GameObject.Find("Day2 button").GetComponent<Button>();
		b.onClick.AddListener(() => {next(1);});
		b2.onClick.AddListener(() => {next(2);});
		initButton(b);
		initButton(b2);
		GameObject.Find("Previous").GetComponent<Button>().onClick.AddListener(() => {back();});
		done = 0;
		panelQ = GameObject.Find("Reflection");
		answer = GameObject.Find("Answer").GetComponent<InputField>();
		GameObject.Find("End").GetComponent<Button>().onClick.AddListener(() => {finished();});
		panelQ.SetActive(false);
		panelB = GameObject.Find("Info badge");
		panelB.SetActive(false);
		if(((Mission3)game.getMission(3)).getDayCompleted(1)) {
			showCompleted(b);
		}
		if(((Mission3)game.getMission(3)).getDayCompleted(2)) {
			showCompleted(b2);
		}
		if(done == 2) {
			panelQ.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	private void initButton(Button b) {
		// Index 0 is the button's own Image, since GetComponentsInChildren includes the object
		// itself; index 1 is the completion mark.
		b.gameObject.GetComponentsInChildren<Image>()[1].enabled = false;
	}

	private void showCompleted(Button b) {
		b.gameObject.GetComponentsInChildren<Image>()[1].enabled = true;
		// Disabling the Button component stops further clicks on a completed day.
		b.enabled = false;
		done++;
	}
	public void back() {
		SceneManager.LoadScene("Dashboard");
	}
	public void next(int day) {
		((Mission3)game.getMission(3)).setDayType(day);
		SceneManager.LoadScene("Mission3Part2");
	}

	public void finished() {
		// An empty reflection is stored as "Sense resposta". If neither Yes nor No is on, the
		// difference answer is left unchanged.
		if(answer.text == "") {
			game.getPlayer().setWhyUsage("Sense resposta");
		} else
			game.getPlayer().setWhyUsage(answer.text);
		Toggle t1 = GameObject.Find("Yes").GetComponent<Toggle>();
		Toggle t2 = GameObject.Find("No").GetComponent<Toggle>();
		if(t1.isOn) {
			game.getPlayer().setDiffUsage("Sí");
		} else if(t2.isOn) {
			game.getPlayer().setDiffUsage("No");
		}
		BDControl.Instance.startPostUsage();
		game.getMission(3).setCompleted(true);
		panelQ.SetActive(false);
		// The badge, with the icon and name of badge 2, is granted only on time; the mission
		// update is posted either way.
		if(game.getMission(3).isOnTime()) {
			game.getMission(3).setBadge(true);
			panelB.SetActive(true);
			GameObject.Find("Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Badges/" + game.getBadgeAt(2).getImage());
			GameObject.Find("Label").GetComponent<Text>().text = game.getBadgeAt(2).getName();
		}
		BDControl.Instance.startUpdateMission(3);
	}
}
