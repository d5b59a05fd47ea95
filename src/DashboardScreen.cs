/*
 * Builds the main dashboard from the shared Game held by GameControl. Awake saves, shows the
 * avatar, wires the buttons, sets each of the four mission buttons from that mission's state, and
 * shows the days left until the game's end date. The first time all four missions are found
 * completed, it marks the game finished, saves again and opens the finish panel. Closing that
 * panel opens the badge panel only if all four badges were earned. Closing the badge panel can
 * award points and load Score. Mission buttons store the chosen mission as current and then load
 * the scene that fits its state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DashboardScreen : MonoBehaviour {
	private Game game;
	private GameControl control;

	private Text duration;
	private System.TimeSpan diff;
	private System.DateTime startDate;
	private System.DateTime endDate;

	private Button mission1, mission2, mission3, mission4;

	private GameObject panelI;
	private GameObject panelB;
	private GameObject panelR;

	private int badgeCount;
	private int completedCount;


	void Start () {

	}
	
	void Awake () {
		game = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();
		control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
		control.Save();

		// Both counters must start at zero here, because the four initButton calls below increment
		// them. The finish check and CloseFinish read them afterwards.
		badgeCount = 0;
		completedCount = 0;

		GameObject.Find("Avatar image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Avatar/" + game.getPlayer().getAvatar());

		GameObject.Find("Avatar button").GetComponent<Button>().onClick.AddListener(delegate(){ Avatar();});
		GameObject.Find("Badges button").GetComponent<Button>().onClick.AddListener(delegate(){ Badges();});
		GameObject.Find("Out button").GetComponent<Button>().onClick.AddListener(delegate(){ GetOut();});
		GameObject.Find("Ranking button").GetComponent<Button>().onClick.AddListener(delegate(){ Ranking();});

		duration = GameObject.Find("Duration label").GetComponent<Text>();

		mission1 = GameObject.Find("Mission 1").GetComponent<Button>();
		mission2 = GameObject.Find("Mission 2").GetComponent<Button>();
		mission3 = GameObject.Find("Mission 3").GetComponent<Button>();
		mission4 = GameObject.Find("Mission 4").GetComponent<Button>();

		// These calls must run before the finish check further down, since that check depends on
		// the completedCount they build up.
		initButton(mission1, 1);
		initButton(mission2, 2);
		initButton(mission3, 3);
		initButton(mission4, 4);

		endDate = game.getEndDate();
		diff = endDate.Subtract(System.DateTime.Now);
		// Rounds the remaining days to a whole number. For example, 2.6 days shows "3". Once the
		// end date has passed the value goes negative, so -1.2 days shows "-1". The panels'
		// messages reuse this text.
		duration.text = System.Math.Round(diff.TotalDays, 0).ToString();

		GameObject.Find("Rules button").GetComponent<Button>().onClick.AddListener(delegate(){ Remember();});
		GameObject.Find("Close").GetComponent<Button>().onClick.AddListener(delegate(){ Close();});
		GameObject.Find("CloseBadge").GetComponent<Button>().onClick.AddListener(delegate(){ CloseBadge();});
		GameObject.Find("CloseFinish").GetComponent<Button>().onClick.AddListener(delegate(){ CloseFinish();});

		// Each panel is found while it is still active, because GameObject.Find only locates
		// active objects. The reference is kept in a field, since Find could not locate the panel
		// again once it is hidden.
		panelI = GameObject.Find("Info finish");
		panelI.SetActive(false);
		panelR = GameObject.Find("Remember panel");
		panelR.SetActive(false);
		panelB = GameObject.Find("Info badge");
		panelB.SetActive(false);

		//Instructions of finished game
		if(!game.isFinished() && completedCount == 4){
			// This runs only once. After setFinished(true) and the save, isFinished stays true, so
			// later dashboard visits skip this block.
			game.setFinished(true);
			game.setFinishedDate();
			control.Save();

			panelI.SetActive(true);
			// Inserts the rounded day count from the Duration label into the message.
			panelI.GetComponentInChildren<Text>().text = "La teva feina aquí ja ha acabat, has completat totes les missions!\n\nAra nomès has d'esperar " + duration.text + " dies per saber quin agent especial ha recuperat més energia i descobrir si ets tu el guanyador.\n\nPots entrar a fer un cop d'ull al rànking sempre que vulguis. Gràcies i fins una altra!";
		}

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Child images 2 to 6 are first hidden and then re-enabled by state. Image 3 marks a completed
	/// mission and 6 its badge. Image 2 marks an unlocked mission that is not yet completed, and 4
	/// and 5 mark that it is still on time. A locked mission keeps all five hidden.
	/// </summary>
	private void initButton(Button b, int idx){

		b.gameObject.GetComponentsInChildren<Image>()[2].enabled = false;
		b.gameObject.GetComponentsInChildren<Image>()[3].enabled = false;
		b.gameObject.GetComponentsInChildren<Image>()[4].enabled = false;
		b.gameObject.GetComponentsInChildren<Image>()[5].enabled = false;
		b.gameObject.GetComponentsInChildren<Image>()[6].enabled = false;

		// The click listener is added in every state. For completed missions, the Button component
		// is disabled below, so they do not respond to clicks.
		b.onClick.AddListener(delegate(){ Mission(idx);});

		if(game.getMission(idx).isUnlocked()){
			if(game.getMission(idx).isCompleted()){
				b.gameObject.GetComponentsInChildren<Image>()[3].enabled = true;
				b.enabled = false;
				completedCount++;

				if(game.getMission(idx).hasBadge()){
					b.gameObject.GetComponentsInChildren<Image>()[6].enabled = true;
					badgeCount++;
				}

			}else{
				b.gameObject.GetComponentsInChildren<Image>()[2].enabled = true;
				// Past its 48-hour window, the mission becomes late.
				if(System.DateTime.Now > game.getMission(idx).getEndDate()){
					game.getMission(idx).setOnTime(false);
				}
				if(game.getMission(idx).isOnTime()){
					b.gameObject.GetComponentsInChildren<Image>()[4].enabled = true;
					b.gameObject.GetComponentsInChildren<Image>()[5].enabled = true;
				}
			}
		}
	}

	public void Avatar() {
		// A gender of 0 picks the girl avatar scene, and any other value picks the boy one.
		if(game.getPlayer().getGender() == 0){
			SceneManager.LoadScene ("Avatar_girl");
		}else{
			SceneManager.LoadScene ("Avatar_boy");
		}
	}


	public void Badges(){
		SceneManager.LoadScene("Badges");
	}
	public void Ranking(){
		SceneManager.LoadScene("Ranking");
	}
	public void GetOut(){
		Application.Quit();
	}

	//Popup messages
	public void Remember(){
		panelR.SetActive(true);
		// The text is replaced only after the game is finished. Otherwise the panel keeps the text
		// it has in the scene.
		if(game.isFinished()){
			panelR.GetComponentInChildren<Text>().text = "Ja has completat totes les missions!\n\nHas d'esperar " + duration.text + " dies per saber qui ha recuperat més energia i descobrir si ets el guanyador.";
		}
	}
	public void CloseFinish(){
		panelI.SetActive(false);
		// badgeCount comes from initButton, so the badge panel appears only when all four missions
		// have a badge.
		if(badgeCount == 4){
			panelB.SetActive(true);
		}
	}
	public void Close(){
		panelR.SetActive(false);
	}
	public void CloseBadge(){
		// The badge panel closes. If checkTime is false, nothing is awarded. Otherwise it awards 5
		// points under current mission 5.
		panelB.SetActive(false);
		if (game.checkTime()) {
			game.setCurrentMission (5);
			game.getPlayer().addPoints(5f);
			SceneManager.LoadScene ("Score");
		}
	}

	public void Mission(int idx){
		// The current mission is set before each load so the next scene can read it. An unlocked
		// mission continues in its own scene, while a locked one goes to AcceptMission. Any other
		// idx does nothing.
		switch(idx){
		case 1:
			//Mission 1
			game.setCurrentMission(1);
			if(game.getMission(1).isUnlocked()){
				SceneManager.LoadScene ("SelectPerson");
			}else{
				SceneManager.LoadScene ("AcceptMission");
			}
			break;
		case 2:
			//Mission 2
			game.setCurrentMission(2);
			if(game.getMission(2).isUnlocked()){
				SceneManager.LoadScene ("SelectPerson");
			}else{
				SceneManager.LoadScene ("AcceptMission");
			}
			break;
		case 3:
			//Mission 3
			game.setCurrentMission(3);
			if(game.getMission(3).isUnlocked()){
				// The cast needs mission 3 to be a Mission3 object. If its first part is done, the
				// flow resumes at day selection; otherwise it resumes at room selection.
				if(((Mission3)game.getMission(3)).isPart1Completed()){
					SceneManager.LoadScene ("SelectDay");
				}else{
					SceneManager.LoadScene ("SelectRoom");
				}
			}else{
				SceneManager.LoadScene ("AcceptMission");
			}
			break;
		case 4:
			//Mission 4
			game.setCurrentMission(4);
			if(game.getMission(4).isUnlocked()){
				SceneManager.LoadScene ("SelectPerson");
			}else{
				SceneManager.LoadScene ("AcceptMission");
			}
			break;
		}
	}
}
