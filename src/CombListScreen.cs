using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

/* Controlador de la pantalla de combinaciones(de la misión 1).
*/

public class CombListScreen : MonoBehaviour {
	private Game game;
	private GameControl control;
	private Member member; //persona a la que se le ha pasado la mission 1
	private Image memberIm;

	void Awake() {
		control = GameObject.FindGameObjectWithTag ("game").GetComponent<GameControl>();
		game = control.getGame();
		GameObject comb1 = GameObject.Find ("Comb1");
		GameObject comb2 = GameObject.Find ("Comb2");
		GameObject comb3 = GameObject.Find ("Comb3");
		GameObject comb4 = GameObject.Find ("Comb4");
		GameObject comb5 = GameObject.Find ("Comb5");

		//Listener para el next/plus
		GameObject next = GameObject.Find ("Plus button");
		Button nextBut = next.GetComponent<Button> ();
		nextBut.onClick.AddListener (() => {
			this.next();
		});
		memberIm = GameObject.Find ("Member image").GetComponent<Image>();
		// The member is chosen by mission 1's currentSelection, an index into the family list from
		// 0 to 3.
		memberIm.sprite = Resources.Load<Sprite> ("Images/Avatar/" + game.getFamilyMember (game.getMission (1).getCurrentSelection ()).getImage ());
		memberIm.GetComponentInChildren<Text>().text = game.getFamilyMember(game.getMission(1).getCurrentSelection()).getName();
		member = game.getFamilyMember (game.getMission (1).getCurrentSelection ());

		//Listener al back
		GameObject previous = GameObject.Find ("Previous");
		Button previousBut = previous.GetComponent<Button> ();
		previousBut.onClick.AddListener (() => {
			this.back();
		});
			
		//Esconder los botones de las combinaciones y mostrar las que ya se han añadido
		comb1.SetActive (false);
		comb2.SetActive (false);
		comb3.SetActive (false);
		comb4.SetActive (false);
		comb5.SetActive (false);

		// Slots fill in order up to five. At five combinations the plus button is hidden, so no
		// sixth can be added.
		int counter = member.getCombinations().Count;
		if (counter > 0) {
			showCombination (comb1, 0);

			if (counter > 1) {
				showCombination (comb2, 1);

				if (counter > 2) {
					showCombination (comb3, 2);

					if (counter > 3) {
						showCombination (comb4, 3);

						if (counter > 4) {
							showCombination (comb5, 4);
							next.SetActive(false);
						}
					}
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	//Método para mostrar las combinaciones asignadas, añadiendo el texto correspondiente.
	private void showCombination(GameObject comb, int idx) {
		comb.SetActive (true);
		// Images 1 and 2 in GetComponentsInChildren order are the emotion and the appliance, so
		// the hierarchy must keep that order.
		comb.GetComponentsInChildren<Image> () [1].sprite = Resources.Load <Sprite> ("Images/Emotions/" + member.getCombinations () [idx].getEmotionIm ());
		comb.GetComponentsInChildren<Image> () [1].GetComponentInChildren<Text> ().text = member.getCombinations () [idx].getEmotionName ();
		comb.GetComponentsInChildren<Image> () [2].sprite = Resources.Load<Sprite> ("Images/Appliances/" + member.getCombinations () [idx].getApplianceIm ());
		comb.GetComponentsInChildren<Image> () [2].GetComponentInChildren<Text> ().text = member.getCombinations () [idx].getApplianceName ();
	}

	//Si se pulsa el back y no se ha llegado a completar la misión para un miembro, se vuelve a la selección de persona.
	//Si se ha completado la misión, 4 puntos de regalo si se ha completado a tiempo, 2.4 si se ha completado en horas extras.
	private void back() {
		// Exactly five combinations finish the member. That earns 4 points on time, or 2.4
		// otherwise, which is 60 percent of 4.
		if (member.getCombinations ().Count == 5) {
			if (game.getMission (1).isOnTime()) {
				game.getPlayer ().addPoints (4f);
			} else {
				game.getPlayer ().addPoints(2.4f);
			}
			SceneManager.LoadScene ("Score");
		} else {
			SceneManager.LoadScene ("SelectPerson");
		}
	}

	//Si se pulsa next se va a la pantalla de la misión 1 para añadir una combinación.
	private void next() {
		SceneManager.LoadScene("Mission1");
	}
}
