namespace Dalvaria.WasteOnBoard.Model.Features
{
    /// <summary>
    /// Base for features supplied by a license manager. Kind has no setter and is never assigned,
    /// so it keeps the enum default unless a subclass hides it.
    /// </summary>
    public abstract class LicenseManagerFeature : IFeature
    {
        protected LicenseManagerFeature()
        {
        }

        #region IFeature Members

        public Feature Kind { get; }

        #endregion
    }
}
