/// <summary>
/// Tween groups passed to UITweenPlayer.Play(int); 10101 is the group the other effect screens
/// play with a literal.
/// </summary>
public static class ePlaySoundType
{
	public const int PST_10101_Play_Sound_System_LevelUP = 10101;
}
