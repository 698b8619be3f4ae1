// The battle commands: play a hand card or an arts card as a finger does (press on the card, drag,
// release on a zone or unit), and print the battle. The game's classes are reached by name.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class BattleCommands
{
	const float FrameTime = 1f / 30f;
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	// hand (or battle)          the battle: state, WP, arts, hand, arts cards, units
	// card <i> [target]         plays hand card i (a sign on "lane <n> [x]", a spell on
	//                           "enemy <n>", "ally <n>" or "field [x]"; "wp" trades it for WP;
	//                           "icon <n>" swaps a sign onto ally n). Without a target: sign on
	//                           lane 3, spell on its first fitting unit or the field.
	// arts <i> [target]         the same for arts card i (opens the arts panel, then back)
	// panel base|arts           shows the hand or the arts cards
	public static bool Run(string verb, string rest)
	{
		switch (verb) {
		case "hand":
		case "battle":
			Console.Write(Describe());
			return true;
		case "card":
			Play(false, rest);
			return true;
		case "arts":
			Play(true, rest);
			return true;
		case "panel":
			SwitchPanel(rest.Trim() == "arts" ? 2 : 1);
			return true;
		}
		return false;
	}

	static void Play(bool arts, string rest)
	{
		string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int index;
		if (words.Length == 0 || !int.TryParse(words[0], out index)) {
			Console.WriteLine("? " + (arts ? "arts" : "card") + " <index> [target]");
			return;
		}
		object data = InGameData();
		if (data == null || State(data) != "_BATTLE") {
			Console.WriteLine("? cards are played in _BATTLE; the battle is " + (data == null ? "not there" : State(data)));
			return;
		}
		IList cards = (IList)Get(data, arts ? "_ArtsCard" : "_Card");
		if (index < 0 || index >= cards.Count) {
			Console.WriteLine("? no card " + index + " (" + cards.Count + " in " + (arts ? "arts" : "hand") + ")");
			return;
		}
		// A user taps the arts panel and only then drags: one frame with no input lays the arts
		// cards into their slots.
		if (arts) {
			SwitchPanel(2);
			Step();
		}

		object card = cards[index];
		Vector3 from = ((Collider2D)Call(card, "getCollider2D")).bounds.center;
		Vector3 to;
		string where;
		if (!Target(data, card, words, out to, out where))
			return;
		Console.WriteLine("> " + (arts ? "arts " : "card ") + index + " " + Call(card, "getCardName") + " -> " + where);

		// Press on the card, drag up and over, release on the target: one frame each.
		Camera cam = GameObject.Find("MainUICamera").GetComponent<Camera>();
		Vector3 sFrom = cam.WorldToScreenPoint(from);
		Vector3 sTo = cam.WorldToScreenPoint(to);
		Vector3 sUp = cam.WorldToScreenPoint(new Vector3(from.x, 300f, 0f));
		Touch(new Vector3(sFrom.x, sFrom.y, 0f), true);
		Touch(new Vector3(sUp.x, sUp.y, 0f), true);
		Touch(new Vector3(sTo.x, sTo.y, 0f), true);
		Touch(new Vector3(sTo.x, sTo.y, 0f), false);
		Step();

		if (arts)
			SwitchPanel(1);
	}

	// The world point the card is dropped on.
	static bool Target(object data, object card, string[] words, out Vector3 to, out string where)
	{
		to = Vector3.zero;
		string type = (string)Call(card, "getCardType");
		string kind = words.Length > 1 ? words[1] : Default(data, card, type);
		int n = kind == "lane" ? 3 : 0;
		if (words.Length > 2)
			int.TryParse(words[2], out n);
		float x = float.NaN;
		if (words.Length > 2 && kind == "field")
			float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
		if (words.Length > 3)
			float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
		where = kind + (words.Length > 2 ? " " + words[2] : "");

		object input = Component("InputManager", "InputManager");
		switch (kind) {
		case "lane":
			Array lanes = (Array)Get(input, "_LineZone");
			if (n < 0 || n >= lanes.Length) {
				Console.WriteLine("? lanes are 0.." + (lanes.Length - 1));
				return false;
			}
			// A sign lands where it is dropped: by default just in front of the player's main.
			float laneX = float.IsNaN(x) ? ((Vector3)Call(Get(data, "_MainSummon"), "getPosition")).x + 100f : x;
			to = new Vector3(laneX, ((Component)lanes.GetValue(n)).transform.position.y, 0f);
			return true;
		case "wp":
		case "charge":
			to = ((Collider2D)Get(input, "_WpChargeZone")).bounds.center;
			return true;
		case "field":
		case "spell":
			to = ((Collider2D)Get(input, "_SpellCardZone")).bounds.center;
			if (!float.IsNaN(x))
				to.x = x;
			return true;
		case "enemy":
		case "ally":
		case "icon":
			IList units = (IList)Get(data, kind == "enemy" ? "_Enemy" : "_Summon");
			if (n < 0 || n >= units.Count) {
				Console.WriteLine("? no " + kind + " " + n + " (" + units.Count + " on the field)");
				return false;
			}
			Collider2D col = (Collider2D)Call(units[n], kind == "icon" ? "getIconCollider" : "getUnitCollider");
			if (col == null) {
				Console.WriteLine("? " + kind + " " + n + " has nothing to drop on");
				return false;
			}
			to = col.bounds.center;
			return true;
		}
		Console.WriteLine("? target: lane <n> [x] | wp | field [x] | enemy <n> | ally <n> | icon <n>");
		return false;
	}

	// Sign: the middle lane. Spell: its first fitting unit, else the field.
	static string Default(object data, object card, string type)
	{
		if (type == "sign")
			return "lane";
		if ((string)Call(card, "getTargetType") == "target") {
			string side = (string)Call(card, "getAllyType") == "ally" ? "ally" : "enemy";
			if (((IList)Get(data, side == "ally" ? "_Summon" : "_Enemy")).Count > 0)
				return side;
		}
		return "field";
	}

	static void SwitchPanel(int panel)
	{
		GameObject manager = GameObject.Find("IngameManager");
		if (manager == null) {
			Console.WriteLine("? no battle scene");
			return;
		}
		manager.SendMessage("SwitchCardPanel", panel, SendMessageOptions.DontRequireReceiver);
	}

	static void Touch(Vector3 screen, bool held)
	{
		Input.SetMouse(screen, held);
		Step();
	}

	static void Step()
	{
		EngineHost.Step(FrameTime);
	}

	// ---- What the battle shows -----------------------------------------------------------------

	static string Describe()
	{
		object data = InGameData();
		if (data == null)
			return "? no battle data\n";
		StringBuilder sb = new StringBuilder("--- battle ---\n");
		sb.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} time {2:0.0}s  WP {3:0.0}/{4}  arts {5:0.00}/{6}  enemy WP {7:0.0} arts {8:0.00}{9}\n",
			Get(data, "_BattleType"), State(data), Get(data, "_fLocalTime"),
			Get(data, "_fCurrentMana"), Get(data, "_nMaxMana"),
			(float)Get(data, "_fCurrentArts") / 10000f, (int)Get(data, "_nMaxArts") / 10000,
			Get(data, "_fEnemyMana"), (float)Get(data, "_fEnemyArts") / 10000f,
			(bool)Get(data, "_bGamePause") ? "  PAUSED" : "");
		sb.Append("main   ").Append(Unit(Get(data, "_MainSummon"))).Append('\n');
		sb.Append("enemy  ").Append(Unit(Get(data, "_MainEnemy"))).Append('\n');
		Cards(sb, "card", (IList)Get(data, "_Card"));
		Cards(sb, "arts", (IList)Get(data, "_ArtsCard"));
		Units(sb, "ally", (IList)Get(data, "_Summon"));
		Units(sb, "enemy", (IList)Get(data, "_Enemy"));
		sb.AppendFormat("deck {0}  AI deck {1}  AI hand {2}\n", ((IList)Get(data, "_CardList")).Count,
			((IList)Get(data, "_AIDeckList")).Count, ((IList)Get(data, "_AIFieldList")).Count);
		return sb.Append("---\n").ToString();
	}

	static void Cards(StringBuilder sb, string name, IList cards)
	{
		for (int i = 0; i < cards.Count; i++) {
			object c = cards[i];
			string type = (string)Call(c, "getCardType");
			sb.AppendFormat("{0} {1}: {2} {3} {4} cost {5}{6}{7}\n", name, i, type, Call(c, "getIndex"), Call(c, "getCardName"),
				Call(c, "getCardCost"), type == "sign" ? "" : " " + Call(c, "getTargetType") + "/" + Call(c, "getAllyType"),
				(bool)Call(c, "IsActive") ? "" : " (not ready)");
		}
	}

	static void Units(StringBuilder sb, string name, IList units)
	{
		for (int i = 0; i < units.Count; i++)
			sb.AppendFormat("{0} {1}: {2} line {3}\n", name, i, Unit(units[i]), Call(units[i], "getLine"));
	}

	static string Unit(object unit)
	{
		if (unit == null)
			return "-";
		Vector3 p = (Vector3)Call(unit, "getLocalPosition");
		return string.Format(CultureInfo.InvariantCulture, "{0} hp {1:0} x {2:0} {3}", Call(unit, "getUnitName"), Call(unit, "getHp"), p.x,
			Motion((int)Call(unit, "getState")));
	}

	static string Motion(int state)
	{
		string[] names = { "idle", "move", "attack", "double", "damage", "skill", "buff", "die", "intro" };
		return state >= 0 && state < names.Length ? names[state] : state.ToString();
	}

	// ---- Reflection on the game's classes ------------------------------------------------------

	static object InGameData()
	{
		Type t = GameType("SelectorData");
		PropertyInfo p = t != null ? t.GetProperty("InGameData", Members) : null;
		return p != null ? p.GetValue(null, null) : null;
	}

	static string State(object data)
	{
		return Get(data, "_GameState").ToString();
	}

	static object Component(string objectName, string component)
	{
		GameObject go = GameObject.Find(objectName);
		return go != null ? go.GetComponent(component) : null;
	}

	static Type GameType(string name)
	{
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
			Type t = a.GetType(name);
			if (t != null)
				return t;
		}
		return null;
	}

	static object Get(object o, string member)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(member, Members | BindingFlags.DeclaredOnly);
			if (f != null)
				return f.GetValue(o);
			PropertyInfo p = t.GetProperty(member, Members | BindingFlags.DeclaredOnly);
			if (p != null)
				return p.GetValue(o, null);
		}
		throw new MissingMemberException(o.GetType().Name, member);
	}

	static object Call(object o, string method, params object[] args)
	{
		MethodInfo m = o.GetType().GetMethod(method, Members, null, Array.ConvertAll(args, a => a.GetType()), null);
		if (m == null)
			throw new MissingMethodException(o.GetType().Name, method);
		return m.Invoke(o, args);
	}
}
