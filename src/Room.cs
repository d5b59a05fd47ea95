using UnityEngine;
using System;
using System.Collections.Generic;

/* Clase para guardar una sala de la casa.
Solo se instancia al principio, y están destinados a "reemplazar" a los actuales que no se usan.
Se guarda el nombre de la sala, la imagen y imagen 'oscura' para cuando no se ha asignado ningún aparato.
Además se guarda la lista de aparatos (no están todos los posibles, sino aquellos que se han añadido a la sala) y la identificación de si se han asignado frecuencias de uso.
*/

[System.Serializable]
public class Room {
	private string roomName;
	private string image;
	private string darkImage;

	private List<Appliance> appliances;
	private bool completed;
	private string id;

	public Room(string name, string im, string darkIm) {
		// id is not set here and stays null. completed starts false.
		roomName = name;
		image = im;
		darkImage = darkIm;

		appliances = new List<Appliance>();
		completed = false;
	}

	public void setName(string name) {
		roomName = name;
	}

	public string getName() {
		return roomName;
	}

	public void setImage(string im) {
		image = im;
	}

	public string getImage() {
		return image;
	}

	public void setDarkImage(string im) {
		darkImage = im;
	}

	public string getDarkImage() {
		return darkImage;
	}

	public void addAppliance(Appliance app) {
		appliances.Add (app);
	}

	public List<Appliance> getAppliances() {
		return appliances;
	}

	public Appliance getAppliance(int idx) {
		return appliances [idx];
	}

	public void setCompleted(bool c) {
		completed = c;
	}

	public bool isCompleted() {
		return completed;
	}

	/* Método que indica si has completado todos los aparatos: si ya tienen aparato y si hay un uso atribuido a tal aparato */
	public bool isCompleted(int day) { 
		// Counts appliances whose usage for the day is above 0. For example, usages 2, 0 and 1
		// give a count of 2, so the result is false. An empty room returns true. Day 1 means
		// weekdays, and any other value means weekends.
		int count = 0;
		for(int i = 0; i < appliances.Count; i++){
			if(appliances[i].getUsage(day) > 0) {
				count++;
			}
		}
		return count == appliances.Count;
	}
}
