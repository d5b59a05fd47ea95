using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/* Controlador de la pantalla de elección de avatar y nombre. */

public class AvatarScreen : MonoBehaviour {
	private Image image;
	private string avatarName;
	private InputField input;
	private Game game;
	private GameControl control;
	private Player player;
	private GameObject error;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs in Awake so the fields are ready before any click. The object tagged "game" must
	/// already exist.
	/// </summary>
	void Awake() {
		image = GameObject.FindGameObjectWithTag ("image").GetComponent<Image>();
		input = GameObject.FindGameObjectWithTag ("name").GetComponent<InputField>();

		control = GameObject.FindGameObjectWithTag ("game").GetComponent<GameControl>();
		game = control.getGame();
		player = game.getPlayer ();
		error = GameObject.Find("Error");

		hideError ();

		//Listeners para los botones next/previous
		GameObject next = GameObject.Find ("Next");
		Button nextBut = next.GetComponent<Button> ();
		nextBut.onClick.AddListener (() => {
			this.next();
		});

		GameObject previous = GameObject.Find ("Previous");
		Button previousBut = previous.GetComponent<Button> ();
		previousBut.onClick.AddListener (() => {
			this.back();
		});

		PanelControl p = GameObject.Find("Choose avatar").GetComponent<PanelControl>();
		// When already playing, the saved name and avatar are shown and the back button is hidden,
		// since registration is done.
		if (game.getPlaying ()) {
			input.text = player.getUsername();
			//Si estamos cambiando de user, mirar si ya se ha añadido un valor previo y añadirlo
			image.sprite = Resources.Load <Sprite> ("Images/Avatar/" + player.getAvatar());
			previous.SetActive (false);
			// The button is found by the stored image name, so avatar buttons must carry exactly
			// that name.
			p.setSelected (GameObject.Find (player.getImageName ()).GetComponent<Button> ());
		} else {
			p.setSelected (GameObject.Find ("Avatar1").GetComponent<Button> ());
		}
	}

	//Para cambiar la imagen
	public void setImage(Image im, String imName) {
		image.sprite = im.sprite;
		avatarName = imName;
	}

	private void hideError() {
		error.SetActive (false);
	}

	//Comprueba que no se haya puesto nombre y proceede a guardar los datos en el game.
	public void next() {
		// An empty name shows the error for 3 seconds. Invoke calls hideError by name, so renaming
		// it breaks this.
		if (input.text == null || input.text == "") {
			//Mostrar error
			error.SetActive (true);
			Invoke ("hideError", 3f);
		} else {
			// avatarName is set only by setImage, so it stays null if no avatar was clicked.
			player.setAvatarConf (input.text, image.sprite.name, avatarName);
			if (game.getPlaying ()) {
				//Estamos cambiando de user
				game.editUser (input.text, image.sprite.name);
			} else {
				// On the first pass, the user joins the family and playing turns on. Coming back
				// later therefore edits the user instead of adding a second one.
				Member user = new Member (input.text, image.sprite.name, -1, "Usuari");
				game.addUserToFamily (user);
				game.setPlaying (true);
				BDControl.Instance.startPostInit ();
			}
			SceneManager.LoadScene ("Dashboard");
		}
	}

	//Vuelve a la pantalla de UsuarioContraseña
	public void back() {
		SceneManager.LoadScene ("Registration");
	}
}
