using System;
using UnityEngine;

/* Clase para guardar la combinación de emoción con aparato eléctrico.
Cada miembro de la familia contiene una serie de combinaciones.
Se almacena el nombre y la imagen de la emoción y el aparato eléctrico.
*/

[System.Serializable]
public class Combination {
	private string emoImage;
	private string appImage;
	private string emoName;
	private string appName;

	/// <summary>
	/// Arguments come in the order emotion name, emotion image, appliance name, appliance image.
	/// The fields are declared in another order, so match arguments by name.
	/// </summary>
	public Combination(string emoL, string emoI, string appL, string appI){
		emoName = emoL;
		emoImage = emoI;
		appName = appL;
		appImage = appI;
	}

	public void setEmotionIm(string im) {
		emoImage = im;
	}

	public string getEmotionIm() {
		return emoImage;
	}

	public void setEmotionName(string name) {
		emoName = name;
	}

	public string getEmotionName(){
		return emoName;
	}

	public void setApplianceName(string name) {
		appName = name;
	}

	public string getApplianceName(){
		return appName;
	}

	public void setApplianceIm(string im) {
		appImage = im;
	}

	public string getApplianceIm(){
		return appImage;
	}
}
