/*
 * Supplies the iOS Facebook component to the shared compiled loader base.
 */
namespace Facebook
{
    public class IOSFacebookLoader : global::FB.CompiledFacebookLoader
    {
        
        override protected IFacebook fb
        {
            get { return FBComponentFactory.GetComponent<IOSFacebook>(); }
        }
    }
}
