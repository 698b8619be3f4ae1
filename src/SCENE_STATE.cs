/// <summary>
/// Sub-scene ids posted with CHANGE_SUBSCENE, which UIManager reads back with int.Parse, so these
/// are int constants (UI_SELECT_SKILL is 3).
/// </summary>
public static class SCENE_STATE
{
	public const int UI_SELECT_SKILL = (int)UICardManage.SUB_SCENE.RULIGU_SKILLSELECT;
}
