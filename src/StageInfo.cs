/// <summary>
/// Pairs a stage index with a rate value, both set at construction.
/// </summary>
public class StageInfo {
	public int idx;
	public int rate;

	public StageInfo(int _idx, int _rate) {
		idx = _idx;
		rate = _rate;
	}
}
