using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Allows the player to specify his avatar, both appearance and name.
/// </summary>
public class AvatarCreation : MonoBehaviour {

	/// <summary>
	/// The image of the selected avatar.
	/// </summary>
	private Image image;

	/// <summary>
	/// The name of the selected avatar.
	/// </summary>
	private string avatarName;

	/// <summary>
	/// The boy/girl name.
	/// </summary>
	private string username;
	
	/// <summary>
	/// The input to set the name of the avatar.
	/// </summary>
	private InputField input;
	/// <summary>
	/// The player controller
	/// </summary>
	private Player player;
	private Game game;

	/// <summary>
	/// Error panel.
	/// </summary>
	private Image error;

	/// <summary>
	/// Next panel button.
	/// </summary>
	private Button nextB;
	/// <summary>
	/// Back panel button.
	/// </summary>
	private Button backB;

	/// <summary>
	/// The panel.
	/// </summary>
	private PanelControl panel;

	void Start () {
		
	}
	
	
	void Update () {
	}

	/// This script is executed when the user select StartGame and 
	/// transit to the AvatarCreation scene
	void Awake() {

		//Acquiring the information we need through the GameObject and Components
		image = GameObject.FindGameObjectWithTag("image").GetComponent<Image>();
		input = GameObject.FindGameObjectWithTag("name").GetComponent<InputField>();
		// onEndEdit fires only when editing finishes, so username holds the last submitted text,
		// not what is being typed.
		input.onEndEdit.AddListener(delegate {setName();});
		game = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>().getGame();
		player = game.getPlayer();

		//Buttons
		error = GameObject.Find("Error").GetComponent<Image>();
		// Hidden at load so the error panel and its text appear only after next() rejects an empty
		// name.
		hideError();
		nextB = GameObject.Find("Next").GetComponent<Button>();
		nextB.onClick.AddListener(() => next());
		backB = GameObject.Find("Previous").GetComponent<Button>();
		backB.onClick.AddListener(() => back());

		panel = GameObject.FindGameObjectWithTag("panel").GetComponent<PanelControl>();
		if (game.getPlaying()){ 
			//The player is playing and is willing to change some things.
			//So we set all off the information to get hold of the current one.
			input.text = player.getUsername();
			// Assigning input.text from code does not raise onEndEdit, so username is copied by
			// hand here.
			setName();
			image.sprite = Resources.Load<Sprite>("Images/Avatar/" + player.getAvatar());
			// The stored avatar name must match a scene object's name exactly, otherwise Find
			// returns null and GetComponent throws.
			panel.setSelected(GameObject.Find(player.getImageName()).GetComponent<Button>());
		}
		else{
			//Default case, the first avatar is selected as he/she will play in a while.
			panel.setSelected(GameObject.Find("Avatar1").GetComponent<Button>());
		}
	}

	/// <summary>
	/// Sets the image of the selected avatar
	/// </summary>
	/// <param name="im">Im.</param>
	/// <param name="imName">Im name.</param>
	public void setImage(Image im, string imName){
		// Only the sprite is copied; the source Image keeps its own sprite.
		image.sprite = im.sprite;
		avatarName = imName;
	}
	/// <summary>
	/// Sets the name of the avatar.
	/// </summary>
	public void setName(){
		username = input.text;
	}

	/// <summary>
	/// Hides the error.
	/// </summary>
	private void hideError(){
		error.enabled = false;
		error.GetComponentInChildren<Text>().enabled = false;
	}

	/// <summary>
	/// Method executed when the next buttons get pressed.
	/// </summary>
	public void next(){
		//There is nothing written in the input and it's edited is disables
		//when the user presses next, we set an error.
		if ((username == null)||(username == "")){
			// A name of only spaces is not empty and passes this check.
			error.enabled = true;
			error.GetComponentInChildren<Text>().enabled = true;
			// Invoke looks the method up by its string name, so renaming hideError stops the error
			// from hiding after 3 seconds.
			Invoke("hideError", 3);
		}
		else{
			//We save all the information given
			player.setAvatarConf(username, image.sprite.name, avatarName);
			//The player is now playing, everything is correct
			game.setPlaying(true);

			//Next scene
			SceneManager.LoadScene("Dashboard");
		}
	}

	/// <summary>
	/// Method to handle the back button. It returns to the registration scene.
	/// </summary>
	public void back(){
		// Leaves without saving anything typed on this screen.
		SceneManager.LoadScene("Registration");
	}
}
