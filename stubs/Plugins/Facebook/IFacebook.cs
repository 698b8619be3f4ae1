// Stand-in for the Facebook Unity SDK: IFacebook, the interface of a platform's implementation.
namespace Facebook
{
	public interface IFacebook
	{
		bool IsInitialized { get; }

		void Init (InitDelegate onInitComplete, string appId, bool cookie = false, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = false, HideUnityDelegate hideUnityDelegate = null);
	}
}
