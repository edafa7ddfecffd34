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
}
