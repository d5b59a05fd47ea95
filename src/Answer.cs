using UnityEngine;
using System;

/* Clase para guardar las respuestas realizadas en la misión 4.
Contiene las preguntas y las respuestas correspondientes.
*/

[System.Serializable]
public class Answer {
	private string question;
	private string answer;

	/// <summary>
	/// Only the question is given here, so the answer stays null until setAnswer is called.
	/// </summary>
	public Answer(string quest) => question = quest;

	public void setAnswer(string ans){
		answer = ans;
	}

	public string getAnswer(){
		return answer;
	}

	public void setQuestion(string quest){
		question = quest;
	}

	public string getQuestion(){
		return question;
	}

}
