/*
 * Defines the update-check feature: a subclass supplies GetLatestVersion, whose UpdateCheckResult
 * carries the latest version and a URL, and every instance reports Kind as UpdateCheck.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.Features
{
    /// <summary>
    /// Base for features that ask for the latest available app version.
    /// </summary>
    public abstract class UpdateCheckFeature : IFeature
    {
        public abstract UpdateCheckResult GetLatestVersion();

        protected UpdateCheckFeature()
        {
        }

        #region IFeature Members

        public Feature Kind { get { return Feature.UpdateCheck; } }

        #endregion
    }

    /// <summary>
    /// Version and Url are fixed by the constructor; only ForceUpdate can change afterwards, and it
    /// starts false.
    /// </summary>
    public class UpdateCheckResult
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _version;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _url;

        /// <summary>
        /// Neither argument is checked, so null values pass straight through to Version and Url.
        /// </summary>
        public UpdateCheckResult(string version, string url)
        {
            Version = version;
            Url = url;
        }

        public string Version
        {
            get
            {
                return _version;
            }
            private set
            {
                _version = value;
            }
        }

        /// <summary>
        /// The new version must be installed before the app may be used.
        /// </summary>
        public bool ForceUpdate { get; set; }

        public string Url
        {
            get
            {
                return _url;
            }
            private set
            {
                _url = value;
            }
        }
    }
}
