// The engine scene "InGameScene": the battle's root objects that the code finds by name, tag or FindMaster.
using System.Reflection;
using UnityEngine;

static partial class Scenes
{
	// The field, the hand and the HUD share one space: MainUICamera shows world x 0..1280 and
	// y 0..720 as the screen's pixels, so InputManager's pointer-to-world is the identity. Units
	// stand on lanes y 322..560 between x 0 (player) and 1260 (enemy); the hand sits at y 110.
	static void BuildInGame()
	{
		PlaceCamera("MainUICamera", null, 1f).AddComponent("Master");
		PlaceCamera("UnitCamera", null, 0f).AddComponent("UnitCamera");
		PlaceCamera("TopUIEffectCamera", "TopUIEffectCamera", 2f);

		// Parents of the units (MainObj: both main summons) and of what flies over them.
		PlaceRoot("MainObj", Vector3.zero, "MainObj");
		PlaceRoot("EnemyObj", Vector3.zero, "Master");
		PlaceRoot("SummonObj", Vector3.zero);
		PlaceRoot("EffectObj", Vector3.zero, "EffectObj");
		PlaceRoot("DamageScore", Vector3.zero, "Master");
		PlaceRoot("DropItem", Vector3.zero, "DropItem");

		// The hand (base and arts cards in the same place; IngameManager hides one), the summon
		// icons along the top and the minimap above them.
		PlaceRoot("CardPanel", new Vector3(590f, 110f, 0f), "CardPanel");
		PlaceRoot("CardArtsPanel", new Vector3(590f, 110f, 0f), "CardArtsPanel");
		PlaceRoot("CharIconPanel", new Vector3(330f, 660f, 0f), "CharIconPanel");
		PlaceRoot("MiniMapPanel", new Vector3(445f, 705f, 0f));

		// Views: InputManager with its zones, the Result screen (inactive until the battle ends),
		// IngameManager with the HUD, the panel buttons and the pause/continue popups.
		PlaceView("InGame/InputManager");
		GameObject result = PlaceView("InGame/Result");
		GameObject manager = PlaceView("InGame/IngameManager");
		SetField(manager, "IngameManager", "_ResultObj", result);
	}

	static GameObject PlaceCamera(string name, string tag, float depth)
	{
		GameObject go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		go.transform.position = new Vector3(640f, 360f, -1000f);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 360f;
		cam.depth = depth;
		return go;
	}

	static GameObject PlaceRoot(string name, Vector3 position, params string[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		foreach (string component in components)
			go.AddComponent(component);
		return go;
	}

	// Sets a field of a component known only by its class name.
	static void SetField(GameObject go, string component, string field, object value)
	{
		Component c = go != null ? go.GetComponent(component) : null;
		FieldInfo f = c != null ? c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
		if (f == null) {
			Debug.LogError("Scenes: no " + component + "." + field + " to set");
			return;
		}
		f.SetValue(c, value);
	}
}
