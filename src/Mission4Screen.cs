/*
 * Runs the mission 4 questionnaire for the family member chosen in mission 4. The panels are
 * stacked. Next checks the current panel and activates the next one without hiding the previous
 * one, and Back hides only the top panel. currentPanel holds the step: 1–5 are shared panels, then
 * adults go through 6–8 (A1–A3) and children through 6 (C1). Reaching step 9 opens the
 * confirmation panel instead. ok then saves every panel on the member's path, awards points and
 * loads Score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mission4Screen : MonoBehaviour {
	private Game game;
	private GameControl control;

	private GameObject panel;
	private GameObject warning;
	private bool adult;
	private Button nextB;
	private Button backB;
	private GameObject changingQ1;
	private GameObject changingQ2;
	private GameObject changingQ3;
	private GameObject changingQ4;
	private GameObject quest1;
	private GameObject quest2;
	private GameObject quest3;
	private GameObject quest4;
	private GameObject quest5;
	private GameObject questA1;
	private GameObject questA2;
	private GameObject questA3;
	private GameObject questC1;

	/// <summary>
	/// Step index shared by next, back, check and cancel: 1–8 are question panels and 9 means the
	/// confirmation panel is open.
	/// </summary>
	private int currentPanel;

	// Use this for initialization
	void Awake () {
		control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
		game = control.getGame();
		Image im = GameObject.Find("Member image").GetComponent<Image>();
		im.sprite = Resources.Load<Sprite>("Images/Avatar/" + game.getFamilyMember(game.getMission(4).getCurrentSelection()).getImage());
		Text t = GameObject.Find("Label member").GetComponent<Text>();
		t.text = game.getFamilyMember(game.getMission(4).getCurrentSelection()).getName();

		// A value of -1, 2 or 3 marks the member as a child and any other value as an adult; this
		// picks the question path.
		int v = game.getFamilyMember(game.getMission(4).getCurrentSelection()).getValue();
		if(v == -1 || v == 2 || v == 3)
			adult = false;
		else
			adult = true;

		quest1 = GameObject.Find("Both questions 1");
		// Indices 1 and 2 are taken while every group is still active. The two follow-up questions
		// are hidden only afterwards, so later lookups by index see only active groups.
		changingQ1 = quest1.GetComponentsInChildren<ToggleGroup>()[1].gameObject;
		changingQ2 = quest1.GetComponentsInChildren<ToggleGroup>()[2].gameObject;
		// Group 0 is the choosing question: its first toggle reveals follow-up 1 and hides
		// follow-up 2, and its second toggle does the reverse. The bool is ignored, so any change
		// on that toggle runs the swap.
		quest1.GetComponentsInChildren<ToggleGroup>()[0].GetComponentsInChildren<Toggle>()[0].onValueChanged.AddListener((bool b) => {changeQ(changingQ1, changingQ2);});
		quest1.GetComponentsInChildren<ToggleGroup>()[0].GetComponentsInChildren<Toggle>()[1].onValueChanged.AddListener((bool b) => {changeQ(changingQ2, changingQ1);});
		changingQ1.SetActive(false);
		changingQ2.SetActive(false);
		quest2 = GameObject.Find("Both questions 2");
		changingQ3 = quest2.GetComponentsInChildren<ToggleGroup>()[1].gameObject;
		changingQ4 = quest2.GetComponentsInChildren<ToggleGroup>()[2].gameObject;
		quest2.GetComponentsInChildren<ToggleGroup>()[0].GetComponentsInChildren<Toggle>()[0].onValueChanged.AddListener((bool b) => {changeQ(changingQ3, changingQ4);});
		quest2.GetComponentsInChildren<ToggleGroup>()[0].GetComponentsInChildren<Toggle>()[1].onValueChanged.AddListener((bool b) => {changeQ(changingQ4, changingQ3);});
		changingQ3.SetActive(false);
		changingQ4.SetActive(false);
		quest3 = GameObject.Find("Both questions 3");
		quest4 = GameObject.Find("Both questions 4");
		quest5 = GameObject.Find("Both questions 5");
		questA1 = GameObject.Find("Adult questions 1");
		questA2 = GameObject.Find("Adult questions 2");
		questA3 = GameObject.Find("Adult questions 3");
		questC1 = GameObject.Find("Children questions 1");
		// Panel 1 starts as the only visible question panel.
		currentPanel = 1;
		quest2.SetActive(false);
		quest3.SetActive(false);
		quest4.SetActive(false);
		quest5.SetActive(false);
		questA1.SetActive(false);
		questA2.SetActive(false);
		questA3.SetActive(false);
		questC1.SetActive(false);
		nextB = GameObject.Find("Next").GetComponent<Button>();
		nextB.onClick.AddListener(() => {next();});
		backB = GameObject.Find("Previous").GetComponent<Button>();
		backB.onClick.AddListener(() => {back();});
		GameObject.Find("Ok").GetComponent<Button>().onClick.AddListener(() => {ok();});
		GameObject.Find("Cancel").GetComponent<Button>().onClick.AddListener(() => {cancel();});
		panel = GameObject.Find("Message");
		warning = GameObject.Find("Warning");
		panel.SetActive(false);
		warning.SetActive(false);
	}

	private void changeQ(GameObject q, GameObject q2) {
		q.SetActive(true);
		q2.SetActive(false);
	}

	/// <summary>
	/// GetComponentsInChildren skips inactive objects. Index 1 is therefore whichever follow-up is
	/// currently shown, so both the choosing question and the visible follow-up must have a toggle
	/// on.
	/// </summary>
	private void check(int p, GameObject q1, GameObject q2) {
		if(q1.GetComponentsInChildren<ToggleGroup>()[0].AnyTogglesOn() && q1.GetComponentsInChildren<ToggleGroup>()[1].AnyTogglesOn()) {
			currentPanel = p;
			// At p 9 nothing more is shown and the confirmation opens; q2 goes unused in this
			// case.
			if(p == 9) {
				finish();
			} else
				q2.SetActive(true);
		} else {
			// The warning stays for 2 seconds and is cleared by name through Invoke.
			warning.SetActive(true);
			Invoke("hideWarning", 2f);
		}
	}

	private void hideWarning() {
		warning.SetActive(false);
	}

	/// <summary>
	/// Adult trace: 5 shows A1, 6 shows A2, 7 shows A3 and 8 finishes. Child trace: 5 shows C1 and
	/// 6 finishes, so cases 7 and 8 only act for adults.
	/// </summary>
	public void next() {
		switch(currentPanel) {
			case 1:
				check(2, quest1, quest2);
				break;
			case 2:
				check(3, quest2, quest3);
				break;
			case 3:
				check(4, quest3, quest4);
				break;
			case 4:
				check(5, quest4, quest5);
				break;
			case 5:
				if(adult)
					check(6, quest5, questA1);
				else
					check(6, quest5, questC1);
				break;
			case 6:
				if(adult)
					check(7, questA1, questA2);
				else
					check(9, questC1, questC1);
				break;
			case 7:
				if(adult)
					check(8, questA2, questA3);
				break;
			case 8:
				if(adult)
					check(9, questA3, questA3);
				break;
		}
	}
	/// <summary>
	/// Each case hides the panel that next opened for that step and steps back by one. Step 1
	/// leaves the scene, and step 9 has no case, so Back does nothing while the confirmation is
	/// open.
	/// </summary>
	public void back() {
		switch(currentPanel) {
			case 1:
				getout();
				break;
			case 2:
				currentPanel = 1;
				quest2.SetActive(false);
				break;
			case 3:
				currentPanel = 2;
				quest3.SetActive(false);
				break;
			case 4:
				currentPanel = 3;
				quest4.SetActive(false);
				break;
			case 5:
				currentPanel = 4;
				quest5.SetActive(false);
				break;
			case 6:
				currentPanel = 5;
				if(adult)
					questA1.SetActive(false);
				else
					questC1.SetActive(false);
				break;
			case 7:
				if(adult) {
					currentPanel = 6;
					questA2.SetActive(false);
				}
				break;
			case 8:
				if(adult) {
					currentPanel = 7;
					questA3.SetActive(false);
				}
				break;
		}
	}

	public void finish() {
		panel.SetActive(true);
	}

	public void cancel() {
		panel.SetActive(false);
		// Returns to the last question step of the member's path, so the next press on Next checks
		// that panel again and reopens the confirmation.
		currentPanel = adult ? 8 : 6;
	}

	public void ok() {
		saveAnswers(quest1);
		saveAnswers(quest2);
		saveAnswers(quest3);
		saveAnswers(quest4);
		saveAnswers(quest5);
		// Only the panels on the member's path are saved; the other path's panels were never
		// activated.
		if(adult) {
			saveAnswers(questA1);
			saveAnswers(questA2);
			saveAnswers(questA3);
		} else
			saveAnswers(questC1);
		// Late completion earns 5.4, which is 60% of the on-time 9.
		if(game.getMission(4).isOnTime()) {
			game.getPlayer().addPoints(9);
		} else
			game.getPlayer().addPoints(5.4f);
		SceneManager.LoadScene("Score");
	}

	public void saveAnswers(GameObject q) {
		// The question text is read from a Text on the same object as the ToggleGroup; only active
		// groups are indexed, so group 1 is the follow-up that is shown.
		string s = q.GetComponentsInChildren<ToggleGroup>()[0].GetComponent<Text>().text;
		Toggle[] t = q.GetComponentsInChildren<ToggleGroup>()[0].GetComponentsInChildren<Toggle>();
		Answer a1 = new Answer(s);
		for(int i = 0; i < t.Length; i++) {
			// Each toggle that is on sets the answer and is posted with the member's selection
			// index. If none is on, the Answer keeps only its question and nothing is posted.
			if(t[i].isOn) {
				a1.setAnswer(t[i].GetComponentInChildren<Text>().text);
				BDControl.Instance.startPostAnswer(s, t[i].GetComponentInChildren<Text>().text, game.getMission(4).getCurrentSelection());
			}
		}

		string s2 = q.GetComponentsInChildren<ToggleGroup>()[1].GetComponent<Text>().text;
		Toggle[] t2 = q.GetComponentsInChildren<ToggleGroup>()[1].GetComponentsInChildren<Toggle>();
		Answer a2 = new Answer(s2);
		for(int i = 0; i < t2.Length; i++) {
			if(t2[i].isOn) {
				a2.setAnswer(t2[i].GetComponentInChildren<Text>().text);
				BDControl.Instance.startPostAnswer(s2, t2[i].GetComponentInChildren<Text>().text, game.getMission(4).getCurrentSelection());
			}
		}

		// Both answers are attached to the member, even when one has no selected option.
		game.getFamilyMember(game.getMission(4).getCurrentSelection()).addAnswer(a1);
		game.getFamilyMember(game.getMission(4).getCurrentSelection()).addAnswer(a2);
	}

	public void getout() {
		SceneManager.LoadScene("SelectPerson");
	}
}
