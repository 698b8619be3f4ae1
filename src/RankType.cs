/// <summary>
/// Sent as the Ranking request's page offset; the infinite battle list starts at page 0.
/// </summary>
public enum RankType
{
	INFINITE_BATTLE = 0,
}
