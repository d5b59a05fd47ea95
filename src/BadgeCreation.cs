/*
 * Builds four Badge objects in Awake from the first four child Images, each taking its child Text
 * and sprite name; getBadges returns them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BadgeCreation : MonoBehaviour {

	private List<Badge> badges;

	void Awake() {
		badges = new List<Badge> ();
		Image []images = gameObject.GetComponentsInChildren<Image> ();

		for (int i = 0; i < 4; i++) {
			Badge b = new Badge (images [i].GetComponentInChildren<Text> ().text, images [i].sprite.name);
			badges.Add (b);
		}
	}

	public List<Badge> getBadges() {
		return badges;
	}
}
