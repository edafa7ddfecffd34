#pragma warning disable 1591

namespace Dalvaria.WasteOnBoard.DataAccess.ClearMobile {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_MobileService", Namespace="http://schemas.dorbeno.nl/mobile/service")]
    public class MobileService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AuthenticateIosDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback RequestOperationCompleted;
        
        /// <remarks/>
        public MobileService() {
        }
        
        /// <remarks/>
        public MobileService(string url) {
        }
        
        /// <remarks/>
        public event AuthenticateIosDeviceCompletedEventHandler AuthenticateIosDeviceCompleted;
        
        /// <remarks/>
        public event RequestCompletedEventHandler RequestCompleted;

        /// <remarks/>
        public void AuthenticateIosDeviceAsync(IosDeviceInformation deviceInformation) {
        }
        
        /// <remarks/>
        public void AuthenticateIosDeviceAsync(IosDeviceInformation deviceInformation, object userState) {
        }
        
        private void OnAuthenticateIosDeviceCompleted(object arg) {
        }
        
        /// <remarks/>
        public void RequestAsync(string sessionKey, DCS_MESSAGESDCS_MESSAGES[] messages) {
        }
        
        /// <remarks/>
        public void RequestAsync(string sessionKey, DCS_MESSAGESDCS_MESSAGES[] messages, object userState) {
        }
        
        private void OnRequestCompleted(object arg) {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AfvalRis.Services.MobileSoapTransport")]
    public class IosDeviceInformation {
        
        /// <remarks/>
        public MomServer.ApplicationType ApplicationType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ApplicationTypeSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ApplicationVersion;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeviceId;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DriverId;
        
        /// <remarks/>
        public bool MaintenancePerformed;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaintenancePerformedSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Password;
        
        /// <remarks/>
        public System.DateTime RunDate;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RunDateSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TruckNumber;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AfvalRis.Services.MobileSoapTransport")]
    public class IosSessionInformation {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SessionKey;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string VehicleRegistration;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AfvalRis.Services.MobileSoapTransport")]
    public class IosUpgradeInformation {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] Files;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Script;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Version;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DCS_MESSAGESDCS_MESSAGES {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any;
    }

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
    public delegate void RequestCompletedEventHandler(object sender, RequestCompletedEventArgs e);

    /// <summary>
    /// The answer of Request: the messages the server hands back.
    /// </summary>
    public class RequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal RequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public DCS_MESSAGESDCS_MESSAGES[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DCS_MESSAGESDCS_MESSAGES[])(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
