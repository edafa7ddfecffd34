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
}
