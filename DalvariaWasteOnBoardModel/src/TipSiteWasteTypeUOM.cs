using System;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model
{
	///<summary>
	///Describes the unit of measure for this TipSite
	///</summary>
	[Serializable]
	public partial class TipSiteWasteTypeUom : IEquatable<TipSiteWasteTypeUom>
	{
		/// <summary>
		/// Cached hash value; every setter clears it so that it is recomputed after any field
		/// changes.
		/// </summary>
		private int? _hashCode;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _wasteTypeCode;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _wasteTypeDesc;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _uom;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _siteNum;

		/// <summary>
		/// Not serialized, so after deserialization this back reference is null until the owning
		/// site sets it again.
		/// </summary>
		[NonSerialized]
		public TipSite Site;

		/// <summary>
		/// The owning site's name, kept so that a record still names its site after a recovery.
		/// </summary>
		public readonly string SiteName;


		public string WasteTypeCode
		{
			get { return _wasteTypeCode; }
			set { _wasteTypeCode = value; _hashCode = null; }
		}

		public string WasteTypeDesc
		{
			get { return _wasteTypeDesc; }
			set { _wasteTypeDesc = value; _hashCode = null; }
		}

		public string UOM
		{
			get { return _uom; }
			set { _uom = value; _hashCode = null; }
		}

		public string SiteNum
		{
			set { _siteNum = value; _hashCode = null; }
		}

		/// <summary>
		/// Waste type, its description and the unit, as shown to the driver.
		/// </summary>
		public string FullUom
		{
			get { return string.Format("{0} {1} ({2})", _wasteTypeCode, _wasteTypeDesc, _uom).Trim(); }
		}

		/// <summary>
		/// The owning site is kept so that each unit of measure can reach its site.
		/// </summary>
		public TipSiteWasteTypeUom(TipSite site)
		{
			Site = site;
			SiteName = site?.Name;
		}

		/// <summary>
		/// Two units of measure are equal when waste type, description, unit and site are.
		/// </summary>
		public bool Equals(TipSiteWasteTypeUom other)
		{
			if (ReferenceEquals(other, null))
				return false;

			return _wasteTypeCode == other._wasteTypeCode && _wasteTypeDesc == other._wasteTypeDesc
				&& _uom == other._uom && _siteNum == other._siteNum;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as TipSiteWasteTypeUom);
		}

		public override int GetHashCode()
		{
			if (_hashCode == null)
				_hashCode = (_wasteTypeCode + "|" + _wasteTypeDesc + "|" + _uom + "|" + _siteNum).GetHashCode();
			return _hashCode.Value;
		}
	}

	///<summary>
	///Describes sites like WTPs, landfills and waste transfer stations that WOB needs to know about in addition to normal addresses
	///</summary>
	[Serializable]
	public class TipSite
	{
		/// <summary>
		/// Set to true once the address has been split into address and name, either by
		/// ExtractComponents or by SetCustomVoid.
		/// </summary>
		private bool _componentsReady;

		// vendor number
		[System.Xml.Serialization.XmlAttribute("vendor")]
		public string VendorNumber;

		// vendor number without current working site vendor number
		public string OriginalVendorNumber;

		private string _name;

		private string _address;

		public string Description;

		public string WasteTypeUomString;

		public double Latitude;

		public double Longitude;

		/// <summary>The back office's number of the site.</summary>
		public int Id;

		/// <summary>A site the office has withdrawn stays known but is not offered for new records.</summary>
		public bool Active = true;

		private readonly List<TipSiteWasteTypeUom> _siteWasteTypeUoms = new List<TipSiteWasteTypeUom>();

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private WasteDisposal.LocationType _internalDisposal;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _licenseNum;

		public TipSite()
		{
		}

		public TipSite(string address, string name)
		{
			_address = address;

			_name = name;
		}

		public WasteDisposal.LocationType InternalDisposal
		{
			set
			{
				_internalDisposal = value;
			}
		}

		/// <summary>
		/// Runs after binary deserialization and splits the stored comma-separated address into its
		/// address and name parts.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			if (_address != null && !_componentsReady)
				ExtractComponents();
		}

		/// <summary>
		/// Splits the address on commas. With four or more segments, the first three form the
		/// address and the third is also the name; for example "1 Main St, Unit 2, Suburb,
		/// Australia" gives address "1 Main St  Unit 2,  Suburb" and name " Suburb". A trailing
		/// "Australia" segment is dropped.
		/// </summary>
		private void ExtractComponents()
		{
			var segments = _address.Split(',');
			_address = segments[0];

			if (segments.Length >= 4)
			{
				_address = string.Format("{0} {1}, {2}", segments[0], segments[1], segments[2]);
				_name = segments[2];
			}
			else
			{
				// A single segment has no name, so the name becomes empty.
				if (segments.Length == 1)
				{
					_address = segments[0];
					_name = "";
				}
				// Two segments ending in the country have no name; a plain "if" is used here, so a
				// single segment still falls through harmlessly.
				if (segments.Length == 2 && segments[1].Trim() == "Australia")
				{
					_address = segments[0];
					_name = "";
				}
				else if (segments.Length == 2)
				{
					_address = segments[0];
					_name = segments[1];
				}
				else if (segments.Length == 3)
				{
					if (segments[2].Trim() == "Australia")
					{
						_address = segments[0];
						_name = segments[1];
					}
					else
					{
						_address = string.Format("{0} {1}, {2}", segments[0], segments[1], segments[2]);
						_name = "";
					}
				}
			}

			_componentsReady = true;
		}

		/// <summary>
		/// Sets a free-text address as it is, without splitting it, and leaves the name empty.
		/// </summary>
		public void SetCustomVoid(string address)
		{
			_address = address;
			_name = "";
			_componentsReady = true;
		}

		public string Name
		{
			get { return _name; }
		}

		public string Address
		{
			get { return _address; }
		}

		public List<TipSiteWasteTypeUom> WasteTypeUoms
		{
			get { return _siteWasteTypeUoms; }
		}

		public string LicenseNum
		{
			set
			{
				_licenseNum = value;
			}
        }

		/// <summary>
		/// Gives the first waste type code, or an empty string when the site has no units of
		/// measure.
		/// </summary>
		public string FirstUomStr
		{
			get
			{
				if (_siteWasteTypeUoms.Count > 0)
					return _siteWasteTypeUoms[0].WasteTypeCode;
				else
					return "";
			}
		}

		public string FullFirstOuMStr
		{
			get
			{
				if (_siteWasteTypeUoms.Count > 0)
					return _siteWasteTypeUoms[0].FullUom;
				else
					return "";
			}
		}
	}
}
