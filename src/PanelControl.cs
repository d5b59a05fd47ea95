using UnityEngine;
using UnityEngine.UI;

/* Panel con los botones de los avatares que se pueden elegir.
Al seleccionar un botón, se marca como elegido y se pasa su imagen y el nombre de su objeto a la pantalla del avatar.
*/

public class PanelControl : MonoBehaviour {
	private Button selected;

	void Awake () {
		foreach (Button b in gameObject.GetComponentsInChildren<Button> ()) {
			b.onClick.AddListener (() => {
				setSelected (b);
			});
		}
	}

	/* La pantalla lo llama desde su Awake, así que no depende de nada preparado en el Awake de este panel. */
	public void setSelected(Button b) {
		if (selected != null) {
			selected.GetComponent<Image> ().color = Color.white;
		}
		selected = b;
		b.GetComponent<Image> ().color = Color.yellow;
		FindObjectOfType<AvatarScreen> ().setImage (b.GetComponent<Image> (), b.gameObject.name);
	}
}
