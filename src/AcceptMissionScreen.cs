using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/* Clase del control de la pantalla de aceptar/cancelar una misión.
*/

public class AcceptMissionScreen : MonoBehaviour {
	private Game game;
	private GameControl control;
	private Text infoPanel;

	// Use this for initialization
	void Start () {
		// Relies on the persistent object tagged "game" from an earlier scene. Without it, this
		// throws.
		control = GameObject.FindGameObjectWithTag ("game").GetComponent<GameControl>();
		game = control.getGame();

		// currentMission must be 1 to 4 before this scene loads, because getMission returns null
		// otherwise.
		int miss = game.getCurrentMission();
		gameObject.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("Images/Backgrounds/" + game.getMission (miss).getBack());
		GameObject.Find ("Info panel").GetComponent<Image> ().sprite = Resources.Load <Sprite> ("Images/Backgrounds/" + game.getMission (miss).getBack2());
		Image missImage = GameObject.Find("Mission image").GetComponent<Image>();
		missImage.sprite = Resources.Load <Sprite> ("Images/Missions/" + game.getMission (miss).getImage());

		//Cambiar título
		Text title = GameObject.Find("Title").GetComponent<Text>();
		title.text = "Bogeria Energètica - Missió " + game.getMission (miss).getName();

		//Listeners a los botones
		GameObject ok = GameObject.Find ("Ok");
		Button okBut = ok.GetComponent<Button> ();
		okBut.onClick.AddListener (() => {
			this.ok();
		});
		GameObject cancel = GameObject.Find ("Cancel");
		Button cancelBut = cancel.GetComponent<Button> ();
		cancelBut.onClick.AddListener (() => {
			this.cancel();
		});

		//Cambiar el color de fondo y contenido de la información a mostrar según la misión
		switch (miss) {
		case 1:
			// Color takes components from 0 to 1, so the byte values are divided by 255.
			gameObject.GetComponent<Image> ().color = new Color (170f / 255f, 76f / 255f, 125f / 255f); 
			GameObject.Find ("Info panel").GetComponentInChildren<Text> ().text = "Infiltra't com a psicòleg/a i analitza la teva família.\nLa teva missió és preguntar als membres de la teva família quins aparells elèctrics són els que més utilitzen i com se senten en fer-ho.\n\nPer completar la missió has d'indicar 5 combinacions d'aparell i estat d'ànim per cada membre (tu mateix inclòs).\n\nAcceptes la missió?";
			break;
		case 2:
			gameObject.GetComponent<Image> ().color = new Color (76f / 255f, 146f / 255f, 170f / 255f); 
			GameObject.Find ("Info panel").GetComponentInChildren<Text> ().text = "Infiltra't com a detectiu i investiga la teva família.\nLa teva missió és observar als membres de la teva família en el seu dia a dia i indicar quins comportaments realitzen, i com de bons són.\n\nPer completar la missió has d'indicar els comportaments de cada membre (tu mateix inclòs).\n\nAcceptes la missió?";
				break;
		case 3:
			gameObject.GetComponent<Image> ().color = new Color (198f / 255f, 173f / 255f, 135f / 255f); 
			GameObject.Find ("Info panel").GetComponentInChildren<Text> ().text = "Infiltra't com a electricista i fes un plànol de casa teva.\nLa teva missió és indicar els aparells elèctrics que hi ha en cada habitació de casa teva i, després, indicar la seva freqüència d'ús en dies feiners i festius.\n\nPer completar la missió has d'omplir totes les habitacions i indicar totes les freqüències d'ús.\n\nAcceptes la missió?";
			break;
		case 4:
			gameObject.GetComponent<Image> ().color = new Color (130f / 255f, 76f / 255f, 170f / 255f); 
			GameObject.Find ("Info panel").GetComponentInChildren<Text> ().text = "Infiltra't com a periodista i entrevista la teva família.\nLa teva missió és fer una sèrie de preguntes sobre temes relacionats amb l'energia als membres de la teva família i marcar les seves respostes.\n\nPer completar la missió has d'entrevistar a cada membre (tu mateix inclòs).\n\nAcceptes la missió?";
			break;
		}
	}
	
	void Update () {
	
	}

	//Si s'ha cancel·lat la missió, es canvia a l'escena del dashboard.
	public void cancel() {
		// Cancelling changes nothing in the game, so the mission stays locked.
		SceneManager.LoadScene("Dashboard");
	}

	//Si s'ha acceptat la missió, es marca en el controlador de game la missió com acceptada, se li assigna les dates d'inici i fi, 
	//i s'actualitza la missió a BD.
	//Segons la missió es canvia a l'escena corresponent.
	public void ok() {
		// The mission is unlocked and its 2-day window started before the update is sent and the
		// next scene loads.
		int miss = game.getCurrentMission();
		game.getMission (miss).setUnlocked (true);
		game.getMission (miss).setDate ();

		//Actualitzar en BD
		BDControl.Instance.startUpdateMission (miss);

		// Missions 1, 2 and 4 start by picking a family member, while mission 3 starts by picking
		// a room.
		switch (game.getCurrentMission()){
		case 1:
			SceneManager.LoadScene ("SelectPerson");
			break;
		case 2:
			SceneManager.LoadScene("SelectPerson");
			break;
		case 3:
			SceneManager.LoadScene ("SelectRoom");
			break;
		case 4:
			SceneManager.LoadScene("SelectPerson");
			break;
		}
	}
}
