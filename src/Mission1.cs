using System;

/* Subclase de Mission con los datos específicos a la mission1. 
La mission está completada si hay 5 combinaciones para cada miembro.
La propiedad 'currentSelection' se utiliza para saber a qué miembro se tiene que aplicar ahora las combinaciones, un número del 0 al 3.
*/

[System.Serializable]
public class Mission1 : Mission {
	private int membersDone;
	private int combinationsDone;

	/// <summary>
	/// Only the names and images are set here. The counters keep their default value of 0.
	/// </summary>
	public Mission1(string name, string back, string back2, string icon) : base(){
		missName = name;
		back1 = back;
		this.back2 = back2;
		image = icon;
	}
}
