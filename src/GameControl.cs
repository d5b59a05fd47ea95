using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/* Clase que contiene el game.
Su principal utilidad es que el game pertenece a la misma clase (MonoBehavior), y por lo tanto puede "sobrevivir" al cambio de escenas.

También se utiliza tanto para guardar como para cargar los datos del game en el disco.
*/

public class GameControl : MonoBehaviour {
	private static GameControl control;
	private Game game;

	void Awake () {
		if (control == null) {
			/* Se crea el objeto control que significa el game. Como es MonoBehavior no se destruye tras el cambio de Scene*/
			DontDestroyOnLoad (gameObject);
			control = this;
		} else if (control != this) {
			Destroy (gameObject);
		}

		/* Una vez encontrado el objeto de la clase (podría darse el caso de entrar por primera vez o haber cambiado de Scene)
		con el game que sobrevivía se crea el game que se usará y se le asignan los rooms y las medallas.
		*/
		game = new Game();
		// Rooms and badges come from the RoomCreation and BadgeCreation components under this
		// object. If either component is missing, this line throws. Every Awake builds a new Game,
		// so Load must run afterwards to restore saved data.
		game.setRooms(gameObject.GetComponentInChildren<RoomCreation>().getRooms());
		game.setBadges(gameObject.GetComponentInChildren<BadgeCreation>().getBadges());
	}

	public Game getGame() {
		return game;
	}

	public void Save(){
		// Each save overwrites gameInfo.dat in persistentDataPath. The whole Game graph is
		// written, so every class it references must be marked Serializable.
		FileStream f = File.Create(Application.persistentDataPath + "/gameInfo.dat");
		BinaryFormatter b = new BinaryFormatter();

		b.Serialize (f, game);
		f.Close();
	}

	public void Load(){
		if (File.Exists(Application.persistentDataPath + "/gameInfo.dat")) { 
			BinaryFormatter b = new BinaryFormatter (); 
			// The binder limits which types the file may create. A file naming any other type
			// fails with SerializationException.
			b.Binder = new GameDataBinder ();
			FileStream f = File.Open (Application.persistentDataPath + "/gameInfo.dat", FileMode.Open); 

			Game g = (Game)b.Deserialize (f);
			f.Close ();

			// The game is replaced only when the file exists and deserializes. A missing file
			// leaves the current game unchanged.
			game = g;
		}
	}

	/* Solo permite leer del fichero guardado los tipos de datos del game. */
	private sealed class GameDataBinder : SerializationBinder {
		/// <summary>
		/// Any new type stored inside Game must be listed here, or loading a save that contains it
		/// throws.
		/// </summary>
		private static readonly HashSet<Type> allowed = new HashSet<Type> {
			typeof(Game), typeof(Player), typeof(Mission), typeof(Mission1), typeof(Mission2), typeof(Mission3), typeof(Mission4),
			typeof(Member), typeof(Room), typeof(Badge), typeof(Appliance), typeof(Combination), typeof(Action), typeof(Answer),
			typeof(string), typeof(DateTime)
		};

		public override Type BindToType(string assemblyName, string typeName) {
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !isAllowed(type)) {
				throw new SerializationException("Tipo no permitido: " + typeName);
			}
			return type;
		}

		/// <summary>
		/// Arrays and List&lt;T&gt; pass when their element type passes. Primitives such as int,
		/// bool and float always pass.
		/// </summary>
		private static bool isAllowed(Type type) {
			if (type.IsArray) {
				return isAllowed(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				return isAllowed(type.GetGenericArguments()[0]);
			}
			return type.IsPrimitive || allowed.Contains(type);
		}
	}
}
