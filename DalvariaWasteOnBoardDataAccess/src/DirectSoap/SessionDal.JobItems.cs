using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// What the driver adds on a job, as its DCS messages: a picture or a voice note as a raw file
	/// (its bytes), a note and a misc charge as remarks on the job's order line, the extra waste entered as the
	/// extra waste message, an instruction of the driver's as
	/// an instruction message, the customer's signature as the signature message, and a job made on
	/// the device as a request for a new order. Each item is sent once.
	/// </summary>
	public partial class SessionDal
	{
		/// <summary>
		/// By job number: the pictures sent (by id), the count of notes and misc charges sent, and the
		/// driver's instructions as last sent (title and text).
		/// </summary>
		private readonly Dictionary<string, HashSet<long>> m_sentPictures = new Dictionary<string, HashSet<long>>();
		private readonly Dictionary<string, int> m_sentNotes = new Dictionary<string, int>();
		private readonly Dictionary<string, int> m_sentMiscCharges = new Dictionary<string, int>();
		private readonly Dictionary<string, List<string>> m_sentInstructions = new Dictionary<string, List<string>>();
		private readonly Dictionary<string, double> m_sentExtraWaste = new Dictionary<string, double>();

		private static T Sent<T>(Dictionary<string, T> sent, Job job) where T : new()
		{
			T value;
			if (!sent.TryGetValue(job.JobNumber ?? "", out value))
				sent[job.JobNumber ?? ""] = value = new T();
			return value;
		}

		private RemarkMessage JobRemark(Job job, string type, string remark)
		{
			var line = OrderLineOf(job);
			return new RemarkMessage
			{
				RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
				OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference, Shift = ShiftCode,
				RemarkType = type, Remark = remark, Time = DateTime.Now
			};
		}

		/// <summary>
		/// Queues what was added on the job since it was last reported.
		/// </summary>
		private void ReportJobItems(Job job)
		{
			var line = OrderLineOf(job);
			var pictures = Sent(m_sentPictures, job);
			foreach (var picture in job.Pictures.Where(p => p.Id.HasValue && !pictures.Contains(p.Id.Value)).ToList())
			{
				Queue(new RawFileMessage
				{
					RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
					OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference, Time = DateTime.Now,
					FileName = picture.FileName, Type = RawFileType.Image,
					Data = picture.Data ?? (File.Exists(picture.LocalFilename) ? File.ReadAllBytes(picture.LocalFilename) : null)
				});
				pictures.Add(picture.Id.Value);
			}

			// notes and voice notes, the oldest first; a voice note's data is its sound file
			var notes = job.Logs.Where(l => l.DataType == JobLogActivityType.Note || l.DataType == JobLogActivityType.Voice).Reverse().ToList();
			for (int i = Sent(m_sentNotes, job); i < notes.Count; i++)
			{
				var file = notes[i].Data as string;
				if (notes[i].DataType == JobLogActivityType.Note)
					Queue(JobRemark(job, "NOTE", notes[i].Message));
				else if (File.Exists(file))
					Queue(new RawFileMessage
					{
						RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
						OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference, Time = notes[i].EventTime,
						FileName = Path.GetFileName(file), Type = RawFileType.Other, Data = File.ReadAllBytes(file)
					});
			}
			m_sentNotes[job.JobNumber ?? ""] = notes.Count;

			var charges = job.MiscCharges ?? new List<Model.MiscCharge.MiscChargeItem>();
			for (int i = Sent(m_sentMiscCharges, job); i < charges.Count; i++)
				Queue(JobRemark(job, "MISC_CHARGE", charges[i].Description + " " + charges[i].TotalAmount.ToString("0.00", CultureInfo.InvariantCulture)));
			m_sentMiscCharges[job.JobNumber ?? ""] = charges.Count;

			double extraWaste;
			if (job.ExtraWaste != (m_sentExtraWaste.TryGetValue(job.JobNumber ?? "", out extraWaste) ? extraWaste : 0))
				Queue(new ExtraWasteMessage
				{
					RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
					Time = DateTime.Now, ExtraWaste = (decimal)job.ExtraWaste
				});
			m_sentExtraWaste[job.JobNumber ?? ""] = job.ExtraWaste;

			ReportDriversInstructions(job);
		}

		/// <summary>
		/// The driver's own instructions (the device's id) that are new or changed go out; one that
		/// is gone is told as a remark.
		/// </summary>
		private void ReportDriversInstructions(Job job)
		{
			var line = OrderLineOf(job);
			var sent = Sent(m_sentInstructions, job);
			var now = job.Instructions.Where(i => i.InstructionId == Session.MobileKeyIdInstruction).ToList();
			var keys = now.Select(i => i.Section + "\n" + i.Description).ToList();
			foreach (var gone in sent.Where(k => !keys.Contains(k)).ToList())
			{
				Queue(JobRemark(job, "INSTRUCTION_DELETED", gone.Replace("\n", ": ")));
				sent.Remove(gone);
			}
			for (int i = 0; i < now.Count; i++)
			{
				if (sent.Contains(keys[i]))
					continue;
				Queue(new SendInstructionMessage
				{
					RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
					OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference,
					InstructionUniqueIdReference = now[i].InstructionId, Title = now[i].Section, InstructionDetail = now[i].Description, Time = DateTime.Now
				});
				sent.Add(keys[i]);
			}
		}

		/// <summary>
		/// The session's code lists are those of the day's orders: the services their lines ask for,
		/// their waste and their lines' containers. Each list begins with the empty code, as the back
		/// office's lists do (where a form shows its prompt).
		/// </summary>
		private void LoadCodeLists()
		{
			if (Session == null)
				return;
			List<OrderInformation> orders;
			lock (Lock)
				orders = Orders.Values.ToList();
			var lines = orders.SelectMany(o => o.Jobs).Select(j => j.OrderDetail).Where(l => l != null).ToList();
			Func<IEnumerable<string>, List<Code>> codes = texts => new[] { new Code("", "") }
				.Concat(texts.Where(t => !string.IsNullOrEmpty(t)).Distinct().OrderBy(t => t).Select(t => new Code(t, t))).ToList();
			Session.ServiceTypes = codes(lines.Select(l => l.ProductDescription)).Select(c => new ServiceType(c.Id, c.Description, ServiceTypeType.Unknown)).ToList();
			Session.WasteTypes = codes(orders.Select(o => o.Order == null ? null : o.Order.WasteDescription));
			Session.BinTypes = codes(lines.Select(l => l.ContainerDescription));
			// The lines' containers are the standard bin types; the empty code is none.
			Session.BinTypes.ForEach(c => c.ExtraInfo["Standard"] = c.Id == "" ? "false" : "true");
		}

		/// <summary>
		/// The customer's signature on the job: the name printed, when, and the strokes (x,y pairs
		/// as fractions of the pad, a stroke a ';') as its remarks.
		/// </summary>
		public void ReportSignature(Job job)
		{
			var line = OrderLineOf(job);
			var strokes = job.Signature == null || job.Signature.Lines == null ? null : string.Join(";", job.Signature.Lines.Select(stroke =>
				string.Join(",", stroke.Select(p => ((float)p.X).ToString(CultureInfo.InvariantCulture) + "," + ((float)p.Y).ToString(CultureInfo.InvariantCulture)))));
			Queue(new SignatureMessage
			{
				RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
				SignatureTime = DateTime.Now, SignatureName = job.SignatureStr, Remarks = strokes
			});
		}

		/// <summary>
		/// A job made on the device: the back office is asked at once for a new order at its place
		/// (coordinates in millionths of a degree, X the longitude) on the route being driven, with
		/// the customer, address and service as a remark. The error tells when it could not be asked.
		/// </summary>
		public void CreateNewJob(Job job, out Exception error)
		{
			error = null;
			var located = !double.IsNaN(job.GeoLatitude) && !double.IsNaN(job.GeoLongitude);
			var request = new RequestNewOrderMessage
			{
				XCoord = located ? (int?)Math.Round(job.GeoLongitude * 1e6) : null,
				YCoord = located ? (int?)Math.Round(job.GeoLatitude * 1e6) : null,
				RouteCode = Session == null || Session.CurrentRoute == null ? null : Session.CurrentRoute.Number,
				RequestTime = DateTime.Now,
				DRIVER1 = Session == null || Session.LoginInfo == null ? null : Session.LoginInfo.DriverId
			};
			var what = string.Join(", ", new[] { job.CustName, job.CustAddress1, job.CustCity, job.ServiceType == null ? null : job.ServiceType.Description }
				.Where(s => !string.IsNullOrEmpty(s)));
			if (!SendNow(request, JobRemark(job, "NEW_ORDER", what)))
				error = new InvalidOperationException("The back office could not be asked for the new job.");
		}
	}
}
