using System;
using System.Collections.Generic;
using System.Globalization;

namespace WasteOnBoard.Tip
{
	/// <summary>
	/// Weights are stored in kilograms and shown in the driver's preferred unit.
	/// </summary>
	public static class WeightConvert
	{
		static readonly Dictionary<string, decimal> KgPerUnit = new Dictionary<string, decimal>
		{
			{ "kg", 1m }, { "t", 1000m }, { "lb", 0.45359237m },
		};

		/// <summary>One of "kg", "t" or "lb".</summary>
		public static string PreferedWeightUnits { get; set; } = "kg";

		public static string GetPreferedWeightUnits()
		{
			return PreferedWeightUnits;
		}

		/// <summary>A weight in kilograms as text in the preferred unit.</summary>
		public static string GetWeightValue(float kg)
		{
			return ((decimal)kg / KgPerUnit[PreferedWeightUnits]).ToString("0.##", CultureInfo.CurrentCulture);
		}

		/// <summary>A weight in the preferred unit turned into kilograms for storing.</summary>
		public static decimal ToSaveWeight(decimal value)
		{
			return value * KgPerUnit[PreferedWeightUnits];
		}
	}
}
