using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.MomServer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.fleet.example/mobile/service")]
    public enum FeedbackRating {
        
        /// <remarks/>
        Positive,
        
        /// <remarks/>
        Neutral,
        
        /// <remarks/>
        Negative,
    }

    public delegate void RegisterLogCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs args);
    public delegate void RegisterFeedbackCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs args);
    public delegate void RegisterErrorCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs args);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.fleet.example/mobile/service")]
    public enum ApplicationType {
        
        /// <remarks/>
        Residential,
        
        /// <remarks/>
        Regular,
        
        /// <remarks/>
        Bulk,
        
        /// <remarks/>
        Liquid,
        
        /// <remarks/>
        Graffiti,
        
        /// <remarks/>
        Manhole,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.fleet.example/mobile/service")]
    public enum IosSessionRejectReason {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        DeviceInactive,
        
        /// <remarks/>
        InvalidApplication,
        
        /// <remarks/>
        InvalidLicense,
        
        /// <remarks/>
        InvalidRequest,
        
        /// <remarks/>
        InvalidSystemID,
        
        /// <remarks/>
        RemoteReject,
        
        /// <remarks/>
        ServerInactive,
        
        /// <remarks/>
        ServerNotSet,
        
        /// <remarks/>
        UpgradeRequired,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.fleet.example/mobile/service")]
    public enum SettingType {
        
        /// <remarks/>
        Boolean,
        
        /// <remarks/>
        Integer,
        
        /// <remarks/>
        String,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.fleet.example/mobile/service")]
    public enum StickyAlertPriority {
        
        /// <remarks/>
        High,
        
        /// <remarks/>
        Medium,
        
        /// <remarks/>
        Low,
    }

    /// <summary>
    /// A setting the server hands the device at login: its name, kind and value as text.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.fleet.example/mobile/service")]
    public class Setting {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name;
        
        /// <remarks/>
        public SettingType Type;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value;
    }

    /// <summary>
    /// One line of the device log, as RegisterLog uploads it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.fleet.example/mobile/service")]
    public class LogLine {
        
        /// <remarks/>
        public System.DateTime Created;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Level;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Source;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Message;
    }

    /// <summary>
    /// An alert that stays on the device's screen until it is dealt with.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.fleet.example/mobile/service")]
    public class StickyAlert {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Title;
        
        /// <remarks/>
        public StickyAlertPriority Priority;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrioritySpecified;
    }
}
