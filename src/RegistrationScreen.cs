/*
 * Collects the player's email, gender and three family members, then moves on to the avatar scene
 * that matches the gender. Next does not validate; it starts BDControl's mail check. Ok compares
 * the typed email against BDControl.Instance.onlineMail, and the static Instance exposes the live
 * screen so Ok can be reached from outside. When the game is already registering, Awake refills
 * every field from the stored player and family.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RegistrationScreen : MonoBehaviour {

	private Player player;
	private Game game;
	private GameControl control;
	private Dropdown gender;
	private Dropdown family1;
	private Dropdown family2;
	private Dropdown family3;
	private Image famim1;
	private Image famim2;
	private Image famim3;
	private InputField faname1;
	private InputField faname2;
	private InputField faname3;
	private InputField emailInput;
	private GameObject panel;

	/// <summary>
	/// The live screen: each Awake replaces the instance.
	/// </summary>
	private static RegistrationScreen instance;
	/// <summary>
	/// Returns whichever screen ran Awake last.
	/// </summary>
	public static RegistrationScreen Instance {
		get {return instance;}
	}

	// Use this for initialization
	void Awake () {
		instance = this;
		control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();
		game = control.getGame();
		player = game.getPlayer();
		gender = GameObject.FindGameObjectWithTag("gender").GetComponent<Dropdown>();
		family1 = GameObject.Find("Member1 drop").GetComponent<Dropdown>();
		family2 = GameObject.Find("Member2 drop").GetComponent<Dropdown>();
		family3 = GameObject.Find("Member3 drop").GetComponent<Dropdown>();
		famim1 = GameObject.Find("Member1 image").GetComponent<Image>();
		famim2 = GameObject.Find("Member2 image").GetComponent<Image>();
		famim3 = GameObject.Find("Member3 image").GetComponent<Image>();
		faname1 = GameObject.Find("Name1").GetComponent<InputField>();
		faname2 = GameObject.Find("Name2").GetComponent<InputField>();
		faname3 = GameObject.Find("Name3").GetComponent<InputField>();
		// Each dropdown change copies the chosen option's sprite into the matching preview image.
		family1.onValueChanged.AddListener((int b) => {ChangeImage(family1, famim1);});
		family2.onValueChanged.AddListener((int b) => {ChangeImage(family2, famim2);});
		family3.onValueChanged.AddListener((int b) => {ChangeImage(family3, famim3);});
		emailInput = GameObject.FindGameObjectWithTag("email").GetComponent<InputField>();
		panel = GameObject.Find("Error");
		hidePanel();
		GameObject.Find("Next").GetComponent<Button>().onClick.AddListener(() => {next();});
		GameObject.Find("Previous").GetComponent<Button>().onClick.AddListener(() => {back();});

		// Setting a dropdown's value fires onValueChanged when the value differs, so the preview
		// images update as the fields are refilled.
		if(game.getRegistering()) {
			emailInput.text = player.getMail();
			gender.value = player.getGender();
			family1.value = game.getFamilyMember(0).getValue();
			family2.value = game.getFamilyMember(1).getValue();
			family3.value = game.getFamilyMember(2).getValue();
			faname1.text = game.getFamilyMember(0).getName();
			faname2.text = game.getFamilyMember(1).getName();
			faname3.text = game.getFamilyMember(2).getName();
		}
	}

	public void Ok() {
		bool c = false;
		// The loop stops at Length-1, so the final element of onlineMail is never compared.
		for(int i = 0; i < BDControl.Instance.onlineMail.Length-1; i++) {
			string m = BDControl.Instance.onlineMail[i];
			if(emailInput.text == m)
				c = true;
		}
		// An email that matches but is empty is still rejected; the message stays for 3 seconds.
		if(!c || emailInput.text == null || emailInput.text == "") {
			panel.GetComponentInChildren<Text>(true).text = "El correu electrònic introduït no existeix. Prova de nou!";
			panel.SetActive(true);
			Invoke("hidePanel", 3f);
		} else if(faname1.text == null || faname1.text == "" || faname2.text == null || faname2.text == "" || faname3.text == null || faname3.text == "") {
			panel.GetComponentInChildren<Text>(true).text = "Has d'introduïr el nom de tots els familiars per continuar!";
			panel.SetActive(true);
			Invoke("hidePanel", 3f);
		} else {
			player.setUserConf(emailInput.text, gender.value);
			int val1 = family1.value;
			int val2 = family2.value;
			int val3 = family3.value;
			// Each Member takes the typed name, the option's sprite name, the dropdown index and
			// the option label.
			Member m1 = new Member(faname1.text, family1.options[val1].image.name, val1, family1.options[val1].text);
			Member m2 = new Member(faname2.text, family2.options[val2].image.name, val2, family2.options[val2].text);
			Member m3 = new Member(faname3.text, family3.options[val3].image.name, val3, family3.options[val3].text);
			// On a repeat visit the old family is cleared before the new one is set.
			// setRegistering(true) makes later visits prefill the form, and Save runs before
			// leaving the scene.
			if(game.getRegistering())
				game.clearFamily();
			game.setFamily(m1, m2, m3);
			game.setRegistering(true);
			control.Save();
			// Gender index 0 leads to the girl avatar scene and any other index to the boy scene.
			if(gender.value == 0) {
				SceneManager.LoadScene("Avatar_girl");
			} else {
				SceneManager.LoadScene("Avatar_boy");
			}
 		}
	}

	public void ChangeImage(Dropdown dr, Image im) {
		int i = dr.value;
		im.sprite = dr.options[i].image;
	}

	private void hidePanel() {
		panel.SetActive(false);
	}

	public void next() {
		BDControl.Instance.startCheckMail();
	}

	public void back() {
		SceneManager.LoadScene("Introduction");
	}
}
