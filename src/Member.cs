using System;
using System.Collections.Generic;
using UnityEngine;

/* Clase para guardar el miembro de la familia.
Se almacena el nombre, imagen y un valor para saber si en el momento de la creación es usuario o no.
También se guarda la relación (pare/mare/germà/germana), la cual se consigue a partir de la imagen, que será o Father, Mother, Brother o Sister.
También se guardan las combinaciones (misión 1), las acciones (misión 2) i las respuestas (misión 4). El green y realGreen y su why (misión 3) se guardan directamente.
*/

[System.Serializable]
public class Member {
	private string image; 
	private string membName;
	private string relation;
	private int value; //0'no-user', 1'user'

	private string green;
	private string realGreen;
	private string whyGreen;

	private List<Combination> combinations;
	private List<Action> actions;
	private List<Answer> answers;

	/// <summary>
	/// All three lists start empty, so their getters never return null for a new member. The green
	/// fields stay null until they are set.
	/// </summary>
	public Member(string name, string im, int val, string rel){
		membName = name;
		image = im;
		value = val;
		relation = rel;

		combinations = new List<Combination> ();
		actions = new List<Action> ();
		answers = new List<Answer> ();
	}

	public void setImage(string sprite) {
		image = sprite;
	}

	public void setName(string name) {
		membName = name;
	}

	public void setRelation(string rel) {
		relation = rel;
	}

	public void setValue(int val){
		value = val;
	}

	public string getImage() {
		return image;
	}

	public string getName() {
		return membName;
	}

	public string getRelation() {
		return relation;
	}

	public int getValue(){
		return value;
	}

	public void addCombination(Combination comb){
		combinations.Add (comb);
	}

	/// <summary>
	/// Returns the live list, so adding to it directly bypasses combinationExists.
	/// </summary>
	public List<Combination> getCombinations(){
		return combinations;
	}

	/* Comprueba que la emoción para aquel aparato no exista aún. El aparato no se puede repetir */
	public bool combinationExists(Combination comb){
		// Only appliance names are compared, with case-sensitive equality. An appliance already
		// used cannot be paired again, even with a different emotion.
		for (int i = 0; i < combinations.Count; i++) {
			if (combinations [i].getApplianceName () == comb.getApplianceName ()) {
				return true;
			}
		}
		return false;
	}

	public void addAction(Action act){
		actions.Add (act);
	}

	public List<Action> getActions(){
		return actions;
	}

	public void addAnswer(Answer ans){
		answers.Add (ans);
	}

	public List<Answer> getAnswers() {
		return answers;
	}

	public void setGreen(string g){
		green = g;
	}

	public void setRealGreen(string r){
		realGreen = r;
	}

	public void setWhyGreen(string w){
		whyGreen = w;
	}

	public string getGreen() {
		return green;
	}

	public string getRealGreen(){
		return realGreen;
	}

	public string getWhyGreen(){
		return whyGreen;
	}
}
