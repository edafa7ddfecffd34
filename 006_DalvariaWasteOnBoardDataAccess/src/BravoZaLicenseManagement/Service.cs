using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.BravoZaLicenseManagement
{
	/// <remarks/>
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[WebServiceBinding(Name = "BasicHttpBinding_IService", Namespace = "http://schemas.licensing.example/portal/license-management/v1")]
	public class Service : SoapHttpClientProtocol
	{
		private SendOrPostCallback VerifyLicenseOperationCompleted;

		/// <remarks/>
		public Service()
		{
		}

		/// <remarks/>
		public Service(string url)
		{
		}

		/// <remarks/>
		public event VerifyLicenseCompletedEventHandler VerifyLicenseCompleted;

		/// <remarks/>
		public void VerifyLicenseAsync(string deviceId, string systemId, string applicationType, string applicationVersion, string extraInformation)
		{
		}

		/// <remarks/>
		public void VerifyLicenseAsync(string deviceId, string systemId, string applicationType, string applicationVersion, string extraInformation, object userState)
		{
		}

		private void OnVerifyLicenseCompleted(object arg)
		{
		}
	}

	public delegate void VerifyLicenseCompletedEventHandler(object sender, VerifyLicenseCompletedEventArgs e);

	/// <summary>
	/// The answer of VerifyLicense, handed to the VerifyLicenseCompleted handlers.
	/// </summary>
	public class VerifyLicenseCompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly object[] results;

		internal VerifyLicenseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public ServiceResult Result
		{
			get
			{
				RaiseExceptionIfNecessary();
				return (ServiceResult)results[0];
			}
		}
	}

	/// <remarks/>
	[GeneratedCode("System.Xml", "4.0.30319.17020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.datacontract.org/2004/07/USH.Domain.Services.LicenseManagement.V1")]
	public class ServiceResult
	{
		/// <remarks/>
		[XmlElement(IsNullable = true)]
		public DateTime? LeaseExpiresUtc;

		/// <remarks/>
		[XmlIgnore]
		public bool LeaseExpiresUtcSpecified;

		/// <remarks/>
		[XmlElement(DataType = "int", IsNullable = true)]
		public int? LeaseLifetimeSeconds;

		/// <remarks/>
		[XmlIgnore]
		public bool LeaseLifetimeSecondsSpecified;

		/// <remarks/>
		public ServiceResultType Type;

		/// <remarks/>
		[XmlIgnore]
		public bool TypeSpecified;
	}
}
