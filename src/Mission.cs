using System;
using UnityEngine;

/* Clase Mission con los datos generales a todas las missions. 
Propiedades:
	onTime: boolean que indica si la Mission se ha completado en las horas (48h) indicadas.
	unlocked: indica si se ha aceptado o se ha cancelado la Mission
	badge: indica si se ha conseguido la badge
	completed: si se ha completado la misión
	currentSelection: identificador numérica del miembro/room seleccionado (persona en misiones 1,2,4; room en la 3)
	back1, back2: imagenes del fondo de la Mission
	image: imagen de la Mission
	missName: nombre de la Mission
	startDate, endDate, finishedDate: fechas para determinar si la Mission se ha acabado a tiempo

*/

[System.Serializable]
public class Mission {
	protected bool onTime;
	protected bool unlocked;
	protected bool badge;
	protected bool completed;
	protected int currentSelection;
	protected string back1;
	protected string back2;
	protected string image;
	protected string missName;
	protected DateTime startDate;
	protected DateTime endDate;
	protected DateTime finishedDate;

	/* Constructor: se parte de la base de que no se ha aceptado, badge ni completado. Además se parte de la base de que se ha completado
	  a tiempo. El 'onTime' se pondría en falso si se ha sobrepasado el tiempo.
	*/
	public Mission(){
		unlocked = false;
		completed = false;
		badge = false;
		onTime = true; //mientras no caduque la mission onTime
	}

	/* Setters y getters */

	public void setCompleted(bool c){
		// finishedDate is stamped on every call, including setCompleted(false), so calling again
		// moves the finish time.
		completed = c;
		finishedDate = DateTime.Now;
	}

	public bool isCompleted(){
		return completed;
	}

	public void setUnlocked(bool u){
		unlocked = u;
	}

	public bool isUnlocked(){
		return unlocked;
	}

	public void setOnTime(bool t){
		onTime = t;
	}

	public bool isOnTime(){
		return onTime;
	}

	public void setBadge(bool b){
		badge = b;
	}

	public bool hasBadge(){
		return badge;
	}

	public void setCurrentSelection(int sel){
		currentSelection = sel;
	}

	public int getCurrentSelection(){
		return currentSelection;
	}

	public string getImage(){
		return image;
	}

	public string getBack(){
		return back1;
	}

	public string getBack2(){
		return back2;
	}

	public void setName(string name){
		missName = name;
	}

	public string getName(){
		return missName;
	}

	public void setDate() {
		// Called when the mission is accepted and gives a 2-day window. For example, accepted
		// Monday at noon, it ends Wednesday at noon. Calling it again restarts the window.
		startDate = DateTime.Now;
		endDate = DateTime.Now.AddDays (2);
	}

	public DateTime getStartDate() {
		return startDate;
	}

	public DateTime getEndDate() {
		return endDate;
	}

	public DateTime getFinishedDate() {
		return finishedDate;
	}
}
