using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoomCreation : MonoBehaviour {

	private List<Room> rooms;

	void Awake() {
		rooms = new List<Room> ();
		Image []dats = gameObject.GetComponentsInChildren<Image> ();

		// Images come in pairs: the even one gives the name and dark image, the next gives the
		// image.
		for (int i = 0; i < 10; i += 2) {
			Room r = new Room (dats [i].GetComponentInChildren<Text> ().text, dats [i + 1].sprite.name, dats[i].sprite.name);
			rooms.Add (r);
		}
	}

	public List<Room> getRooms() {
		return rooms;
	}
}
