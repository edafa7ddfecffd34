using Dalvaria.WasteOnBoard.Util.Helpers;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Util.Helpers
{
    public class DataGen
    {
        /// <summary>
        /// Lock that guards the lazy creation of the single instance.
        /// </summary>
        private static readonly object Syncroot = new object();
        private static DataGen _instance;

        private DataGen()
        {
            Text = new TextDataHelper(new LorumIpsum());
        }

        public static DataGen Instance
        {
            get
            {
                // Taking the lock on every read ensures only one instance is ever created.
                lock (Syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new DataGen();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Public mutable field, set once in the constructor.
        /// </summary>
        public TextDataHelper Text;
    }
}
