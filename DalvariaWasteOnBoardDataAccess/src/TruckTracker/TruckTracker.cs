namespace Dalvaria.WasteOnBoard.DataAccess.TruckTracker {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:dalvaria-trucktracker:TruckTracker")]
    public class GetMessagesForDriver_MessagesRow {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TruckNo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="int")]
        public System.Nullable<int> DriverNo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RouteNo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MDTNo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="boolean")]
        public System.Nullable<bool> MessageOpen;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MessageType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TextMessage;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MediaType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public byte[] MediaData;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:dalvaria-trucktracker:TruckTracker")]
    public class GetTrucksData_TrucksDataRow {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TruckNo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="decimal")]
        public System.Nullable<decimal> GeocodeX;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="decimal")]
        public System.Nullable<decimal> GeocodeY;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ServCodes;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LiftType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="int")]
        public System.Nullable<int> DriverNo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DriverName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RouteNo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RFType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LogoffReason;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MDTNo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TruckStatus;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="int")]
        public System.Nullable<int> Sent;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="int")]
        public System.Nullable<int> Lifts;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="int")]
        public System.Nullable<int> Confirmed;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="int")]
        public System.Nullable<int> Fail;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="decimal")]
        public System.Nullable<decimal> Distance;
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TruckTrackerObj", Namespace="urn:dalvaria-trucktracker")]
    public class TruckTrackerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AuthenticateOperationCompleted;
        
        private System.Threading.SendOrPostCallback AuthenticateMDTOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMessagesForDriverOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTruckGPSTrailOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTrucksDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendMessageToDriversOperationCompleted;
        
        /// <remarks/>
        public event AuthenticateCompletedEventHandler AuthenticateCompleted;
        /// <remarks/>
        public event AuthenticateMDTCompletedEventHandler AuthenticateMDTCompleted;
        /// <remarks/>
        public event GetMessagesForDriverCompletedEventHandler GetMessagesForDriverCompleted;
        /// <remarks/>
        public event GetTruckGPSTrailCompletedEventHandler GetTruckGPSTrailCompleted;
        /// <remarks/>
        public event GetTrucksDataCompletedEventHandler GetTrucksDataCompleted;
        /// <remarks/>
        public event SendMessageToDriversCompletedEventHandler SendMessageToDriversCompleted;
        /// <remarks/>
        public TruckTrackerService() {
        }
        
        /// <remarks/>
        public TruckTrackerService(string url) {
            this.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:dalvaria-trucktracker/Authenticate", RequestNamespace="urn:dalvaria-trucktracker", ResponseNamespace="urn:dalvaria-trucktracker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Authenticate(string CompanyId, string Username, string Password) {
            object[] results = this.Invoke("Authenticate", new object[] {
                        CompanyId,
                        Username,
                        Password});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AuthenticateAsync(string CompanyId, string Username, string Password) {
        }
        
        /// <remarks/>
        public void AuthenticateAsync(string CompanyId, string Username, string Password, object userState) {
        }
        
        private void OnAuthenticateCompleted(object arg) {
        }
        
        /// <remarks/>
        public void AuthenticateMDTAsync(string MDTNo, System.Nullable<int> DriverID, string MobilePassword) {
        }
        
        /// <remarks/>
        public void AuthenticateMDTAsync(string MDTNo, System.Nullable<int> DriverID, string MobilePassword, object userState) {
        }
        
        private void OnAuthenticateMDTCompleted(object arg) {
        }
        
        /// <remarks/>
        public void GetMessagesForDriverAsync(string CompanyId, string Username, string Password, string TruckNum, System.Nullable<System.DateTime> StartDateTime, System.Nullable<System.DateTime> EndDateTime) {
        }
        
        /// <remarks/>
        public void GetMessagesForDriverAsync(string CompanyId, string Username, string Password, string TruckNum, System.Nullable<System.DateTime> StartDateTime, System.Nullable<System.DateTime> EndDateTime, object userState) {
        }
        
        private void OnGetMessagesForDriverCompleted(object arg) {
        }
        
        /// <remarks/>
        public void GetTruckGPSTrailAsync(string CompanyId, string Username, string Password, string TruckNo, System.Nullable<System.DateTime> StartDateTime, System.Nullable<System.DateTime> EndDateTime) {
        }
        
        /// <remarks/>
        public void GetTruckGPSTrailAsync(string CompanyId, string Username, string Password, string TruckNo, System.Nullable<System.DateTime> StartDateTime, System.Nullable<System.DateTime> EndDateTime, object userState) {
        }
        
        private void OnGetTruckGPSTrailCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:dalvaria-trucktracker/GetTrucksData", RequestNamespace="urn:dalvaria-trucktracker", ResponseNamespace="urn:dalvaria-trucktracker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetTrucksData_TrucksDataRow[] GetTrucksData(string CompanyId, string Username, string Password) {
            object[] results = this.Invoke("GetTrucksData", new object[] {
                        CompanyId,
                        Username,
                        Password});
            return ((GetTrucksData_TrucksDataRow[])(results[0]));
        }
        
        /// <remarks/>
        public void GetTrucksDataAsync(string CompanyId, string Username, string Password) {
        }
        
        /// <remarks/>
        public void GetTrucksDataAsync(string CompanyId, string Username, string Password, object userState) {
        }
        
        private void OnGetTrucksDataCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:dalvaria-trucktracker/SendMessageToDrivers", RequestNamespace="urn:dalvaria-trucktracker", ResponseNamespace="urn:dalvaria-trucktracker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendMessageToDrivers(string CompanyId, string Username, string Password, string TruckNum, string TextMessage, string MediaType, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] MediaData) {
            this.Invoke("SendMessageToDrivers", new object[] {
                        CompanyId,
                        Username,
                        Password,
                        TruckNum,
                        TextMessage,
                        MediaType,
                        MediaData});
        }
        
        /// <remarks/>
        public void SendMessageToDriversAsync(string CompanyId, string Username, string Password, string TruckNum, string TextMessage, string MediaType, byte[] MediaData) {
        }
        
        /// <remarks/>
        public void SendMessageToDriversAsync(string CompanyId, string Username, string Password, string TruckNum, string TextMessage, string MediaType, byte[] MediaData, object userState) {
        }
        
        private void OnSendMessageToDriversCompleted(object arg) {
        }
    }

    /// <remarks/>
    public delegate void AuthenticateCompletedEventHandler(object sender, AuthenticateCompletedEventArgs e);

    /// <summary>
    /// The answer of Authenticate: the session key the server hands out.
    /// </summary>
    public class AuthenticateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal AuthenticateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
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
    public delegate void AuthenticateMDTCompletedEventHandler(object sender, AuthenticateMDTCompletedEventArgs e);

    /// <summary>
    /// The answer of AuthenticateMDT: the session key the server hands out for the device.
    /// </summary>
    public class AuthenticateMDTCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal AuthenticateMDTCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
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
    public delegate void GetMessagesForDriverCompletedEventHandler(object sender, GetMessagesForDriverCompletedEventArgs e);

    /// <summary>
    /// The answer of GetMessagesForDriver: the messages sent to the truck in the time range.
    /// </summary>
    public class GetMessagesForDriverCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal GetMessagesForDriverCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public GetMessagesForDriver_MessagesRow[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetMessagesForDriver_MessagesRow[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void GetTruckGPSTrailCompletedEventHandler(object sender, GetTruckGPSTrailCompletedEventArgs e);

    /// <summary>
    /// The answer of GetTruckGPSTrail: the truck's trail in the time range as the server encodes it.
    /// </summary>
    public class GetTruckGPSTrailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal GetTruckGPSTrailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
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
    public delegate void GetTrucksDataCompletedEventHandler(object sender, GetTrucksDataCompletedEventArgs e);

    /// <summary>
    /// The answer of GetTrucksData: one row per truck of the company.
    /// </summary>
    public class GetTrucksDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal GetTrucksDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public GetTrucksData_TrucksDataRow[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetTrucksData_TrucksDataRow[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void SendMessageToDriversCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
