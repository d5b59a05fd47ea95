using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each <c>Slot</c> controls the avatar selection, they are the little
/// grey boxes to drop or select the avatar.
/// </summary>
public class Slot : MonoBehaviour {
	/// <summary>
	/// The collider surrounding the slot.
	/// </summary>
	private Collider2D collider;
	/// <summary>
	/// <c>true</c> if an item is inside the slot.
	/// </summary>
	private bool inSlot;
	
	/// <summary>
	/// The rect transform.
	/// </summary>
	private RectTransform rect;
	/// <summary>
	/// The transform.
	/// </summary>
	private Transform trans;

	/// <summary>
	/// Initializes the slot variables.
	/// </summary>
	void Start() {
		trans = this.gameObject.transform;
		// rect is the masked area of the object tagged panel.
		rect = GameObject.FindGameObjectWithTag("panel").GetComponent<Mask>().rectTransform;
	}

	/// <summary>
	/// Tracks while the player selects the avatar.
	/// </summary>
	void Update () {
		if (collider != null){
			// The sprite is taken only once the drag is released while the item is still inside.
			// It is reapplied every frame while that holds.
			if ((!collider.gameObject.GetComponent<DragTransform>().getDragging()) && (inSlot)){
				changeImage();
			}
		}
	}
	
	/// <summary>
	/// Executes when an item collision is detected.
	/// </summary>
	/// <param name="coll">The collider component.</param>
	void OnTriggerEnter2D(Collider2D coll){
		// Tests this slot's position, not the item's, so a slot outside the masked area accepts
		// nothing.
		if (RectTransformUtility.RectangleContainsScreenPoint(rect, trans.position)){
			collider = coll;
			inSlot = true;
		}
	}

	/// <summary>
	/// Executes when an item exits the collider.
	/// </summary>
	/// <param name="coll">Coll.</param>
	void OnTriggerExit2D(Collider2D coll){
		// Only the flag is cleared. The last collider stays stored, and a later entry replaces it.
		inSlot = false;
	}

	/// <summary>
	/// Changes the image on the avatar when the player is setting the avatar.
	/// </summary>
	void changeImage(){
		this.gameObject.GetComponent<Image>().sprite = collider.gameObject.GetComponent<Image>().sprite;
	}
}
