/*
 * Tracks which bins are on the truck and which have been left off, and records each bin's
 * movements for bulk jobs. Delivery, relocation and tip-site emptying append a BinMovement through
 * MoveBin, which raises BinMovementRecordAdded; offloading adds its movement directly. Their undo
 * counterparts remove the bin's newest movement through UndoLastMove, which raises
 * BinMovementRecordRemoved, so undos have to come in reverse order of the actions they cancel. The
 * session supplies the selected job and the last waste disposal site.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model.Bulk;

#endregion

namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	[Serializable]
	public class BinManager
	{
		/// <summary>
		/// Not serialized: after deserialization this is null until the internal Session setter
		/// assigns it again, and AddNewBinToCurrentJob, OffloadBin and EmptyBinAtTipSite all read
		/// it.
		/// </summary>
		[NonSerialized]
		private Session m_session;

		/// <summary>
		/// Bins join the on-board list when added to a job and move to the off-loaded list only
		/// through OffloadBin; UndoOffloadBin moves them back.
		/// </summary>
		private BinItemCollection m_binsOnBoard;
		private BinItemCollection m_binsOffLoaded;

		#region Initialization

		public BinManager(Session session)
		{
			m_session = session;
			m_binsOnBoard = new BinItemCollection();
			m_binsOffLoaded = new BinItemCollection();
		}

		public Session Session
		{
			get { return m_session; }
			internal set { m_session = value; }
		}

		#endregion

		#region Properties

		public BinItemCollection BinsOnBoard
		{
			get { return m_binsOnBoard; }
		}

		public BinItemCollection BinsOffLoaded
		{
			get { return m_binsOffLoaded; }
		}		

		#endregion
		#region Manage Bins

		public void AddNewBin(BinItem bin)
		{
            m_binsOnBoard.Add(bin);
		}

        public void AddNewBinToCurrentJob(BinItem bin)
        {
            // The type check only guards the selected job; the call below passes it on as a plain
            // Job.
            var curJob = m_session.SelectedJob as BulkJob;
            if (curJob == null)
                throw new Exception("Cannot add bin to current job. Current job type is not bulk.");

            DoAddNewBinToJob(bin, m_session.SelectedJob);
        }

        private void DoAddNewBinToJob(BinItem bin, Job job)
        {
            // Stamps the job number on the bin before it joins the on-board list, and logs the bin
            // itself as the log's data.
            bin.AllocatedJobNumber = job.JobNumber;
            AddNewBin(bin);
            job.AddLog("Bin " + bin.SerialNum + " added to job", bin, JobLogActivityType.LocalEvent);
        }

        #region Manage bin deliveries and removals
        public void AddBinDelivery(BulkJob job, BinItem bin)
        {
            // A delivered bin is both carried on board and listed as delivered to the customer.
            DoAddNewBinToJob(bin, job);
            job.BinDeliveredToCustomer.Add(bin);
        }

        /// <summary>
        /// Records the bin's current DestinationLocation in a job log; it does not change the
        /// destination itself.
        /// </summary>
        public void SetBinDeliveryDestToJob(BinItem bin, BulkJob job)
        {
            // The bin must be a delivery bin in the job
            if (bin.Type != BulkServiceTypes.Delivery || !job.BinDeliveredToCustomer.Contains(bin))
                throw new Exception("The bin " + bin.SerialNum + " is not a delivery bin in the job.");

            job.AddLog("Destination of bin " + bin.SerialNum + " set", bin.DestinationLocation, JobLogActivityType.LocalEvent);
        }

        public void UndoSetBinDeliveryDest(BulkJob job, BinItem bin)
        {
            if (job.BinDeliveredToCustomer.Contains(bin) == false)
                return;

            // Only the most recent destination log for this bin's destination is removed (the
            // newest log is first), so earlier settings survive an undo.
            JobLog evt = job.Logs.FirstOrDefault(e => e.Data != null && e.Data == bin.DestinationLocation);
            if (evt != null)
                job.Logs.Remove(evt);
        }

		internal void CompleteBinRelocate(BulkJob job)
		{
			// A relocation job carries exactly one bin in its delivered list; zero or two bins
			// make it throw.
			if(job.BinDeliveredToCustomer.Count != 1)
				throw new Exception("This job does not have relocate bin.");

			BinItem relocateBin = job.BinDeliveredToCustomer[0];
			// The bin is put off the truck at the job's delivery location, timed at the job's
			// actual end.
			MoveBin(relocateBin, BinMovement.FinishRelocate(job.BinDeliveryItem.Location, job.BinDeliveryItem.LocationId, 
				job.JobNumber, job.Extra.ActualEndTime));
		}

		internal void UndoCompleteBinRelocate(BulkJob job)
		{
			if (job.BinDeliveredToCustomer.Count != 1)
				throw new Exception("This job does not have relocate bin.");

			BinItem relocateBin = job.BinDeliveredToCustomer[0];
			// Removes the bin's newest movement, which is the relocation only if nothing has moved
			// the bin since.
			UndoLastMove(relocateBin);
		}

        internal void CompleteBinDelivery(BulkJob job)
        {
            if (job.BinDeliveredToCustomer.Count < 1)
                throw new Exception("No bins found in job.");

            // An exception part way through leaves the bins before it already moved; bins that are
            // neither Delivery nor Relocate are passed over without a movement.
            foreach (BinItem bin in job.BinDeliveredToCustomer)
            {
                // Bins with Delivery type can be delivered to any location supported
                if (bin.Type == BulkServiceTypes.Relocate)
                    throw new Exception("Bin being relocated is not allowed to deliver.");

                // Bins with Destination specified can be delivered to their Destsination
                if (bin.Type == BulkServiceTypes.Delivery)
                {
                    if (bin.DestinationLocation == null)
                        throw new Exception(string.Format("No destination is assigned for bin {0} in job.", bin.SerialNum));


                    // Unlike a relocation, a delivery is timed at the job's actual start and
                    // carries the bin's destination notes.
                    MoveBin(bin, BinMovement.LeaveBin(bin.DestinationLocation.Location, bin.DestinationLocation.LocationId,
                        job.JobNumber,job.Extra.ActualStartTime, bin.DestinationLocationNotes));
                }
            }
        }

        public void UndoCompleteBinDelivery(BulkJob job)
        {
            // No count check: an empty list does nothing, and each Delivery bin loses its newest
            // movement.
            foreach (BinItem bin in job.BinDeliveredToCustomer)
            {
                if (bin.Type == BulkServiceTypes.Delivery)
                {
                    UndoLastMove(bin);
                }
            }
        }

        public void OffloadBin(BinItem bin, BinMovementLocation location, string locId)
        {
            // The movement is added straight to the bin rather than through MoveBin, so
            // BinMovementRecordAdded is not raised; its job number comes from the session's
            // selected job and its time from the clock.
            m_binsOnBoard.Remove(bin);
            m_binsOffLoaded.Add(bin);

            BinMovement offloadMovement = BinMovement.LeaveBin(location, locId, m_session.SelectedJob.JobNumber, DateTime.Now);
            bin.Movements.Add(offloadMovement);
        }

        public void UndoOffloadBin(BinItem bin)
        {
            m_binsOnBoard.Add(bin);
            m_binsOffLoaded.Remove(bin);
            // Reverses the list membership, then takes the bin's newest movement, expected to be
            // the offload.
            UndoLastMove(bin);
        }

        public void UndoAddBinRemoval(BulkJob job, int index)
        {
            // An index at or past the end does nothing; with two removals, index 2 returns and
            // index 1 takes the second bin.
            if (job.BinRemovedFromCustomer.Count <= index)
                return;

            BinItem bin = job.BinRemovedFromCustomer[index];
            job.BinRemovedFromCustomer.RemoveAt(index);

            // The bin goes back on board and into the delivered list, with a new log entry.
            AddBinDelivery(job, bin);
        }
        #endregion

        public void EmptyBinAtTipSite(BulkJob job)
        {
            foreach (BinItem bin in BinsOnBoard)
            {
                // Only on-board bins whose newest movement left them at this job's customer site
                // are emptied.
                if (bin.LastMovement != null && bin.LastMovement.Location == BinMovementLocation.CustomerSite &&
                    bin.LastMovement.LocationId == job.BinDeliveryItem.LocationId)
                {
                    // The tip site is the last entry of the session's waste disposal model; its
                    // vendor number becomes the location id and its name the notes.
                    var tipSite = m_session.WasteDisposalModel.Last.WasteDisposalLocation;
                    // The job number comes from the session's selected job, not from the job
                    // passed in.
                    MoveBin(bin, BinMovement.RemoveFromBin(
                            BinMovementLocation.TipSite, tipSite.VendorNumber, tipSite.Name,
                            m_session.SelectedJob.JobNumber, job.Extra.ActualStartTime));
                }
            }
        }

        public void UndoEmptyBinAtTipSite(BulkJob job)
        {
            foreach (BinItem bin in BinsOnBoard)
            {
                // Matches any on-board bin whose newest movement is at a tip site, whatever its
                // location id or job, and removes that movement.
                if (bin.LastMovement != null && bin.LastMovement.Location == BinMovementLocation.TipSite)
                {
                    UndoLastMove(bin);
                }
            }
        }

		public void MoveBin(BinItem bin, BinMovement movement)
		{
			bin.Movements.Add(movement);
			// The event reports bin.LastMovement, so it is raised only after the add.
			OnBinMovementAdded(bin);
		}

		public void UndoLastMove(BinItem bin)
		{
			// A bin with no movements is left as it is and raises no event.
			if (bin.Movements.Count <= 0)
				return;

			// The movements hold the newest first.
			BinMovement movementRemoved = bin.Movements[0];
			bin.Movements.RemoveAt(0);
			if (BinMovementRecordRemoved != null)
				OnBinMovementRemoved(bin, movementRemoved);
		}

		#region Events

		/// <summary>
		/// Handlers are not serialized, so they have to be attached again after deserialization.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<BinMovementEventArgs> BinMovementRecordAdded;

		private void OnBinMovementAdded(BinItem bin)
		{
			if (BinMovementRecordAdded != null)
				BinMovementRecordAdded(this, new BinMovementEventArgs(bin, bin.LastMovement));
		}

		[field: NonSerialized]
		public event EventHandler<BinMovementEventArgs> BinMovementRecordRemoved;

		private void OnBinMovementRemoved(BinItem bin, BinMovement movementRemoved)
		{
			if (BinMovementRecordRemoved != null)
				BinMovementRecordRemoved(this, new BinMovementEventArgs(bin, movementRemoved));
		}

		#endregion
		#endregion
	}
}
