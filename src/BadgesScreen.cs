using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/* Controlador de la pantalla de medallas.
*/

public class BadgesScreen : MonoBehaviour {
	private Game game;

	// Use this for initialization
	void Start () {
		game = GameObject.FindGameObjectWithTag ("game").GetComponent<GameControl>().getGame();
		//Añadir badges donde proceda
		GameObject b1 = GameObject.Find ("Badge1");
		GameObject b2 = GameObject.Find ("Badge2");
		GameObject b3 = GameObject.Find ("Badge3");
		GameObject b4 = GameObject.Find ("Badge4");
		GameObject b5 = GameObject.Find ("Badge5");

		//Esconder todos y mostrar solo los que hay
		b1.SetActive (false);
		b2.SetActive (false);
		b3.SetActive (false);
		b4.SetActive (false);
		b5.SetActive (false);

		int count = 0;
		if (game.getMission (1).hasBadge()) {
			b1.SetActive (true);
			count++;
		}
		if (game.getMission (2).hasBadge()) {
			b2.SetActive (true);
			count++;
		}
		if (game.getMission (3).hasBadge()) {
			b3.SetActive (true);
			count++;
		}
		if (game.getMission (4).hasBadge()) {
			b4.SetActive (true);
			count++;
		}
		// count reaches 4 only when missions 1 to 4 all have their badge, which shows the fifth
		// badge.
		if (count == 4) {
			b5.SetActive (true);
		}
		//Listener para el previous (back)
		GameObject previous = GameObject.Find ("Previous");
		Button previousBut = previous.GetComponent<Button> ();
		previousBut.onClick.AddListener (() => {
			this.back();
		});
	}

	//Al pulsar el previous retorna al dashboardd
	private void back() {
		SceneManager.LoadScene ("Dashboard");
	}
}
