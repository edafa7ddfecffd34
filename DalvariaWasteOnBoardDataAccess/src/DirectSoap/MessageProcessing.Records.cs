using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Container = Dalvaria.WasteOnBoard.Model.ContainerRegistration.Container;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// What the routes, orders and order lines tell of the records of the run: the disposal site
	/// (a tip site, with the waste flow as its waste type, weighed in kg), the transport document
	/// of the waste flow, the containers of an order line and its gully; and the run's
	/// questionnaire, depots and fuel stations that come with the shift's acceptance.
	/// </summary>
	public static partial class MessageProcessing
	{
		/// <summary>
		/// The order line's product action: a container taken on the truck, set off it, or both.
		/// </summary>
		private static readonly Dictionary<string, ContainerRegistrationType> ContainerActions = new Dictionary<string, ContainerRegistrationType>(StringComparer.OrdinalIgnoreCase)
		{
			{ "ON", ContainerRegistrationType.PickUp }, { "OFF", ContainerRegistrationType.Delivery }, { "EXCHANGE", ContainerRegistrationType.ExchangePickupAndDelivery }
		};

		private const string GullyEquipment = "GULLY";

		/// <summary>
		/// The disposal site, where internal ("I") or external ("E") disposal goes.
		/// </summary>
		private static LocationType DisposalLocation(string internalExternal)
		{
			return internalExternal == "I" ? LocationType.Internal : internalExternal == "E" ? LocationType.External : LocationType.Undefined;
		}

		/// <summary>
		/// The tip site of that name and address, as known from an earlier route or order, else a
		/// new one numbered after the last; it takes the waste flow as one of its waste types.
		/// </summary>
		private static TipSite TipSiteOf(SessionDal dal, string name, string address, string city, string wasteFlow, string wasteDescription, string internalExternal)
		{
			var full = string.Join(", ", new[] { address, city }.Where(p => !string.IsNullOrEmpty(p)));
			var site = dal.Routes.SelectMany(r => r.TipSites).Concat(dal.Orders.Values.Where(o => o.TipSites != null).SelectMany(o => o.TipSites))
				.FirstOrDefault(s => s.Name == name && s.Address == full);
			if (site == null)
			{
				site = new TipSite(full, name) { Id = ++_lastTipSiteVendorNumber, InternalDisposal = DisposalLocation(internalExternal) };
				site.VendorNumber = site.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			if (!string.IsNullOrEmpty(wasteFlow) && !site.WasteTypeUoms.Any(u => u.WasteTypeCode == wasteFlow))
				site.WasteTypeUoms.Add(new TipSiteWasteTypeUom(site) { WasteTypeCode = wasteFlow, WasteTypeDesc = wasteDescription, UOM = "kg", SiteNum = site.VendorNumber });
			return site;
		}

		/// <summary>
		/// The transport document of a waste flow: its number is the waste flow number.
		/// </summary>
		private static EbaData DocumentOf(string wasteFlow, string wasteDescription)
		{
			return new EbaData { DocumentNumber = wasteFlow, WasteFlowNumber = wasteFlow, WasteDescription = wasteDescription };
		}

		/// <summary>
		/// The route's disposal site and the transport document of its waste flow.
		/// </summary>
		private static void TakeRouteRecords(SessionDal dal, RouteMessage message, Route route)
		{
			route.InternalDisposal = DisposalLocation(message.DisposalInternalExternal);
			if (!string.IsNullOrEmpty(message.DisposalSite))
			{
				route.TipSite = TipSiteOf(dal, message.DisposalSite, message.DisposalSiteAddress, message.DisposalSiteCity, message.WasteFlowNumber, message.WasteDescription, message.DisposalInternalExternal);
				if (!route.TipSites.Contains(route.TipSite))
					route.TipSites.Add(route.TipSite);
			}
			if (string.IsNullOrEmpty(message.WasteFlowNumber))
				return;
			var document = new EbaInfo(dal.Session) { General = DocumentOf(message.WasteFlowNumber, message.WasteDescription), FromBackend = true };
			document.RouteId = route.RouteUniqueId;
			document.RouteCode = route.Number;
			document.RouteDescription = route.DisplayName;
			if (route.TipSite != null)
				document.UpdateTipSite(route.TipSite, dal.Session, null);
			route.EbaDocuments = route.EbaDocuments ?? new Dictionary<string, EbaInfo>();
			route.EbaDocuments[message.WasteFlowNumber] = document;
		}

		/// <summary>
		/// The order's disposal site (at the place the order navigates to it, in millionths of a
		/// degree) and its waste flow's transport document.
		/// </summary>
		private static void TakeOrderRecords(SessionDal dal, OrderMessage message, OrderInformation order)
		{
			order.InternalDisposal = DisposalLocation(message.DisposalInternalExternal);
			if (!string.IsNullOrEmpty(message.DisposalSite))
			{
				var site = TipSiteOf(dal, message.DisposalSite, message.DisposalSiteAddress, message.DisposalSiteCity, message.WasteFlowNumber, message.WasteDescription, message.DisposalInternalExternal);
				if (message.DisposalSiteNavXCoordinate.HasValue && message.DisposalSiteNavYCoordinate.HasValue)
				{
					site.Longitude = message.DisposalSiteNavXCoordinate.Value / 1e6;
					site.Latitude = message.DisposalSiteNavYCoordinate.Value / 1e6;
				}
				order.TipSites = new List<TipSite> { site };
			}
			if (!string.IsNullOrEmpty(message.WasteFlowNumber))
				order.EbaInfo = new EbaInfo(dal.Session) { General = DocumentOf(message.WasteFlowNumber, message.WasteDescription), FromBackend = true };
		}

		/// <summary>
		/// The job of an order line: its waste flow's transport document (from its customer to the
		/// order's disposal site), how it registers its container and its gully.
		/// </summary>
		private static void TakeOrderLineRecords(SessionDal dal, OrderLineMessage message, OrderInformation order, JobExtra extra, Job job)
		{
			extra.InternalDisposal = order.InternalDisposal;
			ContainerRegistrationType registration;
			job.ContainerNumber = job.ContainerNumber ?? message.ContainerNumber;
			if (message.ProductAction != null && ContainerActions.TryGetValue(message.ProductAction, out registration))
				job.ContainerRegistrationType = registration;
			if (!string.IsNullOrEmpty(message.ContainerNumber) && !extra.Containers.Exists(c => c.ContainerNumber == message.ContainerNumber))
				extra.Containers.Add(new Container
				{
					ContainerNumber = message.ContainerNumber, OrderUniqueIdReference = message.OrderUniqueIdReference, OrderLineUniqueIdRef = message.OrderLineUniqueIdReference,
					SequenceNumber = message.SequenceNumber, MenuString1 = message.ContainerDescription
				});
			if (string.Equals(message.EquipmentType, GullyEquipment, StringComparison.OrdinalIgnoreCase))
				job.Gullies = new List<Model.Gully.Gully> { new Model.Gully.Gully(job) };
			if (order.EbaInfo == null || order.Order == null)
				return;
			job.WasteFlowNumber = order.Order.WasteFlowNumber;
			extra.EbaDocument = new EbaInfo(job, dal.Session, true, order.TipSites == null ? null : order.TipSites.FirstOrDefault());
		}

		/// <summary>
		/// The questionnaire, depots and fuel stations the back office gives the run with the shift's acceptance.
		/// </summary>
		private static bool ProcessShiftAcceptance(SessionDal dal, AcceptStartShiftMessage message, JobOperationCollection operations)
		{
			if (dal.Session == null)
				return false;
			dal.Session.Depots.Clear();
			dal.Session.Depots.AddRange(message.Depots);
			dal.Session.FuelStations.Clear();
			dal.Session.FuelStations.AddRange(message.FuelStations);
			if (message.Questionnaires.Count == 0)
				return false;
			dal.Session.Questionnaires = message.Questionnaires;
			return true;
		}
	}
}
