/*
 * Steps through a three-panel introduction in which panels 2 and 3 are shown on top of the first.
 * Next reveals the following panel, and after the third it loads Registration. Previous hides the
 * top panel, or from the first panel returns to MainScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroductionScreen : MonoBehaviour {
	private int currentPanel;
	private GameObject panel2;
	private GameObject panel3;

	// Use this for initialization

	void Awake(){
		GameObject.Find("Next").GetComponent<Button>().onClick.AddListener(delegate(){ next();});
		GameObject.Find("Previous").GetComponent<Button>().onClick.AddListener(delegate(){ back();});

		// currentPanel holds the topmost visible panel, from 1 to 3, and both handlers switch on
		// it.
		currentPanel = 1;

		panel2 = GameObject.Find("Info panel2");
		panel3 = GameObject.Find("Info panel3");

		// Both panels are found before being hidden, since GameObject.Find only locates active
		// objects.
		panel2.SetActive(false);
		panel3.SetActive(false);
	}

	
	// Update is called once per frame
	void Update () {
		
	}

	private void next(){
		switch (currentPanel) {

		case 1:
			//next
			panel2.SetActive(true);
			currentPanel = 2;

			break;

		case 2:
			//next
			panel3.SetActive(true);
			currentPanel = 3;
			break;

		case 3:
			//next
			SceneManager.LoadScene ("Registration");
			break;
		}

	}

	private void back(){
		switch (currentPanel) {

		case 1:
			//First panel!
			SceneManager.LoadScene ("MainScene");
			break;

		case 2:
			panel2.SetActive(false);
			currentPanel = 1;
			break;

		case 3:
			panel3.SetActive(false);
			currentPanel = 2;
			break;
		}
	}
}
