// Stand-ins for the game's Unity scenes, which can't be had here: each builder makes only the
// objects that its screen script looks up (by name, tag and child order), with placeholder texts
// in Catalan, blank sprites for the art and the wiring that the Unity inspector would have held.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// RoomNames and RoomSprites are paired by index, and MainScene and SelectRoom read both with
	/// the same i. For example, i = 0 gives "Cuina" with "Kitchen" and "KitchenDark". Both arrays
	/// must keep the same length and order.
	/// </summary>
	public static readonly string[] RoomNames = { "Cuina", "Menjador", "Sala d'estar", "Dormitori", "Bany" };
	public static readonly string[] RoomSprites = { "Kitchen", "Dining", "Living", "Bedroom", "Bathroom" };
	public static readonly string[] Emotions = { "Alegria", "Tristesa", "Ràbia", "Por", "Calma", "Avorriment" };
	/// <summary>
	/// Its length sets how many appliance buttons Mission3Part2 puts in each room place: eight per
	/// place, so 6 × 8 = 48 in all. Each name is also the object name, label and sprite name in
	/// Mission1 and the Mission3 palette.
	/// </summary>
	public static readonly string[] Appliances = { "Televisió", "Ordinador", "Rentadora", "Nevera", "Microones", "Forn", "Videoconsola", "Assecador" };
	/// <summary>
	/// Drop pairs Relations with RelationSprites by index, reading sprites[i] for every texts[i],
	/// so the sprite array must be at least as long.
	/// </summary>
	public static readonly string[] Relations = { "Pare", "Mare", "Germà", "Germana" };
	public static readonly string[] RelationSprites = { "Father", "Mother", "Brother", "Sister" };
	/// <summary>
	/// Each entry becomes one Toggle under the usage panel's Options, and all of them join a single
	/// ToggleGroup.
	/// </summary>
	public static readonly string[] Usages = { "Menys d'1 hora", "D'1 a 2 hores", "De 2 a 4 hores", "De 4 a 8 hores", "Més de 8 hores" };

	/// <summary>
	/// TextPlayer.Main calls this before Start loads "MainScene"; each name is paired with the
	/// builder that makes that scene's objects.
	/// </summary>
	public static void Register() {
		Host.RegisterScene("MainScene", MainScene);
		Host.RegisterScene("Introduction", Introduction);
		Host.RegisterScene("Registration", Registration);
		// Both avatar scenes share one builder, and the argument only prefixes the sprite names:
		// "Noia" gives "Noia1" to "Noia4".
		Host.RegisterScene("Avatar_girl", () => Avatar("Noia"));
		Host.RegisterScene("Avatar_boy", () => Avatar("Noi"));
		Host.RegisterScene("Dashboard", Dashboard);
		Host.RegisterScene("AcceptMission", AcceptMission);
		Host.RegisterScene("SelectPerson", SelectPerson);
		Host.RegisterScene("CombinationList", CombinationList);
		Host.RegisterScene("Mission1", Mission1);
		Host.RegisterScene("Mission2", Mission2);
		Host.RegisterScene("Mission3", Mission3);
		Host.RegisterScene("SelectRoom", SelectRoom);
		Host.RegisterScene("Mission3Part2", Mission3Part2);
		Host.RegisterScene("SelectDay", SelectDay);
		Host.RegisterScene("Mission4", Mission4);
		Host.RegisterScene("Score", Score);
		Host.RegisterScene("Badges", Badges);
		Host.RegisterScene("Ranking", Ranking);
	}

	// The persistent object tagged "game" (rooms and badges first: GameControl's Awake reads
	// them; their names are not used by any screen, since the object stays in every scene), then
	// the login screen.
	public static void MainScene() {
		GameObject game = Obj("Game", null);
		// UsagePanel finds this object by this tag, through FindGameObjectWithTag, when
		// Mission3Part2 is built.
		game.tag = "game";
		GameObject rooms = Obj("Rooms", game);
		for (int i = 0; i < RoomNames.Length; i++) {
			// For room i, two children follow in order: a dark image holding a Text with the
			// room's name, then the lit image. For i = 0 these are "Room data 1 dark"
			// (KitchenDark, "Cuina") and "Room data 1" (Kitchen).
			Txt("Room data name", Img("Room data " + (i + 1) + " dark", rooms, RoomSprites[i] + "Dark").gameObject, RoomNames[i]);
			Img("Room data " + (i + 1), rooms, RoomSprites[i]);
		}
		GameObject badges = Obj("Badges", game);
		string[] badgeNames = { "Psicòleg expert", "Detectiu expert", "Electricista expert", "Periodista expert" };
		// There are four badges, matching badgeNames; their sprites run from Badge1 to Badge4, and
		// each has its name in a Text child.
		for (int i = 0; i < 4; i++) {
			Txt("Badge data name", Img("Badge data " + (i + 1), badges, "Badge" + (i + 1)).gameObject, badgeNames[i]);
		}
		// The components are added only after every child above exists, so whatever they look up
		// under Rooms, Badges or Game is already complete.
		rooms.AddComponent<RoomCreation>();
		badges.AddComponent<BadgeCreation>();
		game.AddComponent<GameControl>();
		game.AddComponent<BDControl>();

		GameObject canvas = Canvas("Main");
		Txt("Title", canvas, "Bogeria Energètica");
		Btn("Login button", canvas, "Entra");
		Btn("Logout button", canvas, "Surt");
		Panel("Error", canvas, "No s'ha pogut connectar amb el servidor. Torna-ho a provar!");
		canvas.AddComponent<MainScreen>();
	}

	public static void Introduction() {
		GameObject canvas = Canvas("Intro");
		Panel("Info panel1", canvas, "Un mag malvat ha robat l'energia de la ciutat.");
		Panel("Info panel2", canvas, "Com a agent especial, hauràs d'investigar com fa servir l'energia la teva família.");
		Panel("Info panel3", canvas, "Tens 8 dies per completar quatre missions. Cada missió dura 48 hores.");
		Btn("Previous", canvas, "Enrere");
		Btn("Next", canvas, "Següent");
		canvas.AddComponent<IntroductionScreen>();
	}

	public static void Registration() {
		GameObject canvas = Canvas("Registration");
		Txt("Title", canvas, "Registre");
		Input("Email", canvas).tag = "email";
		// Option 0 is "Noia" with sprite "Girl", and option 1 is "Noi" with "Boy"; the dropdown
		// starts on value 0.
		Dropdown gender = Drop("Gender", canvas, new[] { "Noia", "Noi" }, new[] { "Girl", "Boy" });
		gender.tag = "gender";
		// Builds three member rows. For example, i = 1 gives "Member1 drop", "Member1 image"
		// (starting on "Father", the sprite of option 0) and the field "Name1".
		for (int i = 1; i <= 3; i++) {
			Drop("Member" + i + " drop", canvas, Relations, RelationSprites);
			Img("Member" + i + " image", canvas, RelationSprites[0]);
			Input("Name" + i, canvas);
		}
		Panel("Error", canvas, "");
		Btn("Previous", canvas, "Enrere");
		Btn("Next", canvas, "Següent");
		canvas.AddComponent<RegistrationScreen>();
	}

	public static void Avatar(string kind) {
		GameObject canvas = Canvas("Avatar");
		// The image is tagged "image" and starts on the first avatar's sprite, the same one that
		// button Avatar1 carries.
		Img("Avatar image", canvas, kind + "1").tag = "image";
		Input("Name", canvas).tag = "name";
		GameObject choose = Obj("Choose avatar", canvas);
		// A null label leaves each avatar button without a Text child, so it shows only its
		// sprite, such as "Noi3" for i = 3 in the boy scene.
		for (int i = 1; i <= 4; i++) {
			Btn("Avatar" + i, choose, null, kind + i);
		}
		// This is added only after the four buttons exist, because its Awake hooks a listener on
		// each Button found under Choose avatar. Its setSelected looks up AvatarScreen, which is
		// added last below.
		choose.AddComponent<PanelControl>();
		Panel("Error", canvas, "Has d'escriure el teu nom d'agent!");
		Btn("Previous", canvas, "Enrere");
		Btn("Next", canvas, "Següent");
		canvas.AddComponent<AvatarScreen>();
	}

	public static void Dashboard() {
		GameObject canvas = Canvas("Dashboard");
		Img("Avatar image", canvas, null);
		Btn("Avatar button", canvas, "Avatar");
		Btn("Badges button", canvas, "Medalles");
		Btn("Ranking button", canvas, "Rànquing");
		Btn("Rules button", canvas, "Normes");
		Btn("Out button", canvas, "Surt");
		Txt("Days", canvas, "Dies que queden:");
		Txt("Duration label", canvas, "");
		string[] names = { "Psicòleg", "Detectiu", "Electricista", "Periodista" };
		// Btn adds the label Text first, so it comes before Icon and the images that follow. For
		// example, i = 1 gives "Mission 1" with label "Psicòleg" and sprite "Mission1".
		for (int i = 1; i <= 4; i++) {
			// Child images 2 to 6: in progress, completed, on time (two) and the badge.
			GameObject b = Btn("Mission " + i, canvas, names[i - 1], "Mission" + i).gameObject;
			Img("Icon", b, "icon" + i);
			Img("In progress", b, "InProgress");
			Img("Completed", b, "Completed");
			Img("On time", b, "Clock");
			Img("48 hours", b, "Timer");
			Img("Badge", b, "Badge" + i);
		}
		// Panel returns the panel's object, so each close button becomes its child and shows or
		// hides with it.
		Btn("Close", Panel("Remember panel", canvas, "Tens 8 dies per completar les quatre missions. Cada missió dura 48 hores des que l'acceptes; si la completes més tard, reps menys energia i cap medalla."), "Tanca");
		Btn("CloseFinish", Panel("Info finish", canvas, ""), "D'acord");
		Btn("CloseBadge", Panel("Info badge", canvas, "Has aconseguit les quatre medalles! Reps energia extra."), "Recull");
		canvas.AddComponent<DashboardScreen>();
	}

	public static void AcceptMission() {
		GameObject canvas = Canvas(null);
		Txt("Title", canvas, "");
		Img("Mission image", canvas, null);
		Panel("Info panel", canvas, "");
		Btn("Ok", canvas, "Accepto");
		Btn("Cancel", canvas, "Cancel·la");
		canvas.AddComponent<AcceptMissionScreen>();
	}

	public static void SelectPerson() {
		GameObject canvas = Canvas(null);
		Txt("Title", canvas, "");
		Img("Mission image", canvas, null);
		Txt("Mission label", canvas, "");
		// Builds four person buttons with sprite "Person" and no label, so each one's only Text is
		// the "Name" child placed after Avatar and Done.
		foreach (string name in new[] { "Member1 button", "Member2 button", "Member3 button", "User button" }) {
			// Child images: the member's avatar, then the done mark.
			GameObject b = Btn(name, canvas, null, "Person").gameObject;
			Img("Avatar", b, null);
			Img("Done", b, "Done");
			Txt("Name", b, "");
		}
		Btn("Previous", canvas, "Enrere");
		BadgePanel(canvas);
		canvas.AddComponent<SelectPersonScreen>();
	}

	public static void CombinationList() {
		GameObject canvas = Canvas("Combinations");
		Txt("Title", canvas, "Combinacions");
		// The member image carries its own "Name" Text, and the same child name is reused in every
		// combination slot below.
		Txt("Name", Img("Member image", canvas, null).gameObject, "");
		// Builds five rows, Comb1 to Comb5; each has an Emotion image and an Appliance image, and
		// each image holds a "Name" Text.
		for (int i = 1; i <= 5; i++) {
			GameObject c = Img("Comb" + i, canvas, "Comb").gameObject;
			Txt("Name", Img("Emotion", c, null).gameObject, "");
			Txt("Name", Img("Appliance", c, null).gameObject, "");
		}
		Btn("Plus button", canvas, "+");
		Btn("Previous", canvas, "Enrere");
		canvas.AddComponent<CombListScreen>();
	}

	// Clicking an emotion or an appliance puts its sprite into its slot and its name into its label.
	public static void Mission1() {
		GameObject canvas = Canvas("Pink1");
		Img("Member image", canvas, null);
		Txt("Label member", canvas, "");
		// The slots and labels are kept in locals because the listeners that Item adds capture
		// them directly.
		Image slot1 = Img("Slot1", canvas, null);
		Text label1 = Txt("Label emotion", canvas, "");
		Image slot2 = Img("Slot2", canvas, null);
		Text label2 = Txt("Label appliance", canvas, "");
		// Clicking "Alegria" under Emotions sets slot1's sprite to that button's Sprite (named
		// "Alegria") and label1's text to "Alegria". The Appliances buttons fill slot2 and label2
		// the same way.
		Item(Obj("Emotions", canvas), Emotions, slot1, label1);
		Item(Obj("Appliances", canvas), Appliances, slot2, label2);
		Btn("Previous", canvas, "Enrere");
		Btn("Next", canvas, "Següent");
		Panel("Error", canvas, "Has d'escollir una emoció i un aparell!");
		Message(canvas, "Vols desar aquesta combinació?");
		canvas.AddComponent<Mission1Screen>();
	}

	// Behaviour sentences: clicking one tags it selectedC (good) or selectedI (bad); again untags it.
	public static void Mission2() {
		GameObject canvas = Canvas("Blue1");
		Img("Member image", canvas, null);
		Txt("Label member", canvas, "");
		// first numbers the sentence objects, so the two children's panels hold "Nen 1" to "Nen 4"
		// and "Nen 5" to "Nen 8", and no name repeats within a prefix.
		Sentences(Obj("Children actions", canvas), "Nen", 1, ("Apaga el llum quan surt d'una habitació", true), ("Deixa la tele encesa sense mirar-la", false), ("Tanca l'aixeta mentre es renta les dents", true), ("Obre la nevera i la deixa oberta", false));
		Sentences(Obj("Children actions 2", canvas), "Nen", 5, ("Desendolla el carregador quan acaba", true), ("Juga a la consola hores seguides", false), ("Es dutxa en lloc de banyar-se", true), ("Deixa l'ordinador encès tota la nit", false));
		Sentences(Obj("Adult actions", canvas), "Adult", 1, ("Posa la rentadora plena", true), ("Obre el forn per mirar com va", false), ("Fa servir bombetes LED", true), ("Posa la calefacció amb la finestra oberta", false));
		Sentences(Obj("Adult actions 2", canvas), "Adult", 5, ("Apaga els aparells en lloc de deixar-los en espera", true), ("Renta els plats amb aigua calenta corrent", false), ("Estén la roba en lloc de fer servir l'assecadora", true), ("Deixa els llums del pati encesos tota la nit", false));
		Btn("Previous", canvas, "Enrere");
		Btn("Next", canvas, "Següent");
		Message(canvas, "Has acabat d'indicar els comportaments?");
		// This is the follow-up panel; its children, in order, are QuestionG, the Yes and No
		// toggles, Question, the Answer field, Feedback and End.
		GameObject green = Img("GreenB", canvas, "Blue2").gameObject;
		Txt("QuestionG", green, "");
		YesNo(green);
		Txt("Question", green, "Per què?");
		Input("Answer", green);
		Txt("Feedback", green, "");
		Btn("End", green, "Endavant");
		canvas.AddComponent<Mission2Screen>();
	}

	// The appliance palette: clicking one tags it "image" (placed in the room); again untags it.
	public static void Mission3() {
		GameObject canvas = Canvas("Orange1");
		Img("Room image", canvas, null);
		Txt("Label room", canvas, "");
		GameObject palette = Obj("Palette", canvas);
		foreach (string a in Appliances) {
			// For example, "Televisió" becomes a button with that label and sprite plus a hidden
			// "Mark" image, and clicking it tags it "image".
			Pick(Btn(a, palette, a, a).gameObject, "image");
		}
		Btn("Previous", canvas, "Enrere");
		Btn("Next", canvas, "Següent");
		Panel("Error", canvas, "Has de posar almenys dos aparells a l'habitació!");
		Message(canvas, "Ja has posat tots els aparells d'aquesta habitació?");
		canvas.AddComponent<Mission3Screen>();
	}

	public static void SelectRoom() {
		GameObject canvas = Canvas("Orange1");
		Txt("Title", canvas, "Selecciona una habitació i posa-hi els aparells que hi ha");
		// Indexes 0 to 4 are the five rooms, each with its name and dark sprite, such as "Room1
		// button" with "Cuina" and KitchenDark. Index 5, the extra room, has an empty label and no
		// sprite.
		for (int i = 0; i < 6; i++) {
			// Child images: the done mark, then (the extra room) the delete button.
			GameObject b = Btn("Room" + (i + 1) + " button", canvas, i < 5 ? RoomNames[i] : "", i < 5 ? RoomSprites[i] + "Dark" : null).gameObject;
			Img("Done", b, "Done");
			if (i == 5) {
				Btn("Delete button", b, "Esborra");
			}
		}
		Btn("Plus button", canvas, "+");
		GameObject add = Panel("Add Panel", canvas, "Quina habitació vols afegir?");
		for (int i = 1; i <= 4; i++) {
			// RoomA1 copies room 3, RoomA4 room 0; the second text is the new room's number.
			Txt("Number", Btn("RoomA" + i, add, RoomNames[4 - i]).gameObject, " 2");
		}
		Message(canvas, "Has omplert totes les habitacions. Vols acabar sense afegir-ne cap altra?");
		Btn("Previous", canvas, "Enrere");
		canvas.AddComponent<SelectRoomScreen>();
	}

	// Three packs of two room places; each appliance button carries UsagePanel (room, appliance).
	public static void Mission3Part2() {
		GameObject canvas = Canvas("Orange1");
		Txt("Mission label", canvas, "");
		// The usage panel is built before the packs so that each appliance button can be given a
		// reference to it.
		GameObject usage = Img("Usage", canvas, "Orange2").gameObject;
		for (int p = 1; p <= 3; p++) {
			GameObject pack = Obj("RoomPack" + p, canvas);
			// Pack p holds rooms 2p-2 and 2p-1: pack 1 holds rooms 0 and 1, and pack 3 holds rooms
			// 4 and 5, so room indexes run from 0 to 5.
			for (int r = 2 * p - 2; r < 2 * p; r++) {
				GameObject place = Obj("Room place " + (r + 1), pack);
				// Index 5 has no entry in RoomNames, so it gets the extra room's label.
				Txt("Room name", place, r < 5 ? RoomNames[r] : "Habitació extra");
				for (int a = 0; a < Appliances.Length; a++) {
					// For example, r = 0 and a = 2 give "Room1 app3". The label and sprite start
					// empty; UsagePanel either fills them from the game's data or hides the
					// button.
					GameObject b = Btn("Room" + (r + 1) + " app" + (a + 1), place, "", null).gameObject;
					Img("Done", b, "Done").enabled = false;
					UsagePanel u = b.AddComponent<UsagePanel>();
					// room and appliance are the indexes UsagePanel uses into the game's room list
					// and into that room's appliance list.
					u.room = r;
					u.appliance = a;
					u.usage = usage;
				}
			}
		}
		Text prompt = Txt("Prompt", usage, "Quant temps està en ús (o en marxa) aquest aparell?");
		GameObject options = Obj("Options", usage);
		ToggleGroup group = options.AddComponent<ToggleGroup>();
		foreach (string u in Usages) {
			Tog(u, options, group, u);
		}
		Btn("OK", usage, "D'acord");
		// This listener hides all five usage options and replaces the prompt text, using the
		// options and prompt locals captured from above.
		Btn("Sempre", usage, "Sempre en marxa").onClick.AddListener(() => {
			options.SetActive(false);
			prompt.text = "Aquest aparell està sempre en marxa.";
		});
		Btn("Previous", canvas, "Enrere");
		Btn("Next", canvas, "Següent");
		canvas.AddComponent<Mission3P2Screen>();
	}

	public static void SelectDay() {
		GameObject canvas = Canvas("Orange1");
		Txt("Title", canvas, "Quins dies vols indicar?");
		// Each day button gets a Done image as its second child, after its label Text.
		Img("Done", Btn("Day1 button", canvas, "Dies feiners").gameObject, "Done");
		Img("Done", Btn("Day2 button", canvas, "Caps de setmana").gameObject, "Done");
		Btn("Previous", canvas, "Enrere");
		// The reflection panel's children are its Text, the Yes and No toggles (grouped on the
		// panel itself), then Why, Answer and End.
		GameObject reflection = Panel("Reflection", canvas, "Creus que a casa feu servir els aparells de manera diferent els dies feiners i els caps de setmana?");
		YesNo(reflection);
		Txt("Why", reflection, "Per què?");
		Input("Answer", reflection);
		Btn("End", reflection, "Acaba");
		BadgePanel(canvas);
		canvas.AddComponent<SelectDayScreen>();
	}

	// Question panels: each ToggleGroup object holds its question in a Text and its answers as
	// Toggles; the first two panels have a main question and two follow-ups.
	public static void Mission4() {
		GameObject canvas = Canvas("Violet1");
		Img("Member image", canvas, null);
		Txt("Label member", canvas, "");
		// q1 holds P1 and its follow-ups P1a and P1b; each is its own object with its own
		// ToggleGroup, and its toggles are named "P1.1", "P1.2" and so on.
		GameObject q1 = Obj("Both questions 1", canvas);
		Question(q1, "P1", "Saps què és l'energia?", "Sí", "No");
		Question(q1, "P1a", "On ho has après?", "A l'escola", "A casa", "A internet");
		Question(q1, "P1b", "T'agradaria saber-ho?", "Sí", "No");
		GameObject q2 = Obj("Both questions 2", canvas);
		Question(q2, "P2", "Apagues els llums quan surts d'una habitació?", "Sí", "No");
		Question(q2, "P2a", "Per què ho fas?", "Per estalviar", "M'ho han dit", "Per costum");
		Question(q2, "P2b", "Per què no ho fas?", "Me n'oblido", "No cal", "No ho sé");
		// Each Panel2 call makes one panel with two questions: the first is answered Sí, No or No
		// ho sé, and the second Poc, Bastant or Molt.
		Panel2(canvas, "Both questions 3", "P3", "Mires pantalles més de dues hores al dia?", "P4", "Quant deixes els carregadors endollats?");
		Panel2(canvas, "Both questions 4", "P5", "Et dutxes en lloc de banyar-te?", "P6", "Quanta aigua calenta fas servir?");
		Panel2(canvas, "Both questions 5", "P7", "Creus que a casa gasteu massa energia?", "P8", "Quant t'interessa estalviar energia?");
		Panel2(canvas, "Adult questions 1", "A1", "Mires el consum a la factura de la llum?", "A2", "Quant us preocupa el preu de la llum?");
		Panel2(canvas, "Adult questions 2", "A3", "Els electrodomèstics són d'alta eficiència?", "A4", "Quant feu servir la rentadora de nit?");
		Panel2(canvas, "Adult questions 3", "A5", "Teniu plaques solars?", "A6", "Quant feu servir la calefacció?");
		Panel2(canvas, "Children questions 1", "C1", "Parles de l'energia amb els amics?", "C2", "Quant t'agradaria aprendre sobre l'energia?");
		Btn("Previous", canvas, "Enrere");
		Btn("Next", canvas, "Següent");
		Message(canvas, "Has acabat l'entrevista. Vols desar les respostes?");
		Panel("Warning", canvas, "Has de respondre totes les preguntes!");
		canvas.AddComponent<Mission4Screen>();
	}

	public static void Score() {
		GameObject canvas = Canvas(null);
		Txt("Title", canvas, "");
		Img("Mission image", canvas, null);
		Img("Avatar image", canvas, null);
		GameObject info = Panel("Info panel", canvas, "");
		// TextPlayer prints each line break as " / ", so three of them show in a row between the
		// two parts.
		Txt("ChangeText", info, "Molt bé! Has aconseguit recuperar\n\n\nen aquesta missió");
		Btn("Next", canvas, "Continua");
		canvas.AddComponent<ScoreScreen>();
	}

	public static void Badges() {
		GameObject canvas = Canvas("Green1");
		Txt("Title", canvas, "Les teves medalles");
		string[] names = { "Psicòleg expert", "Detectiu expert", "Electricista expert", "Periodista expert", "Agent especial" };
		for (int i = 1; i <= 5; i++) {
			Txt("Name", Img("Badge" + i, canvas, "Badge" + i).gameObject, names[i - 1]);
		}
		Btn("Previous", canvas, "Enrere");
		canvas.AddComponent<BadgesScreen>();
	}

	public static void Ranking() {
		GameObject canvas = Canvas("Green1");
		Txt("Title", canvas, "Rànquing");
		GameObject list = Obj("Scores", canvas);
		// These are ten placeholder rows. Scroll fills them in child order with the server's
		// entries and hides the rows left over, so at most ten players show.
		for (int i = 1; i <= 10; i++) {
			Txt("Row" + i, list, "...");
		}
		// Scroll's Start asks BDControl for the scores, and its getScrollEntries then writes into
		// the Text children built above.
		list.AddComponent<Scroll>();
		Btn("Previous", canvas, "Enrere");
		canvas.AddComponent<RankingScreen>();
	}

	private static GameObject Obj(string name, GameObject parent) {
		GameObject o = new GameObject(name);
		// With a null parent the object stays a scene root, which is how every Canvas and the Game
		// object are made.
		if (parent != null) {
			o.transform.SetParent(parent.transform);
		}
		return o;
	}

	private static Image Img(string name, GameObject parent, string sprite) {
		Image i = Obj(name, parent).AddComponent<Image>();
		// The Sprite is empty and carries only its name, which is what TextPlayer prints; a null
		// sprite name leaves the Image without a sprite.
		i.sprite = sprite == null ? null : new Sprite { name = sprite };
		return i;
	}

	private static Text Txt(string name, GameObject parent, string text) {
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// sprite defaults to "Button", and passing null explicitly gives no sprite. A null label skips
	/// the "Text" child; otherwise that child is always the button's first.
	/// </summary>
	private static Button Btn(string name, GameObject parent, string label, string sprite = "Button") {
		Button b = Img(name, parent, sprite).gameObject.AddComponent<Button>();
		if (label != null) {
			Txt("Text", b.gameObject, label);
		}
		return b;
	}

	private static InputField Input(string name, GameObject parent) => Obj(name, parent).AddComponent<InputField>();

	private static Toggle Tog(string name, GameObject parent, ToggleGroup group, string label) {
		Toggle t = Obj(name, parent).AddComponent<Toggle>();
		// Joining the group here is what lets only one answer of a question stay on.
		t.group = group;
		Txt("Text", t.gameObject, label);
		return t;
	}

	private static Dropdown Drop(string name, GameObject parent, string[] texts, string[] sprites) {
		Dropdown d = Obj(name, parent).AddComponent<Dropdown>();
		// texts[i] is paired with sprites[i]; a shorter sprites array makes ToList throw
		// IndexOutOfRangeException.
		d.options = texts.Select((t, i) => new Dropdown.OptionData(t, new Sprite { name = sprites[i] })).ToList();
		return d;
	}

	// The screen's root: its own Image (the background) and, later, its screen script.
	private static GameObject Canvas(string background) => Img("Canvas", null, background).gameObject;

	// A panel: an Image with its message in the first Text under it.
	private static GameObject Panel(string name, GameObject parent, string text) {
		GameObject p = Img(name, parent, "Panel").gameObject;
		Txt("Text", p, text);
		return p;
	}

	private static void Message(GameObject canvas, string text) {
		GameObject m = Panel("Message", canvas, text);
		Btn("Ok", m, "D'acord");
		Btn("Cancel", m, "Cancel·la");
	}

	// The badge popup of SelectPerson and SelectDay; its Close button hides it.
	private static void BadgePanel(GameObject canvas) {
		GameObject p = Panel("Info badge", canvas, "Has aconseguit una medalla!");
		Img("Icon", p, null);
		Txt("Label", p, "");
		// The listener captures p, so it hides only this panel.
		Btn("Close badge", p, "Tanca").onClick.AddListener(() => p.SetActive(false));
	}

	private static void YesNo(GameObject parent) {
		// The ToggleGroup is added to the parent itself, so the Yes and No toggles exclude each
		// other.
		ToggleGroup group = parent.AddComponent<ToggleGroup>();
		Tog("Yes", parent, group, "Sí");
		Tog("No", parent, group, "No");
	}

	// Each item puts its sprite into the slot and its name into the label.
	private static void Item(GameObject parent, string[] names, Image slot, Text label) {
		foreach (string n in names) {
			// The name serves as object name, label and sprite name, so the sprite copied into the
			// slot carries the item's name.
			Button b = Btn(n, parent, n, n);
			// b and n are fresh on each pass of the loop, so every listener copies its own
			// button's sprite and name.
			b.onClick.AddListener(() => {
				slot.sprite = b.GetComponent<Image>().sprite;
				label.text = n;
			});
		}
	}

	// Clicking the object tags it (and shows its mark); clicking again untags it.
	private static void Pick(GameObject o, string tag) {
		// The mark starts hidden and shows only while the object carries the tag.
		Image mark = Img("Mark", o, "Tick");
		mark.enabled = false;
		o.GetComponent<Button>().onClick.AddListener(() => {
			// Any other tag counts as not picked: a first click sets the tag, and a second click
			// sets "Untagged". For example, "Televisió" goes to "image", then back to "Untagged".
			o.tag = o.tag == tag ? "Untagged" : tag;
			mark.enabled = o.tag == tag;
		});
	}

	/// <summary>
	/// first++ numbers the objects from first onward; for example, prefix "Adult" with first 5
	/// gives "Adult 5" to "Adult 8".
	/// </summary>
	private static void Sentences(GameObject panel, string prefix, int first, params (string text, bool good)[] sentences) {
		foreach (var s in sentences) {
			GameObject o = Obj(prefix + " " + first++, panel);
			// The Text and the Button sit on one object with no Image, so TextPlayer shows the
			// sentence followed by (button).
			o.AddComponent<Text>().text = s.text;
			o.AddComponent<Button>();
			Pick(o, s.good ? "selectedC" : "selectedI");
		}
	}

	private static void Question(GameObject panel, string name, string question, params string[] answers) {
		GameObject g = Obj(name, panel);
		g.AddComponent<Text>().text = question;
		ToggleGroup group = g.AddComponent<ToggleGroup>();
		for (int i = 0; i < answers.Length; i++) {
			Tog(name + "." + (i + 1), g, group, answers[i]);
		}
	}

	private static void Panel2(GameObject canvas, string name, string n1, string q1, string n2, string q2) {
		GameObject p = Obj(name, canvas);
		Question(p, n1, q1, "Sí", "No", "No ho sé");
		Question(p, n2, q2, "Poc", "Bastant", "Molt");
	}
}
