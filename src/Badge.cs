using UnityEngine;

/* Clase para guardar una medalla.
Se almacena nombre e imagen.
*/

[System.Serializable]
public class Badge {
	private string bName;
	private string image;

	/// <summary>
	/// The image is kept as a name string, not a sprite, so the badge stays serializable.
	/// </summary>
	public Badge(string name, string im){
		bName = name;
		image = im;
	}

	public void setName(string name) {
		bName = name;
	}

	public string getName(){
		return bName;
	}

	public void setImage(string im){
		image = im;
	}

	public string getImage() {
		return image;
	}

}
