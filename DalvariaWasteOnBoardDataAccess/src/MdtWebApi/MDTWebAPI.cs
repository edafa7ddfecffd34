namespace Dalvaria.WasteOnBoard.DataAccess.MdtWebApi {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:dalvaria-mdtwebapi:MDTWebAPI")]
    public class getAttachment_ttAttachmentRow {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UniqueKey;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DocName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Comment;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="decimal")]
        public System.Nullable<decimal> FileSize;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public byte[] File;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:dalvaria-mdtwebapi:MDTWebAPI")]
    public class getAttachmentList_ttAttachmentListRow {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UniqueKey;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DocName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Comment;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="decimal")]
        public System.Nullable<decimal> FileSize;
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MDTWebAPIObj", Namespace="urn:dalvaria-mdtwebapi")]
    public class MDTWebAPIService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAttachmentListOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLinkedBookingsOperationCompleted;
        
        /// <remarks/>
        public event getAttachmentCompletedEventHandler getAttachmentCompleted;
        
        /// <remarks/>
        public event getAttachmentListCompletedEventHandler getAttachmentListCompleted;
        
        /// <remarks/>
        public event getLinkedBookingsCompletedEventHandler getLinkedBookingsCompleted;
        
        /// <remarks/>
        public MDTWebAPIService() {
        }
        
        /// <remarks/>
        public MDTWebAPIService(string url) {
            this.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:dalvaria-mdtwebapi/getAttachment", RequestNamespace="urn:dalvaria-mdtwebapi", ResponseNamespace="urn:dalvaria-mdtwebapi", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public getAttachment_ttAttachmentRow[] getAttachment(string SessionKey, string AttFrom, string UniqueKey, string FileName) {
            object[] results = this.Invoke("getAttachment", new object[] {
                        SessionKey,
                        AttFrom,
                        UniqueKey,
                        FileName});
            return ((getAttachment_ttAttachmentRow[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:dalvaria-mdtwebapi/getAttachmentList", RequestNamespace="urn:dalvaria-mdtwebapi", ResponseNamespace="urn:dalvaria-mdtwebapi", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public getAttachmentList_ttAttachmentListRow[] getAttachmentList(string SessionKey, string AttFrom, string AttID) {
            object[] results = this.Invoke("getAttachmentList", new object[] {
                        SessionKey,
                        AttFrom,
                        AttID});
            return ((getAttachmentList_ttAttachmentListRow[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:dalvaria-mdtwebapi/getLinkedBookings", RequestNamespace="urn:dalvaria-mdtwebapi", ResponseNamespace="urn:dalvaria-mdtwebapi", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public getLinkedBookings_ttBookingsRow[] getLinkedBookings(string SessionKey, string BookingNo) {
            object[] results = this.Invoke("getLinkedBookings", new object[] {
                        SessionKey,
                        BookingNo});
            return ((getLinkedBookings_ttBookingsRow[])(results[0]));
        }
        
        /// <remarks/>
        public void getAttachmentAsync(string SessionKey, string AttFrom, string UniqueKey, string FileName) {
        }
        
        /// <remarks/>
        public void getAttachmentAsync(string SessionKey, string AttFrom, string UniqueKey, string FileName, object userState) {
        }
        
        private void OngetAttachmentCompleted(object arg) {
        }
        
        /// <remarks/>
        public void getAttachmentListAsync(string SessionKey, string AttFrom, string AttID) {
        }
        
        /// <remarks/>
        public void getAttachmentListAsync(string SessionKey, string AttFrom, string AttID, object userState) {
        }
        
        private void OngetAttachmentListCompleted(object arg) {
        }
        
        /// <remarks/>
        public void getLinkedBookingsAsync(string SessionKey, string BookingNo) {
        }
        
        /// <remarks/>
        public void getLinkedBookingsAsync(string SessionKey, string BookingNo, object userState) {
        }
        
        private void OngetLinkedBookingsCompleted(object arg) {
        }
    }

    /// <remarks/>
    public delegate void getAttachmentCompletedEventHandler(object sender, getAttachmentCompletedEventArgs e);

    /// <summary>
    /// The answer of getAttachment: the attachment rows, with their file content.
    /// </summary>
    public class getAttachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal getAttachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public getAttachment_ttAttachmentRow[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getAttachment_ttAttachmentRow[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void getAttachmentListCompletedEventHandler(object sender, getAttachmentListCompletedEventArgs e);

    /// <summary>
    /// The answer of getAttachmentList: the attachments stored for the booking.
    /// </summary>
    public class getAttachmentListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal getAttachmentListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public getAttachmentList_ttAttachmentListRow[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getAttachmentList_ttAttachmentListRow[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void getLinkedBookingsCompletedEventHandler(object sender, getLinkedBookingsCompletedEventArgs e);

    /// <summary>
    /// The answer of getLinkedBookings: the bookings linked to the booking asked for.
    /// </summary>
    public class getLinkedBookingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private readonly object[] results;

        internal getLinkedBookingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public getLinkedBookings_ttBookingsRow[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getLinkedBookings_ttBookingsRow[])(this.results[0]));
            }
        }
    }
}
