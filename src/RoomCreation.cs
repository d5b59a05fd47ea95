/*
 * Awake reads the first ten child Images as five consecutive pairs, making one Room per pair;
 * getRooms returns the resulting list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoomCreation : MonoBehaviour {

	private List<Room> rooms;

	void Awake() {
		rooms = new List<Room> ();
		Image []images = gameObject.GetComponentsInChildren<Image> ();

		for (int i = 0; i < 10; i += 2) {
			Room r = new Room (images [i].GetComponentInChildren<Text> ().text, images [i + 1].sprite.name, images[i].sprite.name);
			rooms.Add (r);
		}
	}

	public List<Room> getRooms() {
		return rooms;
	}
}
