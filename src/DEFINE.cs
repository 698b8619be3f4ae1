/// <summary>
/// EPISODE_COUNT is the episodes per chapter: story stage ids number episodes (chapter - 1) * 4 +
/// episode, so a chapter has 4.
/// </summary>
public enum DEFINE
{
	EPISODE_COUNT = 4,
}
