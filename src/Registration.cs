using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Controller for the first registration page.
/// Handles all the scripts related to the registration.
/// </summary>
public class Registration : MonoBehaviour {
	/// <summary>
	/// The gender selector.
	/// </summary>
	private Dropdown gender;
	/// <summary>
	/// The player controller.
	/// </summary>
	private Player player;
	private Game game;
	
	/// <summary>
	/// Dropdown that selects the first relative.
	/// </summary>
	private Dropdown family1;
	/// <summary>
	/// Second family member dropdown.
	/// </summary>
	private Dropdown family2;
	/// <summary>
	/// Third family member dropdown.
	/// </summary>
	private Dropdown family3;
	/// <summary>
	/// Image related with the first family member.
	/// </summary>
	private Image famim1;
	/// <summary>
	/// Image related with the second family member.
	/// </summary>
	private Image famim2;
	/// <summary>
	/// Image related with the third family member.
	/// </summary>
	private Image famim3;

	/// <summary>
	/// The elemal mail.
	/// </summary>
	private String email;

	/// <summary>
	///  The input to set the email.
	/// </summary>
	private InputField emailInput;
	/// <summary>
	/// The panel to set errors.
	/// </summary>
	private Image panel;
	/// <summary>
	/// The next panel button.
	/// </summary>
	private Button nextB;
	/// <summary>
	/// The back panel button.
	/// </summary>
	private Button backB;

	void Start () {
		
	}
	
	
	void Update () {
	}

	/// This script is executed when the user select StartGame and 
	/// transit to the registration seed
	void Awake() {

		//Gender, family member information is acquired through use of the receptive 
		//components.
		gender = GameObject.FindGameObjectWithTag("gender").GetComponent<Dropdown>();
		game = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();
		player = game.getPlayer();
	
		family1 = GameObject.Find("Member1 drop").GetComponent<Dropdown> ();
		family2 = GameObject.Find("Member2 drop").GetComponent<Dropdown> ();
		family3 = GameObject.Find("Member3 drop").GetComponent<Dropdown> ();

		famim1 = GameObject.Find("Member1 image").GetComponent<Image>();
		famim2 = GameObject.Find("Member2 image").GetComponent<Image>();
		famim3 = GameObject.Find("Member3 image").GetComponent<Image>();

		//Each dropdown has a listener, when the player selects a new option then the associated
		//function is performed, it changes the image to the selected option.
		family1.onValueChanged.AddListener(delegate { ChangeImage(family1,famim1);});
		// Each delegate uses its own dropdown and image pair, so a change to one member updates
		// only that picture.
		family2.onValueChanged.AddListener(delegate { ChangeImage(family2,famim2);});
		family3.onValueChanged.AddListener(delegate { ChangeImage(family3,famim3);});

		//An error panel is set for misplaced dates.
		emailInput = GameObject.FindGameObjectWithTag("email").GetComponent<InputField>();
		// Like the avatar name, the mail is stored only when editing ends.
		emailInput.onEndEdit.AddListener(delegate {setMail(emailInput);});
		panel = GameObject.Find("Error").GetComponent<Image>();
		// Hidden at load so the error shows only after a failed next().
		hidePanel();
		
		//Sees how the program goes to the buttons next and previous, here it only transits
		//while all is okay.
		nextB = GameObject.Find("Next").GetComponent<Button>();
		nextB.onClick.AddListener(() => next());
		backB = GameObject.Find("Previous").GetComponent<Button>();

		//If the user is trying to change changing the credentials, then they are put
		//when he enters the settings.
		if (game.getRegistering()){ 
			emailInput.text = player.getMail();
			// Assigning text from code does not raise onEndEdit, so the mail is copied by hand.
			setMail(emailInput);
			gender.value = player.getGender();
			// Setting a dropdown value raises onValueChanged only if the value changes, so a
			// stored index equal to the current one leaves the scene's default picture.
			family1.value = game.getFamilyMember(0).getValue();
			family2.value = game.getFamilyMember(1).getValue();
			// Needs the three members stored by a previous next(), since getFamilyMember is read for
			// indexes 0 to 2.
			family3.value = game.getFamilyMember(2).getValue();
		}

	}

	/// <summary>
	/// Sets the mail previously written by the user.
	/// </summary>
	/// <param name="mail">Mail.</param>
	private void setMail(InputField mail){
		email = mail.text;
	}

	/// <summary>
	/// Checks the dates that the user gave to us.
	/// </summary>
	/// <returns><c>true</c> if correct, <c>false</c> otherwise.</returns>
	private bool Check(){
		// Only checks that an address was entered, not its format.
		if ((email != null)&&(email != "")){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hides the panel.
	/// </summary>
	private void hidePanel(){
		panel.enabled = false;
		panel.GetComponentInChildren<Text>().enabled = false;
	}

	/// <summary>
	/// Changes the image of a given dropdown and image given.
	/// </summary>
	/// <param name="dr">Dropdown.</param>
	/// <param name="im">Image.</param>
	public void ChangeImage(Dropdown dr, Image im){
		int i = dr.value;
		// The selected index reads options directly. An option without an image leaves the Image
		// with no sprite.
		im.sprite = dr.options[i].image;
	}
	
	/// <summary>
	/// Performs when pressing the next panel button, while all is correct
	/// then it transits to the next registration scene, otherwise calls
	/// an error.
	/// </summary>
	public void next() {
		if (Check()){
			player.setUserConf(email, gender.value);
			// Set before leaving so that coming back to this scene fills the fields in again.
			game.setRegistering(true);

			int val0 = family1.value;
			int val1 = family2.value;
			int val2 = family3.value;

			// Each successful press adds three more members to the family.
			Member fam0 = new Member(null, null, 0, family1.options[val0].text);
			fam0.setName(family1.options[val0].text);
			fam0.setImage(family1.options[val0].image.name);
			// The index is kept so Awake can reselect the same option later.
			fam0.setValue(val0);

			Member fam1 = new Member(null, null, 0, family2.options[val1].text);
			fam1.setName(family2.options[val1].text);
			fam1.setImage(family2.options[val1].image.name);
			fam1.setValue(val1);

			Member fam2 = new Member(null, null, 0, family3.options[val2].text);
			fam2.setName(family3.options[val2].text);
			fam2.setImage(family3.options[val2].image.name);
			fam2.setValue(val2);

			// Order matters: getFamilyMember(0), (1) and (2) map back to family1, family2 and family3.
			game.setFamily(fam0, fam1, fam2);	

			//enviar dades al player
			if (gender.value == 0){
				// Same gender mapping as the dashboard: 0 picks the girl scene.
				SceneManager.LoadScene("Avatar_girl");
			}
			else{
				SceneManager.LoadScene("Avatar_boy");
			}
		}
		else{
			panel.enabled = true;
			panel.GetComponentInChildren<Text>().enabled = true;
			// Invoke finds hidePanel by name; renaming it leaves the error on screen.
			Invoke("hidePanel", 3);
		}
	}
}
