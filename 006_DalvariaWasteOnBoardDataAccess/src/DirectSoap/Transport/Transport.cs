using Dalvaria.WasteOnBoard.DataAccess.ClearMobile;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.BravoZaLicenseManagement;
using Dalvaria.WasteOnBoard.DataAccess.Helpers;
using PolylineEncoder.Pcl.Net;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.Model.Login;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport
{
    internal static class Transport
    {
        #region Properties

        /// <summary>
        /// Both endpoints are relative paths with the adapter method in the query string, so a host
        /// must be put in front of them.
        /// </summary>
        private const string RestAuthenticateUrl = "/rest/clear/adapter?p=cmom.authenticate";
        private const string RestRequestUrl = "/rest/clear/adapter?p=cmom.postqueue";

        #endregion
    }
}
