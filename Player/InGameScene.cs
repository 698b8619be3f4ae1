// The engine scene "InGameScene": the battle's root objects that the code finds by name, tag or FindMaster.
using UnityEngine;

static partial class Scenes
{
	static void BuildInGame()
	{
	}
}
