using System.Collections.Generic;
using System.Linq;
using CoreLocation;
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

        /// <summary>
        /// The overlay of the given jobs only, in their order: JobPolyline joins them.
        /// </summary>
        public JobListOverlay(List<Job> jobs)
        {
            JobPolyline = MKPolyline.FromCoordinates(jobs.Select(j => new CLLocationCoordinate2D(j.GeoLatitude, j.GeoLongitude)).ToArray());
        }

        /// <summary>
        /// The line through the jobs given to the constructor; null for an overlay of a job collection.
        /// </summary>
        public MKPolyline JobPolyline { get; private set; }

        public JobCollection Jobs
        {
            get { return m_jobs; }
        }
    }
}
