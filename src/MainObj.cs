/// <summary>
/// A Master subclass whose Start and Update methods are empty.
/// </summary>
public class MainObj : Master
{
	public MainObj()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
