using UnityEngine;
using UnityEngine.UI;

/* Botón de un aparato en la pantalla de frecuencias de uso (misión 3, parte 2).
Cada botón corresponde a una habitación y a un aparato de esa habitación (se asignan en la escena).
Si la habitación no tiene ese aparato, el botón se esconde.
*/

public class UsagePanel : MonoBehaviour {
	public int room;
	public int appliance;
	// Panel de uso de la escena: una vez escondido, Find ya no lo encuentra.
	public GameObject usage;

	private Game game;

	void Awake () {
		game = GameObject.FindGameObjectWithTag ("game").GetComponent<GameControl> ().getGame ();
		if (room >= game.getRooms ().Count || appliance >= game.getRoomAt (room).getAppliances ().Count) {
			gameObject.SetActive (false);
			return;
		}
		gameObject.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Images/Appliances/" + getApp ().getImage ());
		gameObject.GetComponentInChildren<Text> ().text = getApp ().getName ();
		gameObject.GetComponent<Button> ().onClick.AddListener (() => {
			open ();
		});
	}

	/* Marca el aparato como el que se está editando y abre el panel de uso. */
	private void open() {
		gameObject.tag = "appliance";
		usage.SetActive (true);
	}

	public Appliance getApp() {
		return game.getRoomAt (room).getAppliance (appliance);
	}
}
