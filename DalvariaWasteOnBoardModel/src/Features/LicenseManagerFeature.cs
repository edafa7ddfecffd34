namespace Dalvaria.WasteOnBoard.Model.Features
{
    /// <summary>
    /// Base for features supplied by a license manager: the licence session it makes checks the
    /// device's licence.
    /// </summary>
    public abstract class LicenseManagerFeature : IFeature
    {
        protected LicenseManagerFeature()
        {
        }

        /// <summary>
        /// A licence session for the device and system; onResponse hears each refusal.
        /// </summary>
        public abstract ILicenseSession CreateSession(string deviceId, string systemId, string applicationVersion, System.Action<LicenseVerificationFailedEventArgs> onResponse);

        #region IFeature Members

        public Feature Kind { get { return Feature.LicenseManager; } }

        #endregion
    }
}
