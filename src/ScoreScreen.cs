/*
 * Shows the energy saved in the mission just finished and moves on to the next step. Awake styles
 * the screen for the current mission, or uses a green layout once the whole game is finished. It
 * then displays the pending points as kWh. next adds the pending points to the total, posts the
 * scores, clears the pending points and picks the next scene by mission number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreScreen : MonoBehaviour {
	Game game;

	// Use this for initialization
	void Awake() {
		game = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();
		int current = game.getCurrentMission();
		// Missions 1–4 also get their own colours; any other mission number loads its images but
		// keeps the existing tint.
		if(!game.isFinished()) {
			gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Backgrounds/" + game.getMission(current).getBack());
			GameObject.Find("Info panel").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Backgrounds/" + game.getMission(current).getBack2());
			Image im = GameObject.Find("Mission image").GetComponent<Image>();
			im.sprite = Resources.Load<Sprite>("Images/Missions/" + game.getMission(current).getImage());
			Text te = GameObject.Find("Title").GetComponent<Text>();
			te.text = "Bogeria Energètica - Missió " + game.getMission(current).getName();
			switch(current) {
				case 1:
					// Each channel is divided by 255 to fit Unity's 0–1 colour range; a plain 1 is
					// a full channel.
					gameObject.GetComponent<Image>().color = new Color(170f / 255f, 76f / 255f, 125f / 255f);
					GameObject.Find("Next").GetComponent<Image>().color = new Color(253f / 255f, 181f / 255f, 220f / 255f);
					break;
				case 2:
					gameObject.GetComponent<Image>().color = new Color(76f / 255f, 146f / 255f, 170f / 255f);
					GameObject.Find("Next").GetComponent<Image>().color = new Color(116f / 255f, 215f / 255f, 1);
					break;
				case 3:
					gameObject.GetComponent<Image>().color = new Color(198f / 255f, 173f / 255f, 135f / 255f);
					GameObject.Find("Next").GetComponent<Image>().color = new Color(254f / 255f, 185f / 255f, 82f / 255f);
					break;
				case 4:
					gameObject.GetComponent<Image>().color = new Color(130f / 255f, 76f / 255f, 170f / 255f);
					GameObject.Find("Next").GetComponent<Image>().color = new Color(224f / 255f, 115f / 255f, 1);
					break;
			}
		} else {
			gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Backgrounds/Green1");
			gameObject.GetComponent<Image>().color = new Color(70f / 255f, 170f / 255f, 112f / 255f);
			GameObject.Find("Info panel").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Backgrounds/Green2");
			GameObject.Find("Next").GetComponent<Image>().color = new Color(145f / 255f, 254f / 255f, 82f / 255f);
			GameObject.Find("ChangeText").GetComponent<Text>().text = "Molt bé! Has aconseguit recuperar\n\n\nextres per la teva gran implicació";
		}
		Image im2 = GameObject.Find("Avatar image").GetComponent<Image>();
		im2.sprite = Resources.Load<Sprite>("Images/Avatar/" + game.getPlayer().getAvatar());
		GameObject.Find("Next").GetComponent<Button>().onClick.AddListener(() => {next();});
		Text te2 = GameObject.Find("Info panel").GetComponent<Image>().GetComponentInChildren<Text>();
		float v = game.getPlayer().getPointsToAdd();
		// Pending points are multiplied by 10000 for display, so 0.5 shows as "5000 kWh".
		te2.text = (v*10000).ToString() + " kWh";
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void next() {
		// The points won are added to the total and the score is posted before pointsToAdd is cleared.
		game.getPlayer().setPoints(game.getPlayer().getPoints() + game.getPlayer().getPointsToAdd());
		BDControl.Instance.startPostScores();
		// addPoints(0) runs after startPostScores, so the post is started while the pending points
		// are still set.
		game.getPlayer().addPoints(0);
		// Mission 3 returns to SelectDay and mission 5 to Dashboard; any number outside 1–5 loads
		// nothing.
		switch(game.getCurrentMission()) {
			case 1:
				SceneManager.LoadScene("SelectPerson");
				break;
			case 2:
				SceneManager.LoadScene("SelectPerson");
				break;
			case 3:
				SceneManager.LoadScene("SelectDay");
				break;
			case 4:
				SceneManager.LoadScene("SelectPerson");
				break;
			case 5:
				SceneManager.LoadScene("Dashboard");
				break;
		}
	}
}
