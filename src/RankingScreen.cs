using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The only behaviour is the Previous button returning to Dashboard.
/// </summary>
public class RankingScreen : MonoBehaviour {
	// Use this for initialization
	void Awake() {
		GameObject.Find("Previous").GetComponent<Button>().onClick.AddListener(() => {back();});
	}

	// Update is called once per frame
	void Update () {
		
	}

	private void back() {
		SceneManager.LoadScene("Dashboard");
	}
}
