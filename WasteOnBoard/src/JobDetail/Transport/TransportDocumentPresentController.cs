using System;
using System.IO;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.EBA;
using WasteOnBoard.RouteDetail;

namespace WasteOnBoard.JobDetail.Transport
{
	/// <summary>
	/// Shows a transport document for a job, or for a route's waste processor with the processor's pin:
	/// its report (EbaReport.html filled by the report builder) and the button that switches the
	/// document on or off.
	/// </summary>
	public class TransportDocumentPresentController : EbaDetailController
	{
		UIWebView m_report;
		UIBarButtonItem m_btnActivate;

		public TransportDocumentPresentController(EbaInfo info) : base(info)
		{
		}

		public Job CurrentJob { get; set; }

		public Session Session { get; set; }

		public bool IsWasteProcessor { get; set; }

		public BusinessPinAnnotation ProcessorPin { get; set; }

		Session CurrentSession => Session ?? AppDelegateCommon.SharedInstance.Session;

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			Title = TextConstants.GetText("Transport document");
			m_report = new UIWebView(View.Bounds);
			View.AddSubview(m_report);
			m_btnActivate = new UIBarButtonItem("", UIBarButtonItemStyle.Plain, (s, e) => Activate());
			NavigationItem.RightBarButtonItem = m_btnActivate;
			UpdateReport();
		}

		/// <summary>
		/// The document may not be switched off while the job being worked on is started.
		/// </summary>
		void Activate()
		{
			if (Info.IsActive && CurrentSession?.SelectedJob?.JobStatus == JobStatus.Processing)
			{
				AppDelegateCommon.SharedInstance.ShowAlert(TextConstants.Label.Warning, TextConstants.GetText("The document stays active while the job is started."), TextConstants.Label.Done);
				return;
			}
			Info.DeOrActivate();
			UpdateReport();
		}

		void UpdateReport()
		{
			m_btnActivate.Title = TextConstants.GetText(Info.IsActive ? "Deactivate" : "Activate");
			var template = File.ReadAllText(NSBundle.MainBundle.PathForResource("EbaReport", "html"));
			var html = new EbaReportHtmlBuilder { Session = CurrentSession, Job = CurrentJob }.Build(template, Info);
			m_report.LoadHtmlString(html, null);
		}
	}
}
