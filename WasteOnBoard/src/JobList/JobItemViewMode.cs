/*
 * Three display choices: the site alone, the site with its job, or the job alone.
 */
namespace WasteOnBoard.JobList
{
    public enum JobItemViewMode
    {
        SiteOnly,
        SiteAndJob,
        JobOnly
    }
}
