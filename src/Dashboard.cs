using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Manage dashboard's information and actions in it.
/// </summary>
public class Dashboard : MonoBehaviour {

	/// <summary>
	/// The game.
	/// </summary>
	private Game game;
	/// <summary>
	/// The player.
	/// </summary>
	private Player player;
	/// <summary>
	/// The change avatar button.
	/// </summary>
	private Button changeAv;
	/// <summary>
	/// First mission button.
	/// </summary>
	private Button mission1;
	/// <summary>
	/// Second mission button.
	/// </summary>
	private Button mission2;
	/// <summary>
	/// Third mission button.
	/// </summary>
	private Button mission3;
	/// <summary>
	/// Fourth mission button.
	/// </summary>
	private Button mission4;

	/// <summary>
	/// Avatar image representation on the dashboard.
	/// </summary>
	private Image avatar;
	/// <summary>
	/// Text containig the information about the current mission (if any).
	/// </summary>
	private Text infoPanel;
	/// <summary>
	/// The one day countdown.
	/// </summary>
	private Text duration;

	/// <summary>
	/// The time difference between now and the end of the game.
	/// </summary>
	private TimeSpan diff;
	/// <summary>
	/// Time right now.
	/// </summary>
	private DateTime startDate;
	/// <summary>
	/// The future end date of the game.
	/// </summary>
	private DateTime endDate;

	/// <summary>
	/// Method that is executed when building the scene, whe it's done.
	/// </summary>
	void Start(){
		//Acquiring componentse
		game = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();
		player = game.getPlayer();
		avatar = GameObject.Find("Avatar image").GetComponent<Image>();
		changeAv = GameObject.Find("Avatar button").GetComponent<Button>();
		mission1 = GameObject.Find("Mission 1").GetComponent<Button>();
		mission2 = GameObject.Find("Mission 2").GetComponent<Button>();
		mission3 = GameObject.Find("Mission 3").GetComponent<Button>();
		mission4 = GameObject.Find("Mission 4").GetComponent<Button>();
		// Takes the first Text found on the Info panel object or under it.
		infoPanel = GameObject.Find("Info panel").GetComponent<Image>().GetComponentInChildren<Text>();
		duration = GameObject.Find("Duration label").GetComponent<Text>();

		//Listeners
		changeAv.onClick.AddListener(() => Avatar());
		// Each lambda passes a fixed index, so the button-to-mission mapping lives here and in the
		// switch below.
		mission1.onClick.AddListener(() => Mission(1));
		mission2.onClick.AddListener(() => Mission(2));
		mission3.onClick.AddListener(() => Mission(3));
		mission4.onClick.AddListener(() => Mission(4));

		avatar.sprite = Resources.Load<Sprite>("Images/Avatar/" + player.getAvatar());

		//Days left for the end of the game
		endDate = game.getEndDate();
		// Now is local time, so the end date has to be in local time too for the difference to be
		// right.
		startDate = DateTime.Now;
		diff = endDate.Subtract(startDate);
		// Days is the whole-day part and drops the remainder, so 2 days 23 hours shows 2. After
		// the end date it becomes zero or negative.
		duration.text = "Queden\n" + diff.Days + "\ndies";
        
		//Info panel while the player is doing a mission.
		infoPanel.text = "Estàs fent la missió X.\n Encara tens\n" + diff.Hours + ":" + 
			diff.Minutes + ":" + diff.Seconds + "h\n per acabar-la i recuperar la màxima energia del mag!";
	}

	/// <summary>
	/// Countdown
	/// </summary>
	void Update (){
		// Recomputed every frame, and this text replaces the one set in Start from the first frame
		// on.
		startDate = DateTime.Now;
		diff = endDate.Subtract(startDate);
		// Hours, Minutes and Seconds are the parts of the span, not totals, and are not
		// zero-padded: 1 day 3 h 5 min 9 s shows "3:5:9".
		infoPanel.text = "Estàs fent la missió X.\n Encara tens\n" + diff.Hours + ":" + 
			diff.Minutes + ":" + diff.Seconds + "\nper acabar-la i recuperar la màxima energia del mag!";
	}

	/// <summary>
	/// Called when the player presses change avatar button
	/// </summary>
	public void Avatar() {
		// Gender 0 is the first option of the Registration gender dropdown. Any other value goes
		// to the boy scene.
		if (player.getGender() == 0){ //Girl is waiting for an avatar...
			SceneManager.LoadScene("Avatar_girl");
		}
		else{ //Same thing for boy.
			SceneManager.LoadScene("Avatar_boy");
		}
	}
	
	/// <summary>
	/// Launches the specified mission, according to the idx
	/// </summary>
	/// <param name="idx">Mission index.</param>
	public void Mission(int idx) {
		// Indexes outside 1 to 4 load nothing.
		switch(idx){
		case 1:
			SceneManager.LoadScene("Mission1");
			break;
		case 2:
			SceneManager.LoadScene("Mission2");
			break;
		case 3:
			SceneManager.LoadScene("Mission3");
			break;
		case 4:
			SceneManager.LoadScene("Mission4");
			break;
		}
	}
    
}
