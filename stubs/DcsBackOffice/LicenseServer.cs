// Stand-in for the licence server: the BravoZaLicenseManagement SOAP service that DalvariaWasteOnBoardDataAccess
// DirectSoap/LicenseManagement/LicenseManagerFeature asks. It always refuses: every operation is answered
// with a ServiceResult whose Type is InvalidDeviceId (this server knows no device). It runs in the
// back-office stand-in's program, at its own path.
using System;
using System.Net;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.BravoZaLicenseManagement;

namespace DcsBackOffice
{
	public partial class BackOffice
	{
		public const string LicensePath = "/Portal/Service/LicenseManagement/V1";

		[Route(LicensePath)]
		private void LicenseManagement(HttpListenerContext context)
		{
			var envelope = ReadXml(context);
			var operation = SoapOperation(envelope);
			const ServiceResultType refusal = ServiceResultType.InvalidDeviceId;
			Print(string.Format("licence {0} of device {1}: refused, {2}", operation.Name.LocalName, Field(operation, "deviceId"), refusal));
			XNamespace ns = ((XmlTypeAttribute)Attribute.GetCustomAttribute(typeof(ServiceResult), typeof(XmlTypeAttribute))).Namespace;
			WriteSoapResult(context, envelope, operation, new XElement(ns + "Type", refusal.ToString()));
		}
	}
}
