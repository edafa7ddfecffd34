using System;
using System.Globalization;
using Dalvaria.WasteOnBoard.Util.Periphery;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
	/// <summary>
	/// Demonstrates weight scale support to WasteOnBoard.
	/// </summary>
	public class LoadRiteLR920Scale : Scale
	{
		private const string LogSource = "LoadRiteLR920Scale";

		public LoadRiteLR920Scale(DataProvider dataProvider) : base(dataProvider)
		{
			ScaleType = ScaleType.LoadRite920;
		}

		/// <summary>
		/// Each line is one operation of the indicator: "OPERATION SEQUENCE WEIGHT [UNIT]", the
		/// fields split by spaces or commas, e.g. "ADD 12 1250.5 kg". ADD and SUB add and take off
		/// a weight, TIMEOUT, RECALL, ST and LT are a timed-out weighing, a recalled weight, the
		/// short and the long total. A line of another form is passed over.
		/// </summary>
		protected override void OnTextReceived(string text)
		{
			base.OnTextReceived(text);
			string[] parts = text.Trim().Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			int sequence;
			float weight;
			UnitOfMessure unit = UnitOfMessure.Kg;
			if (parts.Length < 3 || parts.Length > 4
				|| !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out sequence)
				|| !float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out weight)
				|| (parts.Length == 4 && !Enum.TryParse(parts[3], true, out unit))) {
				Logger.Debug(LogSource, "Not an operation: " + text);
				return;
			}
			string operation = parts[0].ToUpperInvariant();
			var args = new WeightUpdatedEventArgs(operation, sequence, new WeightData(weight, unit));
			switch (operation) {
			case "ADD":
				Weight = args.Weight;
				OnWeightAdded(args);
				break;
			case "SUB":
				Weight = args.Weight;
				OnWeightSubtraced(args);
				break;
			case "TIMEOUT":
				TimedOut?.Invoke(this, args);
				break;
			case "RECALL":
				Recalled?.Invoke(this, args);
				break;
			case "ST":
				ShortTotal?.Invoke(this, args);
				break;
			case "LT":
				LongTotal?.Invoke(this, args);
				break;
			default:
				Logger.Debug(LogSource, "Unknown operation: " + text);
				break;
			}
		}

		/// <summary>
		/// These events are declared here in addition to the add, subtract and update events
		/// inherited from the scale.
		/// </summary>
		public event EventHandler<WeightUpdatedEventArgs> TimedOut;
		public event EventHandler<WeightUpdatedEventArgs> Recalled;
		public event EventHandler<WeightUpdatedEventArgs> ShortTotal;
		public event EventHandler<WeightUpdatedEventArgs> LongTotal;
	}
}
