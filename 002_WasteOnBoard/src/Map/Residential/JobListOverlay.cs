using MapKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map.Residential
{
    /// <summary>
    /// Overlay holding a job collection so the painter can draw a dot per job.
    /// </summary>
    public class JobListOverlay : MKOverlay
    {
        JobCollection m_jobs;

        /// <summary>
        /// When needed is created, this overlay dispalys residences where some job was done
        /// </summary>
        /// <param name="jobs">Jobs.</param>
        public JobListOverlay(JobCollection jobs)
        {
            m_jobs = jobs;
        }

        public JobCollection Jobs
        {
            get { return m_jobs; }
        }
    }
}
