using UnityEngine;
using UnityEngine.UI;

/* Lista del ranking. Al cargar la escena pide las puntuaciones al servidor (BDControl),
y cuando llegan las muestra, una fila por jugador, en el orden del servidor (de mejor a peor).
*/

public class Scroll : MonoBehaviour {
	private static Scroll instance;

	public static Scroll Instance {
		get { return instance; }
	}

	void Awake () {
		instance = this;
	}

	void Start () {
		BDControl.Instance.startGetScores ();
	}

	/* Cada entrada es "nombre,puntos". La respuesta acaba en ';', así que la última pieza está vacía. */
	public void getScrollEntries() {
		string[] entries = BDControl.Instance.onlineHighscore;
		Text[] rows = gameObject.GetComponentsInChildren<Text> ();
		for (int i = 0; i < rows.Length; i++) {
			if (i < entries.Length - 1) {
				string[] e = entries [i].Split (',');
				rows [i].text = (i + 1) + ". " + e [0] + " - " + e [1] + " kWh";
			} else {
				rows [i].gameObject.SetActive (false);
			}
		}
	}
}
