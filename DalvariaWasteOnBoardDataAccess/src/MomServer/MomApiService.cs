using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.MomServer
{
	/// <remarks/>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name = "MomApiPort", Namespace = "http://schemas.example/mobile/service")]
	public class MomApiService : System.Web.Services.Protocols.SoapHttpClientProtocol
	{
		public MomApiService()
		{
		}

		public MomApiService(string url)
		{
			this.Url = url;
		}

		/// <remarks/>
		public event RegisterLogCompletedEventHandler RegisterLogCompleted;

		/// <remarks/>
		public event RegisterErrorCompletedEventHandler RegisterErrorCompleted;

		/// <remarks/>
		public event RegisterFeedbackCompletedEventHandler RegisterFeedbackCompleted;

		private SendOrPostCallback AuthenticateIosDeviceOperationCompleted;
		private SendOrPostCallback CreateDeviceOperationCompleted;
		private SendOrPostCallback RegisterLogOperationCompleted;
		private SendOrPostCallback RegisterErrorOperationCompleted;
		private SendOrPostCallback RegisterFeedbackOperationCompleted;
		private SendOrPostCallback RetrieveStickyAlertsOperationCompleted;

		/// <remarks/>
		public event AuthenticateIosDeviceCompletedEventHandler AuthenticateIosDeviceCompleted;

		/// <remarks/>
		public event CreateDeviceCompletedEventHandler CreateDeviceCompleted;

		/// <remarks/>
		public event RetrieveStickyAlertsCompletedEventHandler RetrieveStickyAlertsCompleted;

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/mobile/service/MomApi/AuthenticateIosDevice", RequestNamespace = "http://schemas.example/mobile/service", ResponseNamespace = "http://schemas.example/mobile/service", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public IosSessionInformation AuthenticateIosDevice(IosDeviceInformation deviceInformation)
		{
			object[] results = this.Invoke("AuthenticateIosDevice", new object[] { deviceInformation });
			return ((IosSessionInformation)(results[0]));
		}

		/// <remarks/>
		// ReSharper disable InconsistentNaming
		public void AuthenticateIosDeviceAsync(IosDeviceInformation deviceInformation)
		{
			AuthenticateIosDeviceAsync(deviceInformation, null);
		}

		/// <remarks/>
		public void AuthenticateIosDeviceAsync(IosDeviceInformation deviceInformation, object userState)
		{
			if (AuthenticateIosDeviceOperationCompleted == null)
				AuthenticateIosDeviceOperationCompleted = OnAuthenticateIosDeviceCompleted;
			InvokeAsync("AuthenticateIosDevice", new object[] { deviceInformation }, AuthenticateIosDeviceOperationCompleted, userState);
		}

		private void OnAuthenticateIosDeviceCompleted(object arg)
		{
			var invokeArgs = (InvokeCompletedEventArgs)arg;
			AuthenticateIosDeviceCompleted?.Invoke(this, new AuthenticateIosDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}

		/// <summary>
		/// The operation CreateDeviceAsync invokes: a new device of the server, its id the answer.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/mobile/service/MomApi/CreateDevice", RequestNamespace = "http://schemas.example/mobile/service", ResponseNamespace = "http://schemas.example/mobile/service", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string CreateDevice(string serverId, string label)
		{
			object[] results = this.Invoke("CreateDevice", new object[] { serverId, label });
			return ((string)(results[0]));
		}

		/// <remarks/>
		public void CreateDeviceAsync(string serverId, string label)
		{
			CreateDeviceAsync(serverId, label, null);
		}

		/// <remarks/>
		public void CreateDeviceAsync(string serverId, string label, object userState)
		{
			if (CreateDeviceOperationCompleted == null)
				CreateDeviceOperationCompleted = OnCreateDeviceCompleted;
			InvokeAsync("CreateDevice", new object[] { serverId, label }, CreateDeviceOperationCompleted, userState);
		}

		private void OnCreateDeviceCompleted(object arg)
		{
			var invokeArgs = (InvokeCompletedEventArgs)arg;
			CreateDeviceCompleted?.Invoke(this, new CreateDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/mobile/service/MomApi/RegisterLog", RequestNamespace = "http://schemas.example/mobile/service", ResponseNamespace = "http://schemas.example/mobile/service", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void RegisterLog(string deviceId, [System.Xml.Serialization.XmlElementAttribute("logs")] LogLine[] logs)
		{
			this.Invoke("RegisterLog", new object[] { deviceId, logs });
		}

		/// <remarks/>
		public void EndRegisterLog(IAsyncResult asyncResult)
		{
			this.EndInvoke(asyncResult);
		}

		/// <remarks/>
		public void RegisterLogAsync(string deviceId, LogLine[] logs)
		{
			RegisterLogAsync(deviceId, logs, null);
		}

		/// <remarks/>
		public void RegisterLogAsync(string deviceId, LogLine[] logs, object userState)
		{
			if (RegisterLogOperationCompleted == null)
				RegisterLogOperationCompleted = OnRegisterLogCompleted;
			InvokeAsync("RegisterLog", new object[] { deviceId, logs }, RegisterLogOperationCompleted, userState);
		}

		private void OnRegisterLogCompleted(object arg)
		{
			var invokeArgs = (InvokeCompletedEventArgs)arg;
			RegisterLogCompleted?.Invoke(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/mobile/service/MomApi/RegisterError", RequestNamespace = "http://schemas.example/mobile/service", ResponseNamespace = "http://schemas.example/mobile/service", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void RegisterError(string deviceId, System.DateTime created, string message, string type, [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)] string stackTrace)
		{
			this.Invoke("RegisterError", new object[] { deviceId, created, message, type, stackTrace });
		}

		/// <remarks/>
		public void EndRegisterError(IAsyncResult asyncResult)
		{
			this.EndInvoke(asyncResult);
		}

		/// <remarks/>
		public void RegisterErrorAsync(string deviceId, System.DateTime created, string message, string type, string stackTrace)
		{
			RegisterErrorAsync(deviceId, created, message, type, stackTrace, null);
		}

		/// <remarks/>
		public void RegisterErrorAsync(string deviceId, System.DateTime created, string message, string type, string stackTrace, object userState)
		{
			if (RegisterErrorOperationCompleted == null)
				RegisterErrorOperationCompleted = OnRegisterErrorCompleted;
			InvokeAsync("RegisterError", new object[] { deviceId, created, message, type, stackTrace }, RegisterErrorOperationCompleted, userState);
		}

		private void OnRegisterErrorCompleted(object arg)
		{
			var invokeArgs = (InvokeCompletedEventArgs)arg;
			RegisterErrorCompleted?.Invoke(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/mobile/service/MomApi/RegisterFeedback", RequestNamespace = "http://schemas.example/mobile/service", ResponseNamespace = "http://schemas.example/mobile/service", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void RegisterFeedback(string deviceId, string comment, FeedbackRating rating)
		{
			this.Invoke("RegisterFeedback", new object[] { deviceId, comment, rating });
		}

		/// <remarks/>
		public void EndRegisterFeedback(IAsyncResult asyncResult)
		{
			this.EndInvoke(asyncResult);
		}

		/// <remarks/>
		public void RegisterFeedbackAsync(string deviceId, string comment, FeedbackRating rating)
		{
			RegisterFeedbackAsync(deviceId, comment, rating, null);
		}

		/// <remarks/>
		public void RegisterFeedbackAsync(string deviceId, string comment, FeedbackRating rating, object userState)
		{
			if (RegisterFeedbackOperationCompleted == null)
				RegisterFeedbackOperationCompleted = OnRegisterFeedbackCompleted;
			InvokeAsync("RegisterFeedback", new object[] { deviceId, comment, rating }, RegisterFeedbackOperationCompleted, userState);
		}

		private void OnRegisterFeedbackCompleted(object arg)
		{
			var invokeArgs = (InvokeCompletedEventArgs)arg;
			RegisterFeedbackCompleted?.Invoke(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/mobile/service/MomApi/RetrieveStickyAlerts", RequestNamespace = "http://schemas.example/mobile/service", ResponseNamespace = "http://schemas.example/mobile/service", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("alerts")]
		public StickyAlert[] RetrieveStickyAlerts(string deviceId)
		{
			object[] results = this.Invoke("RetrieveStickyAlerts", new object[] { deviceId });
			return ((StickyAlert[])(results[0]));
		}

		/// <remarks/>
		public void RetrieveStickyAlertsAsync(string deviceId)
		{
			RetrieveStickyAlertsAsync(deviceId, null);
		}

		/// <remarks/>
		public void RetrieveStickyAlertsAsync(string deviceId, object userState)
		{
			if (RetrieveStickyAlertsOperationCompleted == null)
				RetrieveStickyAlertsOperationCompleted = OnRetrieveStickyAlertsCompleted;
			InvokeAsync("RetrieveStickyAlerts", new object[] { deviceId }, RetrieveStickyAlertsOperationCompleted, userState);
		}

		private void OnRetrieveStickyAlertsCompleted(object arg)
		{
			var invokeArgs = (InvokeCompletedEventArgs)arg;
			RetrieveStickyAlertsCompleted?.Invoke(this, new RetrieveStickyAlertsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
		// ReSharper restore InconsistentNaming
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.example/mobile/service")]
	public class IosDeviceInformation
	{
		/// <remarks/>
		public ApplicationType ApplicationType;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ApplicationTypeSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string ApplicationVersion;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string ApplicationIdentifier;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string DeviceId;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string SystemId;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string DriverId;

		/// <remarks/>
		public bool MaintenancePerformed;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MaintenancePerformedSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string Password;

		/// <remarks/>
		public System.DateTime RunDate;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RunDateSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string TruckNumber;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string OsVersion;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string DeviceModel;
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.example/mobile/service")]
	public class IosSessionInformation
	{
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string SessionKey;

		/// <remarks/>
		public IosSessionRejectReason RejectReason;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RejectReasonSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public IosUpgradeInformation Upgrade;

		/// <remarks/>
		public bool UpgradeRequired;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UpgradeRequiredSpecified;

		/// <remarks/>
		public bool UploadPreviousSessionRequired;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UploadPreviousSessionRequiredSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string VehicleRegistration;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Settings")]
		public Setting[] Settings;
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.example/mobile/service")]
	public class IosUpgradeInformation
	{
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Files", IsNullable = true)]
		public string[] Files;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string Script;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string Version;
	}
	// ReSharper restore InconsistentNaming

	/// <remarks/>
	public delegate void AuthenticateIosDeviceCompletedEventHandler(object sender, AuthenticateIosDeviceCompletedEventArgs e);

	/// <summary>
	/// The answer of AuthenticateIosDevice: the session the server opened for this device.
	/// </summary>
	public class AuthenticateIosDeviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

		private readonly object[] results;

		internal AuthenticateIosDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
				base(exception, cancelled, userState) {
			this.results = results;
		}

		/// <remarks/>
		public IosSessionInformation Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((IosSessionInformation)(this.results[0]));
			}
		}
	}

	/// <remarks/>
	public delegate void CreateDeviceCompletedEventHandler(object sender, CreateDeviceCompletedEventArgs e);

	/// <summary>
	/// The answer of CreateDevice: the id the server gave the new device.
	/// </summary>
	public class CreateDeviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

		private readonly object[] results;

		internal CreateDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
				base(exception, cancelled, userState) {
			this.results = results;
		}

		/// <remarks/>
		public string Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	/// <remarks/>
	public delegate void RetrieveStickyAlertsCompletedEventHandler(object sender, RetrieveStickyAlertsCompletedEventArgs e);

	/// <summary>
	/// The answer of RetrieveStickyAlerts: the alerts that stay on the device's screen.
	/// </summary>
	public class RetrieveStickyAlertsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

		private readonly object[] results;

		internal RetrieveStickyAlertsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
				base(exception, cancelled, userState) {
			this.results = results;
		}

		/// <remarks/>
		public StickyAlert[] Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((StickyAlert[])(this.results[0]));
			}
		}
	}
}
