using System;
using Dalvaria.WasteOnBoard.Model.BinTracking;

namespace WasteOnBoard
{
	/// <summary>
	/// Records what the driver does on the app's current session: here the bin movements the bin
	/// editor saves, through the session's bin manager.
	/// </summary>
	public class IAuditProvider
	{
		public static IAuditProvider SharedInstance { get; } = new IAuditProvider();

		BinManager Bins
		{
			get { return AppDelegateCommon.SharedInstance.Session.BinManager; }
		}

		/// <summary>
		/// A new movement of the bin, stamped now and with the selected job; a temporary bin
		/// becomes one of the manager's bins first.
		/// </summary>
		public void AddBinMovement(BinItem bin, BinMovement movement)
		{
			if (bin.isTemp)
			{
				bin.isTemp = false;
				Bins.AddNewBin(bin);
			}
			var job = Bins.Session.SelectedJob;
			movement.Time = DateTime.Now;
			movement.JobNumber = job == null ? null : job.JobNumber;
			movement.Id = Guid.NewGuid().ToString();
			Bins.MoveBin(bin, movement);
		}

		/// <summary>
		/// A job the driver made on the device joins the current session; a refusal is shown.
		/// </summary>
		public void AddJob(Dalvaria.WasteOnBoard.Model.Job job)
		{
			AppDelegateCommon.SharedInstance.Session.AddJob(job, added => {
				if (!added)
					AppDelegateCommon.SharedInstance.ShowAlert("Unable to Add Job", "Please try again later", "OK");
			});
		}

		/// <summary>
		/// The edited movement replaces the bin's last one.
		/// </summary>
		public void UpdateBinMovement(BinItem bin, BinMovement movement)
		{
			Bins.UndoLastMove(bin);
			Bins.MoveBin(bin, movement);
		}
	}
}
