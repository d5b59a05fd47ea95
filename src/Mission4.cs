using System;

/* Subclase de Mission con los datos específicos a la mission4. 
No se han guardado contadores, la mission está completada si se han formulado las 5 preguntas a los 4 miembros.
La propiedad 'currentSelection' se utiliza para saber a qué miembro se tiene que aplicar ahora las preguntas, un número del 0 al 3.
*/
[System.Serializable]
public class Mission4 : Mission {

	/// <summary>
	/// No extra state is kept. Completion is judged from each member's answers.
	/// </summary>
	public Mission4(string name, string back, string back2, string icon) : base(){
		missName = name;
		back1 = back;
		this.back2 = back2;
		image = icon;
	}
}
