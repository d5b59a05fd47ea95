using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;

public class MainScreen : MonoBehaviour {
	private static MainScreen instance;
	private GameControl control;

	private GameObject errorP;

	// Singleton instance
	public static MainScreen Instance { get { return instance; } }

	// Use this for initialization
	void Awake () {
		// The live screen: a later Awake (the scene loaded again) replaces it.
		instance = this;
		control = GameObject.FindGameObjectWithTag("game").GetComponent<GameControl>();

		GameObject.Find("Login button").GetComponent<Button>().onClick.AddListener(delegate(){ next();});
		GameObject.Find("Logout button").GetComponent<Button>().onClick.AddListener(delegate(){ logout();});

		errorP = GameObject.Find("Error");
		errorP.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void next (){
		// Login goes through BDControl's connection check. This screen never calls login() or
		// showError() itself.
		BDControl.Instance.startCheckConnection();
	}

	void logout(){
		Application.Quit ();
	}

	public void hidePanel(){
		errorP.SetActive(false);
	}
	public void showError(){
		errorP.SetActive(true);
		Invoke("hidePanel", 3f);
	}

	public void login(){
		control.Load ();
		// A game already being played goes straight to the dashboard. Otherwise the introduction
		// is shown.
		if(control.getGame().getPlaying()){
			SceneManager.LoadScene("Dashboard");
		}else{
			SceneManager.LoadScene ("Introduction");
		}
	}
}
