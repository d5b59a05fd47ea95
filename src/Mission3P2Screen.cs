/*
 * Records how long each appliance is used on the day type chosen in mission 3. A day type of 1
 * gets the working-day label, and any other value gets the holiday label. Rooms are spread over
 * three packs reached with Next and Previous. The usage panel's button reads the appliance
 * currently tagged "appliance", stores the chosen usage level, marks it done and posts it.
 * Previous from the first pack checks whether every room is complete for the day type. If so, it
 * awards points and loads Score; otherwise it goes back to SelectDay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mission3P2Screen : MonoBehaviour {
	private Game game;
	private GameControl control;

	private GameObject rooms2;
	private GameObject rooms3;

	private GameObject usagePanel;
	private ToggleGroup usageG;
	private int dayT;

	private Button nextB;

	private int currentPanel;

	// Use this for initialization
	void Awake () {
		control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
		game = control.getGame();

		rooms2 = GameObject.Find("RoomPack2");
		rooms3 = GameObject.Find("RoomPack3");

		currentPanel = 1;

		rooms2.SetActive(false);
		rooms3.SetActive(false);

		dayT = ((Mission3)game.getMission(3)).getDayType();

		if(dayT == 1){
			GameObject.Find("Mission label").GetComponent<Text>().text = "Selecciona un aparell per indicar-ne l'ús en qualsevol dia feiner";
		}else{
			GameObject.Find("Mission label").GetComponent<Text>().text = "Selecciona un aparell per indicar-ne l'ús en qualsevol dia festiu";
		}



		//Hide usage panel
		usagePanel = GameObject.Find("Usage");
		usageG = usagePanel.GetComponentInChildren<ToggleGroup>();
		usagePanel.GetComponentInChildren<Button>().onClick.AddListener(delegate(){ok();});
		usagePanel.SetActive(false);


		//Back button
		GameObject.Find("Previous").GetComponent<Button>().onClick.AddListener(delegate(){ back();});

		//Next button
		nextB = GameObject.Find("Next").GetComponent<Button>();
		nextB.onClick.AddListener(delegate(){ next();});

	}
		

	// Update is called once per frame
	void Update () {
		
	}

	private void ok(){
		Appliance app = GameObject.FindGameObjectWithTag("appliance").GetComponent<UsagePanel>().getApp();

		// Reads the first five toggles, including inactive ones, and maps toggle i to usage i+1;
		// for example, the third toggle stores 3. If several are on, the last one wins.
		for(int i = 0; i < 5; i++){
			Toggle t = usageG.GetComponentsInChildren<Toggle>(true)[i];
			if(t.isOn == true){
				app.setUsage(dayT, i+1);				
			}
		}

		// When the toggle group is hidden, usage 6 is stored and replaces any toggle value set
		// above.
		if(!usageG.gameObject.activeSelf){
			app.setUsage(dayT, 6);
		}

		GameObject.FindGameObjectWithTag("appliance").GetComponentsInChildren<Image>()[1].enabled = true;
		GameObject.FindGameObjectWithTag("appliance").GetComponent<Button>().interactable = false;

		// Restores the toggle group and the default question so the panel is ready for the next
		// appliance.
		usageG.gameObject.SetActive(true);
		usagePanel.GetComponentInChildren<Text>().text = "Quant temps està en ús (o en marxa) aquest aparell?";
		usagePanel.SetActive(false);
		// The tag is cleared only after the image and button lines above have found this appliance
		// through it. Clearing it lets the next "appliance" lookup find a different object.
		GameObject.FindGameObjectWithTag("appliance").tag = "Untagged";

		//Save on BD
		BDControl.Instance.startUpdateAppliance(app);

	}

	public void back() {
		switch(currentPanel){
		case 1:
			// Check if the mission is finished and return to SelecDay
			int count = 0;
			for(int i = 0; i < game.getRooms().Count; i++){
				if(game.getRoomAt(i).isCompleted(dayT))
					count++;
			}
			// The day counts as complete only if every room reports completion for this day type.
			// An empty room list also passes, because 0 equals 0.
			if(count == game.getRooms().Count){
				((Mission3)game.getMission(3)).setDayCompleted(true);

				//Compute points
				if(game.getMission(3).isOnTime()){
					// On time the player gets 8 points; otherwise 8 × 0.6 = 4.8.
					game.getPlayer().addPoints(8);
				}else{
					game.getPlayer().addPoints(8*0.6f);
				}
				SceneManager.LoadScene("Score");
			}else{
				SceneManager.LoadScene("SelectDay");
			}
			break;
		case 2:
			rooms2.SetActive(false);
			currentPanel = 1;
			break;
		case 3:
			// Next was hidden on the last pack, so stepping back to pack 2 shows it again.
			nextB.gameObject.SetActive(true);
			rooms3.SetActive(false);
			currentPanel = 2;
			break;
		default:
			break;
		}
	}

	public void next() {
		switch(currentPanel){
		case 1:
			rooms2.SetActive(true);
			currentPanel = 2;
			break;
		case 2:
			rooms3.SetActive(true);
			nextB.gameObject.SetActive(false);
			currentPanel = 3;
			break;
		default:
			break;
		}
	}
}
