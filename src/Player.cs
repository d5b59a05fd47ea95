using System;
using UnityEngine;

/* Clase Jugador.
Se almacena el avatar (la imagen en formato string (sprite en si no es serializable)), el nombre de la imagen, el genero, los points, points a añadir, las id, el email, el username
así como el porqué (y la diferencia) de un aparato.
*/

[System.Serializable]
public class Player {
	private string avatar; //en formato string
	private string imageName;
	private int gender;
	private string username;
	private string mail;
	private string id;
	private float points;
	private float pointsToAdd;
	private string diffUsage;
	private string whyUsage;

	public Player() {
		points = 0;
		pointsToAdd = 0;
	}

	public void setUserConf(string mail, int gender){
		this.mail = mail;
		// id is the text before the first '@'. A mail without '@' gives the whole string, and a
		// null mail throws.
		id = mail.Split ('@') [0];
		this.gender = gender;
	}

	public void setAvatarConf(string name, string im, string nameAv){
		username = name;
		avatar = im;
		imageName = nameAv;
	}

	public string getAvatar() {
		return avatar;
	}

	public string getImageName(){
		return imageName;
	}

	public int getGender(){
		return gender;
	}

	public string getUsername() {
		return username;
	}

	public string getMail(){
		return mail;
	}

	public string getId() {
		return id;
	}

	public void addPoints(float p){
		// This replaces pointsToAdd rather than adding to it. points itself changes only through
		// setPoints.
		pointsToAdd = p;
	}

	public float getPointsToAdd(){
		return pointsToAdd;
	}

	public float getPoints(){
		return points;
	}

	public void setPoints(float p) {
		points = p;
	}

	public void setDiffUsage(string u){
		diffUsage = u;
	}

	public void setWhyUsage(string w){
		whyUsage = w;
	}

	public string getDiffUsage() {
		return diffUsage;
	}

	public string getWhyUsage() {
		return whyUsage;
	}

}
