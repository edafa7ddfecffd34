/*
 * Implements IJobExtra as a plain property bag: every property keeps what it is given, the two
 * lists start empty and are never replaced, and SetCollection does nothing. A test can therefore
 * give a job an extra part, including its actual start, end and spent times, without any data
 * store behind it.
 */
using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;

namespace WasteOnBoard.Tests.App
{
	/// <summary>
	/// A job's extra part that keeps what is set, for tests that give a job its times.
	/// </summary>
	class JobExtra : IJobExtra
	{
		public int JobSiteSequence { get; set; }
		public int JobUniqueId { get; set; }
		public int JobSiteUniqueId { get; set; }
		public int? AddresId { get; set; }
		public List<TipSite> TipSites { get; } = new List<TipSite>();
		public List<Container> Containers { get; } = new List<Container>();
		public EbaInfo EbaDocument { get; set; }
		public LocationType InternalDisposal { get; set; }
		public int? NumberOrOrders { get; set; }
		public DateTime ActualStartTime { get; set; }
		public DateTime ActualEndTime { get; set; }
		public TimeSpan ActualSpentTime { get; set; }
		public void SetCollection(IObservableCollection collection) { }
	}
}
