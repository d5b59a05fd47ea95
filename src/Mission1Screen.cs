/*
 * Lets the player pair an emotion with an appliance for the family member selected in mission 1.
 * Awake shows that member's picture and name, then finds the two slots and their labels. Next
 * shows an error when either label is empty, and otherwise opens the confirmation panel. Ok builds
 * a Combination from the label texts and the slot sprite names. A duplicate gets an error message;
 * otherwise the combination is added to the member, posted through BDControl, and the scene
 * returns to CombinationList.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mission1Screen : MonoBehaviour {
	private Game game;
	private GameControl control;

	private GameObject panel;
	private GameObject error;
	private Image slotEmotion;
	private Image slotAppliance;
	private Text labelEmotion;
	private Text labelAppliance;

	void Start () {

	}
	
	void Awake () {
		control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
		game = control.getGame();

		GameObject.Find("Next").GetComponent<Button>().onClick.AddListener(delegate(){ next();});
		GameObject.Find("Previous").GetComponent<Button>().onClick.AddListener(delegate(){ back();});
		GameObject.Find("Ok").GetComponent<Button>().onClick.AddListener(delegate(){ ok();});
		GameObject.Find("Cancel").GetComponent<Button>().onClick.AddListener(delegate(){ cancel();});

		error = GameObject.Find("Error");
		panel = GameObject.Find("Message");
		error.SetActive(false);
		panel.SetActive(false);


		//Member Info
		Image member = GameObject.Find("Member image").GetComponent<Image>();
		member.sprite = Resources.Load<Sprite>("Images/Avatar/" + game.getFamilyMember(game.getMission(1).getCurrentSelection()).getImage());

		Text memberName = GameObject.Find("Label member").GetComponent<Text>();
		memberName.text = game.getFamilyMember(game.getMission(1).getCurrentSelection()).getName();

		slotEmotion = GameObject.Find("Slot1").GetComponent<Image>();
		slotAppliance = GameObject.Find("Slot2").GetComponent<Image>();

		labelEmotion = GameObject.Find("Label emotion").GetComponent<Text>();
		labelAppliance = GameObject.Find("Label appliance").GetComponent<Text>();

	}

	// Update is called once per frame
	void Update () {

	}

	public void back() {
		SceneManager.LoadScene ("CombinationList");
	}

	public void next() {
		// Both null and empty text count as missing, but a label holding only spaces passes.
		if(labelAppliance.text == null || labelAppliance.text == "" || labelEmotion.text == null || labelEmotion.text == ""){
			error.SetActive(true);
			// Invoke calls hidePanel by name after 3 seconds, so renaming that method stops the
			// error from hiding.
			Invoke("hidePanel", 3f);
		}else{
			panel.SetActive(true);
		}
	}

	public void cancel() {
		panel.SetActive(false);
	}

	public void hidePanel() {
		error.SetActive(false);
	}

	public void ok() {

		// Both slots need a sprite at this point, since their sprite names go into the
		// combination.
		Combination c = new Combination(labelEmotion.text, slotEmotion.sprite.name, labelAppliance.text, slotAppliance.sprite.name);
		// combinationExists decides what counts as a duplicate for this member, and a duplicate is
		// neither stored nor posted.
		if(game.getFamilyMember(game.getMission(1).getCurrentSelection()).combinationExists(c)){
			panel.SetActive(false);
			error.SetActive(true);
			error.GetComponentInChildren<Text>().text = "Ja has relacionat aquest membre amb aquest aparell anteriorment!";
			Invoke("hidePanel", 3f);
		}else{
			//Save on familyMember
			game.getFamilyMember(game.getMission(1).getCurrentSelection()).addCombination(c);

			//Save on BD
			BDControl.Instance.startPostCombination(labelAppliance.text, labelEmotion.text, game.getMission(1).getCurrentSelection());

			SceneManager.LoadScene("CombinationList");
		}

	}
}
