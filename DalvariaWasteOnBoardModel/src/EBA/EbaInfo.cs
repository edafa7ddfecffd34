/*
 * Holds one transport document, tied to a session and possibly to a job. The job constructor
 * copies the job number and route id, and builds the general data with the waste flow number as
 * the document number. It then looks up the route's code and description in the session, and takes
 * the consignor and origin from the job's customer. If a tip site is given, the consignee and
 * destination are taken from it. DeOrActivate flips the active flag and reports the new state and
 * identifiers to the session. ToString renders the document number with its state.
 */
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	[Serializable]
	public class EbaInfo
	{
		#region Private Variables

		private readonly string _unknownStr;
		private readonly object _syncRoot;
		/// <summary>
		/// Every constructor chains to or is the session constructor, so this is always the given
		/// session. DeOrActivate dereferences it, so a null session makes that call throw.
		/// </summary>
		private readonly Session _session;

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private Job _job;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private bool _fromBackend;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private bool _isActive;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _jobNumber;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private int _routeId;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _routeCode;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _routeDescription;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private EbaData _general;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private ConsignorParty _consigner;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private ConsigneeParty _consignee;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private EbaParty _disposer;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private CarrierParty _carrier;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private EbaLocation _originLocation;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private EbaLocation _destination;

		#endregion

		#region Constructors

		/// <summary>
		/// With only a session, the general data stays null, so DocumentNr and WfnNr return null
		/// until data is set.
		/// </summary>
		public EbaInfo (Session session)
		{
			_session = session;
		}

		public EbaInfo(Session session, Job job) : this (session)
		{
			Job = job;
		}

		/// <summary>
		/// The job must not be null because its fields are read directly. If the session has no
		/// route with the job's route id, the route id stays the job's and the code and description
		/// stay null. Without a site, the consignee and destination stay null.
		/// </summary>
		public EbaInfo (Job job, Session session, bool fromBackend, TipSite site = null) : this (session)
		{
			Job = job;
			_fromBackend = fromBackend;
			_jobNumber = job.JobNumber;
			_routeId = job.RouteId;
			_general = new EbaData {DocumentNumber = job.WasteFlowNumber, WasteFlowNumber = job.WasteFlowNumber, WasteDescription = job.WasteType};
			UpdateRouteInfo (session, job.RouteId);
			UpdateLocationOfOrigin (job);
			if (site != null)
				UpdateTipSite (site, session, job);
		}
		#endregion

		#region Properties


		public Job Job {set {_job = value;}}

		public bool FromBackend {set {_fromBackend = value;}}

		public bool IsActive {get {return _isActive;} set {_isActive = value;}}

		/// <summary>A switched-off document is one that is not active.</summary>
		public bool Deactivated {get {return !_isActive;} set {_isActive = !value;}}

		public string JobNumber {get {return _jobNumber;} set {_jobNumber = value;}}

		public int RouteId {get {return _routeId;} set {_routeId = value;}}

		public string RouteCode {get {return _routeCode;} set {_routeCode = value;}}

		public string RouteDescription {get {return _routeDescription;} set {_routeDescription = value;}}

		public EbaData General {get {return _general;} set {_general = value;}}

		/// <summary>The document number of the general data.</summary>
		public string DocumentNr {get {return _general?.DocumentNumber;} set {(_general ?? (_general = new EbaData ())).DocumentNumber = value;}}

		/// <summary>The waste flow number (WFN) of the general data.</summary>
		public string WfnNr {get {return _general?.WasteFlowNumber;}}

		public ConsignorParty Consigner {get {return _consigner;} set {_consigner = value;}}

		public ConsigneeParty Consignee {get {return _consignee;} set {_consignee = value;}}

		public EbaParty Disposer {set {_disposer = value;}}

		public CarrierParty Carrier {set {_carrier = value;}}

		public EbaLocation OriginLocation {set {_originLocation = value;}}

		public EbaLocation Destination {set {_destination = value;}}

		#endregion

		#region Private Methods

		#endregion

		#region Public Methods

		public void UpdateTipSite (TipSite site, Session session, Job job)
		{
			// The site must not be null. Its name and address become both the consignee and the
			// destination, replacing any earlier ones.
			_consignee = new ConsigneeParty {Description = site.Name, Street = site.Address};
			_destination = new EbaLocation {Description = site.Name, Street = site.Address};
			// With no job, the stored route id is looked up again, so a route added to the session
			// later can still fill in the code and description.
			UpdateRouteInfo (session, job == null ? _routeId : job.RouteId);
		}

		/// <summary>
		/// The driver switches the document on or off; the back office is told, with the job's order
		/// and order line when the document is a job's.
		/// </summary>
		public void DeOrActivate ()
		{
			// The flag is flipped before the session call, so the session receives the new state.
			_isActive = !_isActive;
			// If there is no job or no Extra, both ids are sent as 0; for example, a route
			// document sends (true, number, routeId, wfn, 0, 0).
			var extra = _job == null ? null : _job.Extra;
			_session.ActivatedEba (_isActive, DocumentNr, _routeId, WfnNr, extra == null ? 0 : extra.JobSiteUniqueId, extra == null ? 0 : extra.JobUniqueId);
		}

		/// <summary>
		/// The waste comes from the job's customer, at its address.
		/// </summary>
		public void UpdateLocationOfOrigin (Job job)
		{
			// The customer's name, first address line, zip and city fill both the consignor and
			// the origin, and each call replaces both objects.
			_consigner = new ConsignorParty {Description = job.CustName, Street = job.CustAddress1, PostalCode = job.CustZip, City = job.CustCity};
			_originLocation = new EbaLocation {Description = job.CustName, Street = job.CustAddress1, PostalCode = job.CustZip, City = job.CustCity};
		}

		public void UpdateRouteInfo (Session session, int? routeId)
		{
			// A null route id, session or route list, or an id with no match, leaves the route
			// info unchanged. Find returns the first route whose RouteUniqueId equals the id.
			var route = routeId == null ? null : session?.Routes?.Find (r => r.RouteUniqueId == routeId);
			if (route == null)
				return;
			_routeId = route.RouteUniqueId;
			_routeCode = route.Number;
			_routeDescription = route.DisplayName;
		}
		/// <summary>
		/// The document as the job shows it: its number and whether it is active.
		/// </summary>
		public override string ToString ()
		{
			// With no general data, DocumentNr is null and only the suffix remains, such as " (not
			// active)". Otherwise the result looks like "123 (active)".
			return DocumentNr + (_isActive ? " (active)" : " (not active)");
		}
		#endregion
	}
}
