using System;
using System.Xml.XPath;

namespace Dalvaria.WasteOnBoard.Model {
  /// <summary>
  /// Contact and terms fields for the operating company; all start null.
  /// </summary>
  [Serializable]
  public class CompanyInfo {
    public CompanyInfo() {
    }

    public string Name { get; set; }
    public string Address { get; set; }
    public string ZipCode { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string Country { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string Fax { get; set; }
    public string TermsAndConditions { get; set; }
    /// <summary>
    /// When the backend last recorded the truck's mileage.
    /// </summary>
    public DateTime? DateLastMileage { get; set; }
    /// <summary>
    /// The company works with active waste registration (trips, VIR).
    /// </summary>
    public bool IsActiveWaste { get; set; }
  }
}
