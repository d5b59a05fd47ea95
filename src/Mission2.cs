using System;

/* Subclase de Mission con los datos específicos a la mission2. 
Guarda a 'membersDone' para saber si un miembro en cuestión ha sido completado, así se controlará que no
se intente completar más de una vez el miembro.
La propiedad 'currentSelection' se utiliza para saber a qué miembro se tiene que aplicar ahora las acciones, un número del 0 al 3.
*/
[System.Serializable]
public class Mission2 : Mission {
	private int membersDone;

	/// <summary>
	/// Sets the inherited names and images. The base constructor has already set the locked,
	/// incomplete state.
	/// </summary>
	public Mission2(string name, string back, string back2, string icon) : base(){
		missName = name;
		back1 = back;
		this.back2 = back2;
		image = icon;
	}
}
