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
			Url = url;
		}

		/// <remarks/>
		public event VerifyLicenseCompletedEventHandler VerifyLicenseCompleted;

		/// <remarks/>
		[SoapDocumentMethod("http://schemas.licensing.example/portal/license-management/v1/IService/VerifyLicense", RequestNamespace = "http://schemas.licensing.example/portal/license-management/v1", ResponseNamespace = "http://schemas.licensing.example/portal/license-management/v1", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement(IsNullable = true)]
		public ServiceResult VerifyLicense([XmlElement(IsNullable = true)] string deviceId, [XmlElement(IsNullable = true)] string systemId, [XmlElement(IsNullable = true)] string applicationType, [XmlElement(IsNullable = true)] string applicationVersion, [XmlElement(IsNullable = true)] string extraInformation)
		{
			object[] results = Invoke("VerifyLicense", new object[] { deviceId, systemId, applicationType, applicationVersion, extraInformation });
			return (ServiceResult)results[0];
		}

		/// <remarks/>
		public void VerifyLicenseAsync(string deviceId, string systemId, string applicationType, string applicationVersion, string extraInformation)
		{
			VerifyLicenseAsync(deviceId, systemId, applicationType, applicationVersion, extraInformation, null);
		}

		/// <remarks/>
		public void VerifyLicenseAsync(string deviceId, string systemId, string applicationType, string applicationVersion, string extraInformation, object userState)
		{
			if (VerifyLicenseOperationCompleted == null)
				VerifyLicenseOperationCompleted = OnVerifyLicenseCompleted;
			InvokeAsync("VerifyLicense", new object[] { deviceId, systemId, applicationType, applicationVersion, extraInformation }, VerifyLicenseOperationCompleted, userState);
		}

		private void OnVerifyLicenseCompleted(object arg)
		{
			var handler = VerifyLicenseCompleted;
			if (handler != null)
			{
				var invokeArgs = (InvokeCompletedEventArgs)arg;
				handler(this, new VerifyLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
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
