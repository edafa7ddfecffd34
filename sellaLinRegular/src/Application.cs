using UIKit;

namespace sellaLinRegular
{
    public class Application
    {
        /// <summary>
        /// Starts the app with the delegate registered for the device: "AppDelegateIPhone" on a
        /// phone, "AppDelegateIPad" on an iPad.
        /// </summary>
        private static void Main(string[] args)
        {
            UIApplication.Main(args, null, UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone ? "AppDelegateIPhone" : "AppDelegateIPad");
        }
     }

        public static class Init
        {
            public static void Start()
            {
            }
        }
}
