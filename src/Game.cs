using System;
using System.Collections.Generic;
using UnityEngine;

/* La clase Game contiene los datos del game, principalmente los datos para mantener entre escenas.
Propiedades:
	player: el jugador.
	currenMission: un int que identifica la misión que está activa.
	missionX: la misionX. Se guardan como var de la clase.
	startDate, endDate, finishedDate: dates para el cálculo de puntos regalo en missiones 1 y 2.
	registering: boolean que indica si el juego se encuentra en modo de registro (el jugador no acaba de indicar el nombre).
	playing: indica que el juego está en el dashboard y no en registro.
	finished: indica que se ha completado las 4 missiones.
	family: lista con los miembros de la familia.
	rooms: lista de las rooms.
	badges: lista de las medallas.
*/

[System.Serializable]
public class Game {
	private static Game game;
	private Player player;
	private int currentMission;
	private Mission1 mission1;
	private Mission2 mission2;
	private Mission3 mission3;
	private Mission4 mission4;
	private DateTime startDate;
	private DateTime endDate;
	private DateTime finishedDate;
	private bool registering;
	private bool playing;
	private bool finished;

	private List<Member> family;
	private List<Room> rooms;
	private List<Badge> badges;

	/* Constructor: cuando el juego se ha cargado por primera vez. 
	   Se inicializan los valores y se guardan las dates de inicio y fin actuales, y se parte de la base que todavía no se ha registrado.
	   
	   Si ya hay datos guardados en disco, en vez de llamar al constructor se cogen los datos guardados.
	*/
	public Game(){
		// Each mission gets a name, two background image names and an icon name, which screens use
		// to load resources.
		player = new Player();

		currentMission = 0;
		mission1 = new Mission1 ("Psicòleg", "Pink1", "Pink2", "icon1");
		mission2 = new Mission2 ("Detectiu", "Blue1", "Blue2","icon2");
		mission3 = new Mission3 ("Electricista", "Orange1", "Orange2", "icon3");
		mission4 = new Mission4 ("Periodista", "Violet1", "Violet2", "icon4");

		startDate = DateTime.Now;
		// The game window is 8 days from creation. Each mission sets its own 2-day window when it
		// is accepted.
		endDate = DateTime.Now.AddDays (8);
		
		registering = false;
		playing = false;
		finished = false;

		family = new List<Member> ();
		rooms = new List<Room> ();
		badges = new List<Badge> ();
	}

	/* Setters i getters */

	public void setRegistering(bool r){
		registering = r;
	}

	public bool getRegistering(){
		return registering;
	}

	public void setPlaying(bool p){
		playing = p;
	}

	public bool getPlaying(){
		return playing;
	}

	public void setFinished(bool f) {
		finished = f;
	}

	public bool isFinished(){
		return finished;
	}

	public void setCurrentMission(int mission){
		currentMission = mission;
	}

	public int getCurrentMission() {
		return currentMission;
	}

	/// <summary>
	/// Expects the user at index 3, after the three relatives. With fewer than four members this
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	public void editUser(string name, string im){
		family [3].setName (name);
		family [3].setImage (im);
	}

	/* Métodos de la lista de family. Se añade el usuario o los 3 miembros.
	   No hay deleteFamilyMember porque no se puede remover a ninguno, aunque hay un clear por si acaso
	*/
	public void addUserToFamily(Member user){
		family.Add (user);
	}

	/// <summary>
	/// Appends in call order and clears nothing first, so calling this twice leaves six relatives.
	/// </summary>
	public void setFamily(Member memb1, Member memb2, Member memb3){
		family.Add (memb1);
		family.Add (memb2);
		family.Add (memb3);
	}

	public void clearFamily(){
		family = new List<Member> ();
	}

	/// <summary>
	/// The index follows insertion order. Screens pass the mission's currentSelection, from 0 to 3.
	/// </summary>
	public Member getFamilyMember(int idx){
		return family [idx];
	}

	public DateTime getStartDate() {
		return startDate;
	}

	public DateTime getEndDate() {
		return endDate;
	}

	public void setFinishedDate(){
		finishedDate = DateTime.Now;
	}

	public DateTime getFinishedDate() {
		return finishedDate;
	}

	/* checkTime: Calcula si estamos dentro del intervalo de 2 días.
	   Calcula la diferencia entre la fecha de finalización y la de inicio en horas, 
	   y comprueba si ha pasado un total de 48 h (horas que tardaría en completarse una misión).
	*/
	public bool checkTime() {
		TimeSpan diff;
		diff = finishedDate.Subtract(startDate);
		if(diff.TotalHours < 48) {
			return true;
		}
		return false;
	}

	public Player getPlayer() {
		return player;
	}

	/// <summary>
	/// Missions are numbered 1 to 4. Any other number, including the initial currentMission 0,
	/// returns null.
	/// </summary>
	public Mission getMission(int miss) {
		switch (miss) {
		case 1:
			return mission1;
		case 2:
			return mission2;
		case 3:
			return mission3;
		case 4:
			return mission4;
		default:
			return null;
		}
	}

	public Room getRoomAt(int idx){
		return rooms [idx];
	}

	public List<Room> getRooms(){
		return rooms;
	}

	public void addRoom(Room room){
		rooms.Add (room);
	}

	/// <summary>
	/// Stores the list it is given, not a copy, so later changes by the caller show up here.
	/// </summary>
	public void setRooms(List<Room> r){
		rooms = r;
	}

	/* Elimina el room 'extra' de la creación, aquel que se utiliza en el dashboard para añadir rooms */
	public void deleteExtraRoom(){
		// Expects the extra room at index 5, so at least six rooms must exist or this throws.
		rooms.RemoveAt (5);
	}

	public Badge getBadgeAt(int idx) {
		return badges [idx];
	}

	public List<Badge> getBadges() {
		return badges;
	}

	public void setBadges(List<Badge> b) {
		badges = b;
	}
}
