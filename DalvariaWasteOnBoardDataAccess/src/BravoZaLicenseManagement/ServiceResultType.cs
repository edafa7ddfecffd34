using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.DataAccess.BravoZaLicenseManagement
{
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/PRIBELOR.Domain.Services.LicenseManagement.V1" )]
    public enum ServiceResultType {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        UnknownError,
        
        /// <remarks/>
        InvalidDeviceId,
        
        /// <remarks/>
        InvalidApplicationType,
        
        /// <remarks/>
        SystemIdConflicts,
        
        /// <remarks/>
        DevicesExhausted,
    }
}
