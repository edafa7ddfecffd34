namespace sellaLinRegular
{
    public class Application
    {
        /// <summary>
        /// Main is empty, so nothing starts from here; any UIApplication start-up call must be
        /// added here.
        /// </summary>
        private static void Main(string[] args)
        {
        }
     }

        public static class Init
        {
            public static void Start()
            {
            }
        }
}
