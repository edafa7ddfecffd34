using Foundation;
using System.CodeDom.Compiler;
using UIKit;

namespace WasteOnBoard.Home
{
    partial class HomeViewController
    {
        [Outlet]
		UIActivityIndicatorView activityLoading { get; set; }

        [Outlet]
		UIButton btnLogOff { get; set; }

        [Outlet]
		UIButton btnMoreMsg { get; set; }

        [Outlet]
		UIButton btnStart { get; set; }

        [Outlet]
		UIButton btnStatisDetail { get; set; }

        [Outlet]
		UIButton btnVehicleDefectsMore { get; set; }

        [Outlet]
		UIImageView imgMsgSectionIcon { get; set; }

        [Outlet]
		UIImageView imgTitle { get; set; }

        [Outlet]
		UIView innerView { get; set; }

        [Outlet]
		UILabel labAlphaBeta { get; set; }

        [Outlet]
		UILabel labDriverName { get; set; }

        [Outlet]
		UILabel labiOSVersion { get; set; }

        [Outlet]
		UILabel labLatestMsg { get; set; }

        [Outlet]
		UILabel labMsgSectionTitle { get; set; }

        [Outlet]
		UILabel labPlaceHolder { get; set; }

        [Outlet]
		UILabel labRegoNum { get; set; }

        [Outlet]
		UILabel labRouteNum { get; set; }

        [Outlet]
		UILabel labRunDate { get; set; }

        [Outlet]
		UILabel labServerType { get; set; }

        [Outlet]
		UILabel labShiftNum { get; set; }

        [Outlet]
		UILabel labSiteCompleted { get; set; }

        [Outlet]
		UILabel labSiteFailed { get; set; }

        [Outlet]
		UILabel labSitePending { get; set; }

        [Outlet]
		UILabel labSiteScheduled { get; set; }

        [Outlet]
		UILabel labStartTime { get; set; }

        [Outlet]
		UILabel labTotalFuelStops { get; set; }

        [Outlet]
		UILabel labTotalFuelStopsTitle { get; set; }

        [Outlet]
		UILabel labTotalTipVisits { get; set; }

        [Outlet]
		UILabel labTotalTipVisitsTitle { get; set; }

        [Outlet]
		UILabel labTotalWeightTipped { get; set; }

        [Outlet]
		UILabel labTotalWeightTippedTitle { get; set; }

        [Outlet]
		UILabel labVehicleDefectsStatus { get; set; }

        [Outlet]
		UILabel labVersion { get; set; }

        [Outlet]
		UIScrollView scrollView { get; set; }
		
        [Outlet]
		UITextField txtFinishOdometer { get; set; }
		
        [Outlet]
		UIView viewLogOff { get; set; }

        [Outlet]
		UIView viewMessages { get; set; }

        [Outlet]
		UIView viewOperations { get; set; }

        [Outlet]
		UIView viewRouteInfo { get; set; }

        [Outlet]
		UIView viewStatistics { get; set; }

        [Outlet]
		UIView viewSummary { get; set; }

        [Outlet]
		UIView viewVehicleDefects { get; set; }

        [Outlet]
		UIView viewVersion { get; set; }
		
		void ReleaseDesignerOutlets ()
		{
			if (activityLoading != null) {
				activityLoading.Dispose ();
				activityLoading = null;
			}

			if (btnLogOff != null) {
				btnLogOff.Dispose ();
				btnLogOff = null;
			}

			if (btnMoreMsg != null) {
				btnMoreMsg.Dispose ();
				btnMoreMsg = null;
			}

			if (btnStart != null) {
				btnStart.Dispose ();
				btnStart = null;
			}

			if (btnStatisDetail != null) {
				btnStatisDetail.Dispose ();
				btnStatisDetail = null;
			}

			if (btnVehicleDefectsMore != null) {
				btnVehicleDefectsMore.Dispose ();
				btnVehicleDefectsMore = null;
			}

			if (imgMsgSectionIcon != null) {
				imgMsgSectionIcon.Dispose ();
				imgMsgSectionIcon = null;
			}

			if (imgTitle != null) {
				imgTitle.Dispose ();
				imgTitle = null;
			}

			if (innerView != null) {
				innerView.Dispose ();
				innerView = null;
			}

			if (labAlphaBeta != null) {
				labAlphaBeta.Dispose ();
				labAlphaBeta = null;
			}

			if (labDriverName != null) {
				labDriverName.Dispose ();
				labDriverName = null;
			}

			if (labiOSVersion != null) {
				labiOSVersion.Dispose ();
				labiOSVersion = null;
			}

			if (labLatestMsg != null) {
				labLatestMsg.Dispose ();
				labLatestMsg = null;
			}

			if (labMsgSectionTitle != null) {
				labMsgSectionTitle.Dispose ();
				labMsgSectionTitle = null;
			}

			if (labPlaceHolder != null) {
				labPlaceHolder.Dispose ();
				labPlaceHolder = null;
			}

			if (labRegoNum != null) {
				labRegoNum.Dispose ();
				labRegoNum = null;
			}

			if (labRouteNum != null) {
				labRouteNum.Dispose ();
				labRouteNum = null;
			}

			if (labRunDate != null) {
				labRunDate.Dispose ();
				labRunDate = null;
			}

			if (labServerType != null) {
				labServerType.Dispose ();
				labServerType = null;
			}

			if (labShiftNum != null) {
				labShiftNum.Dispose ();
				labShiftNum = null;
			}

			if (labSiteCompleted != null) {
				labSiteCompleted.Dispose ();
				labSiteCompleted = null;
			}

			if (labSiteFailed != null) {
				labSiteFailed.Dispose ();
				labSiteFailed = null;
			}

			if (labSitePending != null) {
				labSitePending.Dispose ();
				labSitePending = null;
			}

			if (labSiteScheduled != null) {
				labSiteScheduled.Dispose ();
				labSiteScheduled = null;
			}

			if (labStartTime != null) {
				labStartTime.Dispose ();
				labStartTime = null;
			}

			if (labTotalFuelStops != null) {
				labTotalFuelStops.Dispose ();
				labTotalFuelStops = null;
			}

			if (labTotalFuelStopsTitle != null) {
				labTotalFuelStopsTitle.Dispose ();
				labTotalFuelStopsTitle = null;
			}

			if (labTotalTipVisits != null) {
				labTotalTipVisits.Dispose ();
				labTotalTipVisits = null;
			}

			if (labTotalTipVisitsTitle != null) {
				labTotalTipVisitsTitle.Dispose ();
				labTotalTipVisitsTitle = null;
			}

			if (labTotalWeightTipped != null) {
				labTotalWeightTipped.Dispose ();
				labTotalWeightTipped = null;
			}

			if (labTotalWeightTippedTitle != null) {
				labTotalWeightTippedTitle.Dispose ();
				labTotalWeightTippedTitle = null;
			}

			if (labVehicleDefectsStatus != null) {
				labVehicleDefectsStatus.Dispose ();
				labVehicleDefectsStatus = null;
			}
            
			if (labVersion != null) {
				labVersion.Dispose ();
				labVersion = null;
			}

			if (txtFinishOdometer != null) {
				txtFinishOdometer.Dispose ();
				txtFinishOdometer = null;
			}

			if (viewLogOff != null) {
				viewLogOff.Dispose ();
				viewLogOff = null;
			}

			if (viewMessages != null) {
				viewMessages.Dispose ();
				viewMessages = null;
			}

			if (viewOperations != null) {
				viewOperations.Dispose ();
				viewOperations = null;
			}

			if (viewRouteInfo != null) {
				viewRouteInfo.Dispose ();
				viewRouteInfo = null;
			}

			if (viewStatistics != null) {
				viewStatistics.Dispose ();
				viewStatistics = null;
			}

			if (viewSummary != null) {
				viewSummary.Dispose ();
				viewSummary = null;
			}

			if (viewVehicleDefects != null) {
				viewVehicleDefects.Dispose ();
				viewVehicleDefects = null;
			}

			if (viewVersion != null) {
				viewVersion.Dispose ();
				viewVersion = null;
			}

			if (scrollView != null) {
				scrollView.Dispose ();
				scrollView = null;
			}
		}
    }
}
