using UnityEngine;
using System;

/* Clase para guardar un aparato eléctrico.
El objeto se crea con el nombre del aparato, la imagen, y el id.
El uso del aparato depende del día de la semana en que se encuentre.
Se almacena el uso en días laborales (lunes a viernes), y en fines de semana (sábado y domingo).
*/

[System.Serializable]
public class Appliance {
	private string appName;
	private string image; //en formato string
	private int usageLabor; 
	private int usageWeekend;
	private string id;

	public Appliance(string name, string image, string id) {
		this.id = id;
		appName = name;
		this.image = image;
		usageLabor = 0;
		usageWeekend = 0;
	}
	public void setName(string name) {
		appName = name;
	}

	public string getName(){
		return appName;
	}

	public void setImage(string im) {
		image = im;
	}

	public string getImage() {
		return image;
	}

	public void setId(string id) {
		this.id = id;
	}

	public string getId() {
		return id;
	}

	/// <summary>
	/// Day 1 stores weekday usage and day 2 stores weekend usage. Any other day value is silently
	/// ignored.
	/// </summary>
	public void setUsage(int day, int use) {
		if(day == 1){
			usageLabor = use;
		}else if(day == 2){
			usageWeekend = use;
		}
	}

	/// <summary>
	/// Only day 1 reads weekday usage. Any other value, such as 0 or 3, returns the weekend usage.
	/// </summary>
	public int getUsage(int day){
		if(day == 1){
			return usageLabor;
		}else{
			return usageWeekend;
		}
	}

}
