using System;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
    /// <summary>
    /// Entry reported at a tip site: the weight ticket of the disposal. Reporting one ends the
    /// current waste disposal (Session.ReportVIR).
    /// </summary>
    [Serializable]
    public class TipForm : BaseVir
    {
        public string WeightTicket { get; set; }

        public override string Question { get { return "Weight ticket number?"; } }

        public override string Answer { get { return WeightTicket; } }

        public override BaseKind Kind { get { return BaseKind.Vir; } }

        public override bool IsValid()
        {
            return !string.IsNullOrEmpty(WeightTicket);
        }
    }

    /// <summary>
    /// Whether a job needs the vehicle inspection: every job the truck still works does; a job
    /// taken off the truck (removed, reassigned, rejected) is exempted.
    /// </summary>
    public class VirJobExempted
    {
        readonly Job _job;

        public VirJobExempted(Job job)
        {
            _job = job;
        }

        public bool IsVirCompulsory
        {
            get
            {
                return _job.JobStatus != JobStatus.RemovedByDispatcher && _job.JobStatus != JobStatus.ReassignedToOtherTruck
                    && _job.JobStatus != JobStatus.Rejected;
            }
        }
    }
}
