using UnityEngine;
using System;

/* Clase para guardar las acciones realizadas al completar la misión 2. 
Contiene la frase de la acción y un boolean que indica si es correcta o incorrecta.
*/

[System.Serializable]
public class Action {
	private string sentence;
	private bool correct;

	/// <summary>
	/// Holds one behaviour sentence from mission 2 and whether the player judged it as correct.
	/// </summary>
	public Action(string sent, bool corr) {
		sentence = sent;
		correct = corr;
	}

	public void setSentence(string sent){
		sentence = sent;
	}

	public void setCorrect(bool c){
		correct = c;
	}

	public string getSentence(){
		return sentence;
	}

	public bool isCorrect(){
		return correct;
	}
}
