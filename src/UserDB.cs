using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no state, and Start and Update do nothing.
/// </summary>
public class UserDB : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
