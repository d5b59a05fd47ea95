/*
 * Runs mission 2 for the selected family member. The member's value decides between the children's
 * and the adults' two-page action lists. After confirmation, ok stores each selected action as
 * correct or incorrect on the member, posts it, and shows a question about green behaviour. The
 * first End press saves the free-text answer, the verdict from the action counts and the yes/no
 * choice, and posts them. A second press adds the points and loads Score. currentPanel drives this
 * flow: 1 and 2 are the children's pages, 3 and 4 the adults' pages, 5 comes after ok, and 6 after
 * the first End press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJSON;

public class Mission2Screen : MonoBehaviour {
	private Game game;
	private GameControl control;

	private GameObject panel;
	private GameObject greenP;
	private GameObject[] actionsCorr;
	private GameObject[] actionsInc;
	private InputField answer;

	private GameObject panelAdult2;
	private GameObject panelChildren2;

	private int currentPanel;

	// Use this for initialization
	void Awake () {
		control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
		game = control.getGame();

		//Member Info
		Image member = GameObject.Find("Member image").GetComponent<Image>();
		member.sprite = Resources.Load<Sprite>("Images/Avatar/" + game.getFamilyMember(game.getMission(2).getCurrentSelection()).getImage());

		Text memberName = GameObject.Find("Label member").GetComponent<Text>();
		memberName.text = game.getFamilyMember(game.getMission(2).getCurrentSelection()).getName();

		//Hide panels
		GameObject panelAdult = GameObject.Find("Adult actions");
		GameObject panelChildren = GameObject.Find("Children actions");
		panelAdult2 = GameObject.Find("Adult actions 2");
		panelChildren2 = GameObject.Find("Children actions 2");

		// Every panel was looked up before any is hidden, because GameObject.Find only locates
		// active objects.
		panelAdult.SetActive(false);
		panelChildren.SetActive(false);

		panelAdult2.SetActive(false);
		panelChildren2.SetActive(false);
			
		//Browse buttons
		Button nextButton = GameObject.Find("Next").GetComponent<Button>();
		nextButton.onClick.AddListener(delegate(){ next();});
		Button previous = GameObject.Find("Previous").GetComponent<Button>();
		previous.onClick.AddListener(delegate(){ back();});
		GameObject.Find("Ok").GetComponent<Button>().onClick.AddListener(delegate(){ ok();});
		GameObject.Find("Cancel").GetComponent<Button>().onClick.AddListener(delegate(){ cancel();});


		//Last three questions
		greenP = GameObject.Find("GreenB");
		GameObject.Find("QuestionG").GetComponent<Text>().text = "Creus que el comportament de " + game.getFamilyMember(game.getMission(2).getCurrentSelection()).getName() + "\nés respectuós amb el medi ambient, és a dir, té un comportament verd?";

		// The answer field is found while it is active; the next question panel stays active until
		// the lines below hide it.
		answer = GameObject.Find("Answer").GetComponent<InputField>();

		GameObject.Find("End").GetComponent<Button>().onClick.AddListener(delegate(){ finished();});


		//Hide panels
		greenP.SetActive(false);
		panel = GameObject.Find("Message");
		panel.SetActive(false);

		//First selection
		int idx = game.getFamilyMember(game.getMission(2).getCurrentSelection()).getValue();
		// A value of -1, 2 or 3 starts the children's pages at state 1, and any other value, such
		// as 0 or 1, starts the adults' pages at state 3. back and next then stay within that pair
		// of states.
		if(idx == -1 || idx == 2 || idx == 3){
			panelChildren.SetActive(true);
			currentPanel = 1;
		}else{
			panelAdult.SetActive(true);
			currentPanel = 3;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void back() {

		switch(currentPanel){
		case 1:
			//Return to SelecPerson
			SceneManager.LoadScene("SelectPerson");
			break;
		case 2:
			//Children
			panelChildren2.SetActive(false);
			currentPanel = 1;
			break;
		case 3:
			//Return to SelecPerson
			SceneManager.LoadScene("SelectPerson");
			break;
		case 4:
			//Adult
			panelAdult2.SetActive(false);
			currentPanel = 3;
			break;
		}
	}

	public void next() {
		switch(currentPanel){
		case 1:
			//Children
			panelChildren2.SetActive(true);
			currentPanel = 2;
			break;
		case 2:
			//Children
			panel.SetActive(true);
			break;
		case 3:
			//Adult
			panelAdult2.SetActive(true);
			currentPanel = 4;
			break;
		case 4:
			//Adult
			panel.SetActive(true);
			break;
		}
	}

	public void cancel() {
		panel.SetActive(false);
	}

	public void ok() {

		//Actions correct
		// Selected actions are the objects tagged selectedC or selectedI. FindGameObjectsWithTag
		// only returns active objects. Each one is stored on the member and posted to BDControl.
		actionsCorr = GameObject.FindGameObjectsWithTag("selectedC");
		// Each selected action is both added to the member and posted separately, so n selections
		// lead to n posts.
		for(int i = 0; i < actionsCorr.Length; i++){
			Action action = new Action(actionsCorr[i].GetComponent<Text>().text, true);
			game.getFamilyMember(game.getMission(2).getCurrentSelection()).addAction(action);

			//Save on BD
			BDControl.Instance.startPostAction(actionsCorr[i].GetComponent<Text>().text, true, game.getMission(2).getCurrentSelection());
		}

		//Actions incorrect
		actionsInc = GameObject.FindGameObjectsWithTag("selectedI");
		for(int i = 0; i < actionsInc.Length; i++){
			Action action = new Action(actionsInc[i].GetComponent<Text>().text, false);
			game.getFamilyMember(game.getMission(2).getCurrentSelection()).addAction(action);

			//Save on BD
			BDControl.Instance.startPostAction(actionsInc[i].GetComponent<Text>().text, false, game.getMission(2).getCurrentSelection());
		}

		//End of second part
		greenP.SetActive(true);
		panel.SetActive(false);
		// State 5 enables the End button's first step. Before ok runs, finished ignores presses,
		// which also ensures actionsCorr and actionsInc are set before they are compared.
		currentPanel = 5;
	}

	public void finished(){
		switch(currentPanel){
		case 5:
			currentPanel = 6;

			//Save results
			if(answer.text == ""){
				// An empty answer is stored as the fixed text "Sense resposta" instead of an empty
				// string.
				game.getFamilyMember(game.getMission(2).getCurrentSelection()).setWhyGreen("Sense resposta");
			}else{
				game.getFamilyMember(game.getMission(2).getCurrentSelection()).setWhyGreen(answer.text);
			}

			answer.gameObject.SetActive(false);
			// Hides the question text along with the input, leaving room for the feedback text
			// below.
			GameObject.Find("Question").SetActive(false);


			// The counts of correct and incorrect selections set the verdict. For example, 3
			// correct and 1 incorrect gives "Sí", 1 and 3 gives "No", and 2 and 2 gives "Mig".
			if(actionsCorr.Length > actionsInc.Length){
				game.getFamilyMember(game.getMission(2).getCurrentSelection()).setRealGreen("Sí");
				GameObject.Find("Feedback").GetComponent<Text>().text = "El comportament de\n" + game.getFamilyMember(game.getMission(2).getCurrentSelection()).getName() + "\nés força responsable.\n Enhorabona! Que segueixi així!";

			}else if(actionsCorr.Length < actionsInc.Length){
				game.getFamilyMember(game.getMission(2).getCurrentSelection()).setRealGreen("No");
				GameObject.Find("Feedback").GetComponent<Text>().text = "El comportament de\n" + game.getFamilyMember(game.getMission(2).getCurrentSelection()).getName() + "\nno és gaire responsable.\n Compte! S'hauria de millorar!";

			}else{
				game.getFamilyMember(game.getMission(2).getCurrentSelection()).setRealGreen("Mig");
				GameObject.Find("Feedback").GetComponent<Text>().text = "El comportament de\n" + game.getFamilyMember(game.getMission(2).getCurrentSelection()).getName() + "\nés bastant equilibrat.\n Pot millorar, però no està malament! ";
			}

			Toggle yes = GameObject.Find("Yes").GetComponent<Toggle>();
			Toggle no = GameObject.Find("No").GetComponent<Toggle>();
			// If neither toggle is on, setGreen is not called and the member keeps its previous
			// value.
			if(yes.isOn){
				game.getFamilyMember(game.getMission(2).getCurrentSelection()).setGreen("Sí");
			}else if(no.isOn){
				game.getFamilyMember(game.getMission(2).getCurrentSelection()).setGreen("No");
			}

			//Save on BD
			BDControl.Instance.startPostBehavior(game.getMission(2).getCurrentSelection());

			break;
		case 6:
			//When finished this mission compute the points
			if(game.getMission(2).isOnTime()){
				// On time the player gets the full 6 points; otherwise 6 × 0.6 = 3.6.
				game.getPlayer().addPoints(6);
			}else{
				game.getPlayer().addPoints(6*0.6f);
			}
			

			SceneManager.LoadScene("Score");
			break;
		}
	}

}
