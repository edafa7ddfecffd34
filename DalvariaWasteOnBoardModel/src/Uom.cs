using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// A unit of measure a tip site takes; ForJob is the job number of the only job it serves, or
	/// null when it serves every job.
	/// </summary>
	[Serializable]
	public class Uom : IEquatable<Uom>
	{
		public Uom(string unitOfMeasurement, string forJob)
		{
			UnitOfMeasurement = unitOfMeasurement;
			ForJob = forJob;
		}

		public string UnitOfMeasurement { get; private set; }
		public string ForJob { get; private set; }

		public bool Equals(Uom other)
		{
			return other != null && UnitOfMeasurement == other.UnitOfMeasurement && ForJob == other.ForJob;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Uom);
		}

		public override int GetHashCode()
		{
			return (UnitOfMeasurement + "|" + ForJob).GetHashCode();
		}
	}

	/// <summary>
	/// What became of a record handed to the session to save.
	/// </summary>
	public enum RecordStatus
	{
		Saved,
		NotSaved
	}
}
