/*
 * Declares a Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class dragDrop : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
