// Stand-in for OpenIAB (OnePF): Options for OpenIAB.init.
namespace OnePF
{
	public class Options
	{
	}
}
