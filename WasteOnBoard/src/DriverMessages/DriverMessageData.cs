using System;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DriverMessages
{
	/// <summary>
	/// What a reply to the dispatcher is about: the site and its jobs, when it was started and the
	/// message it answers (null for a new message).
	/// </summary>
	public class DriverMessageData
	{
		public DriverMessageData(object sender, JobSiteGroup jobSiteGroup, string jobInfo, string siteName, DateTime time, DriverMessage replyTo)
		{
			Sender = sender;
			JobSiteGroup = jobSiteGroup;
			JobInfo = jobInfo;
			SiteName = siteName;
			Time = time;
			ReplyTo = replyTo;
		}

		public object Sender { get; private set; }
		public JobSiteGroup JobSiteGroup { get; private set; }
		public string JobInfo { get; private set; }
		public string SiteName { get; private set; }
		public DateTime Time { get; private set; }
		public DriverMessage ReplyTo { get; private set; }

		/// <summary>
		/// The text sent: the site and its jobs before the driver's words.
		/// </summary>
		public string Compose(string text)
		{
			return string.IsNullOrEmpty(JobInfo) ? string.Format("{0}: {1}", SiteName, text) : string.Format("{0} ({1}): {2}", SiteName, JobInfo, text);
		}
	}
}
