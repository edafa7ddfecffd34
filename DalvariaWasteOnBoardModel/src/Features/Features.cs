

/*
 * Builds one feature object for each listed switch and exposes it as a public static field of
 * Features. Each object is a private SimpleFeature holding only its Feature kind, so code can pass
 * a switch around as an IFeature. The fields are created in the order written, during the class's
 * type initialization and before any of them is first read. None of the objects holds whether its
 * switch is on. SignatureDrawerFeature, also declared here, implements ISignatureDrawerFeature by
 * turning a signature's strokes into UTF-8 SVG markup, reading only its argument.
 */
namespace Dalvaria.WasteOnBoard.Model.Features
{
	/// <summary>
	/// Fixed set of feature switches. Each field wraps one Feature value so callers can pass or
	/// compare a feature object instead of the raw enum.
	/// </summary>
	public static class Features
	{
        /// <summary>
        /// Each instance is created once when the class is first used. Reference comparison
        /// therefore matches the same switch, as long as callers use these fields rather than
        /// making their own.
        /// </summary>
        public static readonly IFeature DisablePaymentDetails = new SimpleFeature(Feature.DisablePaymentDetails);
        /// <summary>
        /// Static field initializers all run in the order written during one type initialization,
        /// so reading any one field creates every SimpleFeature in this list.
        /// </summary>
        public static readonly IFeature DisableChecklist = new SimpleFeature(Feature.DisableChecklist);
        public static readonly IFeature DisablePickupExtra = new SimpleFeature(Feature.DisablePickupExtra);
        /// <summary>
        /// The fields are typed IFeature, so callers see only the interface and cannot reach
        /// SimpleFeature, which is private to Features.
        /// </summary>
        public static readonly IFeature DisablePickupBins = new SimpleFeature(Feature.DisablePickupBins);
        public static readonly IFeature DisableStatisticsDetails = new SimpleFeature(Feature.DisableStatisticsDetails);
        public static readonly IFeature DisableGpsTrail = new SimpleFeature(Feature.DisableGpsTrail);
        public static readonly IFeature DisableJobReorder = new SimpleFeature(Feature.DisableJobReorder);
        public static readonly IFeature DisableJobAdd = new SimpleFeature(Feature.DisableJobAdd);
        public static readonly IFeature DisableJobCopy = new SimpleFeature(Feature.DisableJobCopy);
        public static readonly IFeature DisableMessaging = new SimpleFeature(Feature.DisableMessaging);
        /// <summary>
        /// EnableSignature is built the same way as the Disable fields around it. No object here
        /// holds an on or off value, so nothing in this class reads or inverts the Enable or
        /// Disable in a name, and each object carries only its Feature kind.
        /// </summary>
        public static readonly IFeature EnableSignature = new SimpleFeature(Feature.EnableSignature);
        public static readonly IFeature DisableAlternateReferences = new SimpleFeature(Feature.DisableAlternateReferences);
        public static readonly IFeature DisablePictures = new SimpleFeature(Feature.DisablePictures);
        public static readonly IFeature DisableCreatingNotes = new SimpleFeature(Feature.DisableCreatingNotes);
        public static readonly IFeature DisableManualTimeRegistration = new SimpleFeature(Feature.DisableManualTimeRegistration);
        public static readonly IFeature InitializeJobToNotStarted = new SimpleFeature(Feature.InitializeJobToNotStarted);
        public static readonly IFeature DisableRunDateSelection = new SimpleFeature(Feature.DisableRunDateSelection);
        public static readonly IFeature HideJobNumber = new SimpleFeature(Feature.HideJobNumber);
        public static readonly IFeature HideScaleNotConnected = new SimpleFeature(Feature.HideScaleNotConnected);
        public static readonly IFeature DisableLoginPin = new SimpleFeature(Feature.DisableLoginPin);
        public static readonly IFeature AllowAlphaInDocketNumber = new SimpleFeature(Feature.AllowAlphaInDocketNumber);
        public static readonly IFeature DisableAddTipRecordWhenJobNotStarted = new SimpleFeature(Feature.DisableAddTipRecordWhenJobNotStarted);
        public static readonly IFeature SupportBreaks = new SimpleFeature(Feature.SupportBreaks);
        public static readonly IFeature ForceJobUpdate = new SimpleFeature(Feature.ForceJobUpdate);
        public static readonly IFeature WarnUnfinishedJobs = new SimpleFeature(Feature.WarnUnfinishedJobs);
        public static readonly IFeature AllowJobPause = new SimpleFeature(Feature.AllowJobPause);
        public static readonly IFeature ShowMaintenance = new SimpleFeature(Feature.ShowMaintenance);
        public static readonly IFeature AutoAcceptJob = new SimpleFeature(Feature.AutoAcceptJob);
        /// <summary>
        /// The field is AutoSHowOdo while the enum member it wraps is AutoShowOdo. C# names are
        /// case-sensitive, so a search for one spelling does not find the other, and renaming
        /// either one does not rename the other.
        /// </summary>
        public static readonly IFeature AutoSHowOdo = new SimpleFeature(Feature.AutoShowOdo);
        public static readonly IFeature DisableCalendar = new SimpleFeature(Feature.DisableCalendar);
        public static readonly IFeature DisableNav = new SimpleFeature(Feature.DisableNav);
        public static readonly IFeature StopLoginRetryOnServerError = new SimpleFeature(Feature.StopLoginRetryOnServerError);
        public static readonly IFeature AllowTrackingGa = new SimpleFeature(Feature.AllowTrackingGa);
        public static readonly IFeature EnableLoginButton = new SimpleFeature(Feature.EnableLoginButton);
        public static readonly IFeature EnablePicturesJobdetail = new SimpleFeature(Feature.EnablePicturesJobdetail);
        public static readonly IFeature ShortenDateTimeJobdetail = new SimpleFeature(Feature.ShortenDateTimeJobdetail);
        public static readonly IFeature EnableTipRecord = new SimpleFeature(Feature.EnableTipRecord);
        public static readonly IFeature ShowRegularPickup = new SimpleFeature(Feature.ShowRegularPickup);
        public static readonly IFeature EnableGetDefaultTipSite = new SimpleFeature(Feature.EnableGetDefaultTipSite);
        public static readonly IFeature EnableUiUpdate = new SimpleFeature(Feature.EnableUiUpdate);
        public static readonly IFeature ShowOnlySignature = new SimpleFeature(Feature.ShowOnlySignature);
        public static readonly IFeature DisableFillingLvl = new SimpleFeature(Feature.DisableFillingLvl);
        public static readonly IFeature ShowiOSVersion = new SimpleFeature(Feature.ShowiOSVersion);
        public static readonly IFeature AllowJobFilter = new SimpleFeature(Feature.AllowJobFilter);
        public static readonly IFeature AllowCharInDriverId = new SimpleFeature(Feature.AllowCharInDriverId);
        public static readonly IFeature HideTotalWeight = new SimpleFeature(Feature.HideTotalWeight);
        public static readonly IFeature HideAddWeight = new SimpleFeature(Feature.HideAddWeight);
        public static readonly IFeature ShowTipsOnlyInIntegers = new SimpleFeature(Feature.ShowTipsOnlyInIntegers);
        public static readonly IFeature ShowExtensiveLoginError = new SimpleFeature(Feature.ShowExtensiveLoginError);
        public static readonly IFeature CheckConnection = new SimpleFeature(Feature.CheckConnection);
        public static readonly IFeature ForceUpdateMOM = new SimpleFeature(Feature.ForceUpdateMOM);
        public static readonly IFeature DisableResumeOnValueChange = new SimpleFeature(Feature.DisableResumeOnValueChange);
        public static readonly IFeature ShowExtensiveUnknownError = new SimpleFeature(Feature.ShowExtensiveUnknownError);
        public static readonly IFeature ShowAppStoreAppleIfNavAppNotFound = new SimpleFeature(Feature.ShowAppStoreAppleIfNavAppNotFound);
        public static readonly IFeature HideFirstHeaderOfJobList = new SimpleFeature(Feature.HideFirstHeaderOfJobList);
        public static readonly IFeature UseCustomLayouts = new SimpleFeature(Feature.UseCustomLayouts);
        public static readonly IFeature UnTitledButton = new SimpleFeature(Feature.UnTitledButton);
        public static readonly IFeature CustomDorbenoXIB = new SimpleFeature(Feature.CustomDorbenoXIB);
        public static readonly IFeature NavigateBetweenJobOniPad = new SimpleFeature(Feature.NavigateBetweenJobOniPad);
        public static readonly IFeature HideLogOnNavBar = new SimpleFeature(Feature.HideLogOnNavBar);
        public static readonly IFeature CustomDorbenoText = new SimpleFeature(Feature.CustomDorbenoText);
        public static readonly IFeature ChangeSizeSegment = new SimpleFeature(Feature.ChangeSizeSegment);
        public static readonly IFeature PullRefreshListView = new SimpleFeature(Feature.PullRefreshListView);
        public static readonly IFeature AdjustHomeScreen = new SimpleFeature(Feature.AdjustHomeScreen);
        public static readonly IFeature ButtonAsImages = new SimpleFeature(Feature.ButtonAsImages);
        public static readonly IFeature ShowInfoReorderJob = new SimpleFeature(Feature.ShowInfoReorderJob);
        public static readonly IFeature EnableDisableRightScreen = new SimpleFeature(Feature.EnableDisableRightScreen);
        public static readonly IFeature DisableJobToRestart = new SimpleFeature(Feature.DisableJobToRestart);
        public static readonly IFeature SetMapCoordinates = new SimpleFeature(Feature.SetMapCoordinates);
        public static readonly IFeature JobDetailMultiInfoLines = new SimpleFeature(Feature.JobDetailMultiInfoLines);
        public static readonly IFeature AllowUpdateCheck = new SimpleFeature(Feature.AllowUpdateCheck);
        public static readonly IFeature AutoStartJobOthersToPause = new SimpleFeature(Feature.AutoStartJobOthersToPause);
        public static readonly IFeature UseDORBENOCustomViews = new SimpleFeature(Feature.UseDORBENOCustomViews);
        public static readonly IFeature AllowJobStateFilter = new SimpleFeature(Feature.AllowJobStateFilter);
        public static readonly IFeature RegisterActivity = new SimpleFeature(Feature.RegisterActivity);
        public static readonly IFeature UsePredefinedActivities = new SimpleFeature(Feature.UsePredefinedActivities);
        public static readonly IFeature DisableValidation = new SimpleFeature(Feature.DisableValidation);
        public static readonly IFeature CustomDorbenoButton = new SimpleFeature(Feature.CustomDorbenoButton);
        public static readonly IFeature CustomButton = new SimpleFeature(Feature.CustomButton);
        public static readonly IFeature ExtendVIRForm = new SimpleFeature(Feature.ExtendVIRForm);
        public static readonly IFeature AllowStartJobProcessOthers = new SimpleFeature(Feature.AllowStartJobProcessOthers);
        public static readonly IFeature AllowStartJobAndNavigation = new SimpleFeature(Feature.AllowStartJobAndNavigation);
        public static readonly IFeature MOMLogs = new SimpleFeature(Feature.MOMLogs);
        public static readonly IFeature BroadCastAlerts = new SimpleFeature(Feature.BroadCastAlerts);
        public static readonly IFeature CustomNavigationMenu = new SimpleFeature(Feature.CustomNavigationMenu);
        public static readonly IFeature MultiRoutes = new SimpleFeature(Feature.MultiRoutes);
        public static readonly IFeature AutoSelectJob = new SimpleFeature(Feature.AutoSelectJob);
        public static readonly IFeature RemoveTableView = new SimpleFeature(Feature.RemoveTableView);
        public static readonly IFeature RemoveButton = new SimpleFeature(Feature.RemoveButton);
        public static readonly IFeature UseMOMServer = new SimpleFeature(Feature.UseMOMServer);
        public static readonly IFeature DynamicFeatures = new SimpleFeature(Feature.DynamicFeatures);
        public static readonly IFeature CreateNewSessionOnRecover = new SimpleFeature(Feature.CreateNewSessionOnRecover);
        public static readonly IFeature ShowReleaseNote = new SimpleFeature(Feature.ShowReleaseNote);
        public static readonly IFeature ReOrderIfSequenceFails = new SimpleFeature(Feature.ReOrderIfSequenceFails);
        public static readonly IFeature SignatureOnMultiLines = new SimpleFeature(Feature.SignatureOnMultiLines);
        public static readonly IFeature DisableTracksView = new SimpleFeature(Feature.DisableTracksView);
        public static readonly IFeature ConfirmToCancelRoute = new SimpleFeature(Feature.ConfirmToCancelRoute);
        public static readonly IFeature ContainerRegistration = new SimpleFeature(Feature.ContainerRegistration);
        public static readonly IFeature DisableJobListState = new SimpleFeature(Feature.DisableJobListState);
        public static readonly IFeature CheckVir = new SimpleFeature(Feature.CheckVir);
        public static readonly IFeature TippingBeforeRun = new SimpleFeature(Feature.TippingBeforeRun);
        public static readonly IFeature ShowFeedbackOnHome = new SimpleFeature(Feature.ShowFeedbackOnHome);
        public static readonly IFeature EnhancedBreak = new SimpleFeature(Feature.EnhancedBreak);
        public static readonly IFeature FeedBackOnMenu = new SimpleFeature(Feature.FeedBackOnMenu);
        public static readonly IFeature EnhancedWasteDisposal = new SimpleFeature(Feature.EnhancedWasteDisposal);
        public static readonly IFeature ExpendJobdetailScreen = new SimpleFeature(Feature.ExpendJobdetailScreen);
        public static readonly IFeature DeleteDayOfInstruction = new SimpleFeature(Feature.DeleteDayOfInstruction);
        public static readonly IFeature StartRunWithNoConfirm = new SimpleFeature(Feature.StartRunWithNoConfirm);
        public static readonly IFeature SendOdoOnStartRun = new SimpleFeature(Feature.SendOdoOnStartRun);
        public static readonly IFeature AllowInstructions = new SimpleFeature(Feature.AllowInstructions);
        public static readonly IFeature CustomHeaderView = new SimpleFeature(Feature.CustomHeaderView);
        public static readonly IFeature CustomSiteTab = new SimpleFeature(Feature.CustomSiteTab);
        /// <summary>
        /// DaysOfHistoryOfSessions carries no number of days: like every field here it is a
        /// SimpleFeature, and this object gives only its Feature kind.
        /// </summary>
        public static readonly IFeature DaysOfHistoryOfSessions = new SimpleFeature(Feature.DaysOfHistoryOfSessions);
        public static readonly IFeature ShowOnlyErrorAndFatalLogs = new SimpleFeature(Feature.ShowOnlyErrorAndFatalLogs);
        public static readonly IFeature OptimizedSessionSaving = new SimpleFeature(Feature.OptimizedSessionSaving);
        public static readonly IFeature AllowDriverchange = new SimpleFeature(Feature.AllowDriverchange);
        public static readonly IFeature CheckTeamBeforeStart = new SimpleFeature(Feature.CheckTeamBeforeStart);
        public static readonly IFeature SwitchToFirstTab = new SimpleFeature(Feature.SwitchToFirstTab);
        public static readonly IFeature CustomImg = new SimpleFeature(Feature.CustomImg);
        public static readonly IFeature CustomJobDetail = new SimpleFeature(Feature.CustomJobDetail);
        public static readonly IFeature AppTextInsteadOfBackend = new SimpleFeature(Feature.AppTextInsteadOfBackend);
        public static readonly IFeature UseQuickBatch = new SimpleFeature(Feature.UseQuickBatch);
        public static readonly IFeature UseQuickBatchForChat = new SimpleFeature(Feature.UseQuickBatchForChat);
        public static readonly IFeature CheckMainDriverOnBreak = new SimpleFeature(Feature.CheckMainDriverOnBreak);
        public static readonly IFeature RemoveConfirmPopup = new SimpleFeature(Feature.RemoveConfirmPopup);
        public static readonly IFeature VirtualOdometerUnit = new SimpleFeature(Feature.VirtualOdometerUnit);
        public static readonly IFeature MarkDownCurrentJob = new SimpleFeature(Feature.MarkDownCurrentJob);
        public static readonly IFeature CheckOdoMeterOnEnd = new SimpleFeature(Feature.CheckOdoMeterOnEnd);
        public static readonly IFeature ConfirmToChangeRoute = new SimpleFeature(Feature.ConfirmToChangeRoute);
        public static readonly IFeature CustomColour = new SimpleFeature(Feature.CustomColour);
        public static readonly IFeature EnableDisposalHandledRoute = new SimpleFeature(Feature.EnableDisposalHandledRoute);
        public static readonly IFeature StartMilageOnStartRouteDummy = new SimpleFeature(Feature.StartMilageOnStartRouteDummy);
        public static readonly IFeature NoConfirmEndShift = new SimpleFeature(Feature.NoConfirmEndShift);
        public static readonly IFeature EndRoutesOnEndShift = new SimpleFeature(Feature.EndRoutesOnEndShift);
        public static readonly IFeature EnableVirtualOdoMeter = new SimpleFeature(Feature.EnableVirtualOdoMeter);
        public static readonly IFeature EnableDisposalWithoutWFN = new SimpleFeature(Feature.EnableDisposalWithoutWFN);
        public static readonly IFeature DisableSpecifiedOrderOnDisposal = new SimpleFeature(Feature.DisableSpecifiedOrderOnDisposal);
        public static readonly IFeature UseOriginalSiteNumber = new SimpleFeature(Feature.UseOriginalSiteNumber);
        public static readonly IFeature DisableVirtualOdoMeterByEndShift = new SimpleFeature(Feature.DisableVirtualOdoMeterByEndShift);
        public static readonly IFeature SeparateAddressOnJobList = new SimpleFeature(Feature.SeparateAddressOnJobList);
        public static readonly IFeature DisableStartOdoMeter = new SimpleFeature(Feature.DisableStartOdoMeter);
        public static readonly IFeature ShowMileage = new SimpleFeature(Feature.ShowMileage);
        public static readonly IFeature RouteBasedSequenceForJobs = new SimpleFeature(Feature.RouteBasedSequenceForJobs);
        public static readonly IFeature DisableAutoLock = new SimpleFeature(Feature.DisableAutoLock);
        public static readonly IFeature ExtraWaste = new SimpleFeature(Feature.ExtraWaste);
        public static readonly IFeature CancelOrdersOnLogoff = new SimpleFeature(Feature.CancelOrdersOnLogoff);
        public static readonly IFeature EnableTripRegistration = new SimpleFeature(Feature.EnableTripRegistration);
        public static readonly IFeature EnableEba = new SimpleFeature(Feature.EnableEba);
        public static readonly IFeature CustomProcessFlow = new SimpleFeature(Feature.CustomProcessFlow);
        /// <summary>
        /// LmaUrl holds no address, and CustomRegexForWeightTicket further down holds no pattern.
        /// Both are SimpleFeature objects whose Kind is the only thing they expose.
        /// </summary>
        public static readonly IFeature LmaUrl = new SimpleFeature(Feature.LmaUrl);
        public static readonly IFeature DisableBelteTec = new SimpleFeature(Feature.DisableBelteTec);
        public static readonly IFeature ConfirmToCompleteJob = new SimpleFeature(Feature.ConfirmToCompleteJob);
        public static readonly IFeature AllowChangingRouteOnDisposal = new SimpleFeature(Feature.AllowChangingRouteOnDisposal);
        public static readonly IFeature EnableManualOdometer = new SimpleFeature(Feature.EnableManualOdometer);
        public static readonly IFeature ConsecutiveManualOdoMeter = new SimpleFeature(Feature.ConsecutiveManualOdoMeter);
        public static readonly IFeature DisposalTicketRequired = new SimpleFeature(Feature.DisposalTicketRequired);
        /// <summary>
        /// Names ending in Method, such as CallMethod, InternalDisposalMethod,
        /// ContainerExchangeMethod and ProcessRouteMethod, carry no method or delegate; each is a
        /// plain SimpleFeature with a Kind.
        /// </summary>
        public static readonly IFeature CallMethod = new SimpleFeature(Feature.CallMethod);
        public static readonly IFeature StartTripRegistrationAtRun = new SimpleFeature(Feature.StartTripRegistrationAtRun);
        public static readonly IFeature EnableBoardComputerDialog = new SimpleFeature(Feature.EnableBoardComputerDialog);
        public static readonly IFeature AllowCreateEbaByData = new SimpleFeature(Feature.AllowCreateEbaByData);
        public static readonly IFeature ShowJobListSubTitle = new SimpleFeature(Feature.ShowJobListSubTitle);
        public static readonly IFeature AllowForEbaActivation = new SimpleFeature(Feature.AllowForEbaActivation);
        public static readonly IFeature EnableJobOnRouteDetail = new SimpleFeature(Feature.EnableJobOnRouteDetail);
        public static readonly IFeature EnableZeroAlerts = new SimpleFeature(Feature.EnableZeroAlerts);
        public static readonly IFeature ShowMessageOnDataError = new SimpleFeature(Feature.ShowMessageOnDataError);
        public static readonly IFeature InternalDisposalMethod = new SimpleFeature(Feature.InternalDisposalMethod);
        public static readonly IFeature CustomRegexForWeightTicket = new SimpleFeature(Feature.CustomRegexForWeightTicket);
        public static readonly IFeature RestoreCoDriverStateAfterTeamBreak = new SimpleFeature(Feature.RestoreCoDriverStateAfterTeamBreak);
        public static readonly IFeature BreakLocation = new SimpleFeature(Feature.BreakLocation);
        public static readonly IFeature AllowSpeech = new SimpleFeature(Feature.AllowSpeech);
        public static readonly IFeature ShowAlwaysRouteHeader = new SimpleFeature(Feature.ShowAlwaysRouteHeader);
        public static readonly IFeature ShowAddressName = new SimpleFeature(Feature.ShowAddressName);
        public static readonly IFeature ContainerExchangeMethod = new SimpleFeature(Feature.ContainerExchangeMethod);
        public static readonly IFeature SpeedSpeech = new SimpleFeature(Feature.SpeedSpeech);
        public static readonly IFeature ReportContainerLocation = new SimpleFeature(Feature.ReportContainerLocation);
        public static readonly IFeature ReportNettoWeight = new SimpleFeature(Feature.ReportNettoWeight);

        /// <summary>
        /// The blank line before this group changes nothing. Position in the list only fixes the
        /// order in which the objects are created, and no code here looks a field up by its
        /// position.
        /// </summary>
        public static readonly IFeature JobdetailOnScreenAlwaysOnTop = new SimpleFeature(Feature.JobdetailOnScreenAlwaysOnTop);
        public static readonly IFeature AllowDocumentsAfterClose = new SimpleFeature(Feature.AllowDocumentsAfterClose);
        public static readonly IFeature VirBasicFullTracker = new SimpleFeature(Feature.VirBasicFullTracker);
        public static readonly IFeature VirSignature = new SimpleFeature(Feature.VirSignature);
        public static readonly IFeature OrderScreenLocation = new SimpleFeature(Feature.OrderScreenLocation);
        public static readonly IFeature AutoLocation = new SimpleFeature(Feature.AutoLocation);
        public static readonly IFeature Questionnaire = new SimpleFeature(Feature.Questionnaire);
        /// <summary>
        /// CustomOrderQuestionnaire wraps Feature.CustomQuestionnaireOrder, with the last two words
        /// swapped. Code that goes from the field name to the enum name, or back, has to use the
        /// other spelling.
        /// </summary>
        public static readonly IFeature CustomOrderQuestionnaire = new SimpleFeature(Feature.CustomQuestionnaireOrder);
        public static readonly IFeature CheckJobBeforeEbaActivation = new SimpleFeature(Feature.CheckJobBeforeEbaActivation);
        public static readonly IFeature SaveLastLoginCredentials = new SimpleFeature(Feature.SaveLastLoginCredentials);
        public static readonly IFeature ScheduledJobSort = new SimpleFeature(Feature.ScheduledJobSort);
        public static readonly IFeature AllowDisableEba = new SimpleFeature(Feature.AllowDisableEba);
        public static readonly IFeature VirtualEndTime = new SimpleFeature(Feature.VirtualEndTime);
        public static readonly IFeature PreDrivenRoute = new SimpleFeature(Feature.PreDrivenRoute);
        public static readonly IFeature DriverDisplayName = new SimpleFeature(Feature.DriverDisplayName);
        public static readonly IFeature ShowTipsiteOnJobdetail = new SimpleFeature(Feature.ShowTipsiteOnJobdetail);
        public static readonly IFeature ShowLogOutOnMenu = new SimpleFeature(Feature.ShowLogOutOnMenu);
        public static readonly IFeature AllowGully = new SimpleFeature(Feature.AllowGully);
        public static readonly IFeature ShowHeaderScheduledJobs = new SimpleFeature(Feature.ShowHeaderScheduledJobs);
        public static readonly IFeature RegisterTimeForContainerExchange = new SimpleFeature(Feature.RegisterTimeForContainerExchange);
        public static readonly IFeature ShowZeroOrdersOfHousehold = new SimpleFeature(Feature.ShowZeroOrdersOfHousehold);
        public static readonly IFeature PickupAmountInDecimals = new SimpleFeature(Feature.PickupAmountInDecimals);

        /// <summary>
        /// NotificationLength and NotificationSound carry no length or sound either. Kind is their
        /// only member, set once from the Feature value passed here.
        /// </summary>
        public static readonly IFeature NotificationLength = new SimpleFeature(Feature.NotificationLength);
        public static readonly IFeature NotificationSound = new SimpleFeature(Feature.NotificationSound);
        public static readonly IFeature ProcessRouteMethod = new SimpleFeature(Feature.ProcessRouteMethod);
        public static readonly IFeature DisableOrderOnRouteDisposal = new SimpleFeature(Feature.DisableOrderOnRouteDisposal);
        /// <summary>
        /// This field has no readonly, so it can be reassigned at run time, unlike its neighbours.
        /// </summary>
        public static IFeature EndOdoMeterOnClosingRoute = new SimpleFeature(Feature.EndOdoMeterOnClosingRoute);

        /// <summary>
        /// A new switch takes one more line of this form with its Feature member. Marking it
        /// readonly keeps the reference fixed, which is what lets callers compare against these
        /// fields by reference.
        /// </summary>
        public static readonly IFeature NoMileageRequired = new SimpleFeature(Feature.NoMileageRequired);
        public static readonly IFeature FollowUpSheet = new SimpleFeature(Feature.FollowUpSheet);
		public static readonly IFeature ReportPreDeterminedRoute = new SimpleFeature(Feature.ReportPreDeterminedRoute);
		public static readonly IFeature PreDeterminedRoute = new SimpleFeature(Feature.PreDeterminedRoute);
		public static readonly IFeature DisableRefueling = new SimpleFeature(Feature.DisableRefueling);
		
		
		/// <summary>
		/// Minimal IFeature that only carries its Feature kind. It is private, so this class is the
		/// only place these instances are made.
		/// </summary>
		private class SimpleFeature : IFeature
		{
			/// <summary>
			/// Hidden in the debugger because the Kind property already shows the same value.
			/// </summary>
			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			private readonly Feature m_kind;
		
			/// <summary>
			/// Any Feature value is accepted without a check, including an integer cast to Feature
			/// that names no member, and the value is stored as given.
			/// </summary>
			public SimpleFeature(Feature kind)
			{
				m_kind = kind;
			}
		
			/// <summary>
			/// Only a getter, and m_kind is readonly, so an object's kind is fixed for its life.
			/// Two SimpleFeature objects with the same kind are still different references because
			/// no equality member is defined here, so matching by value means comparing Kind.
			/// </summary>
			public Feature Kind
			{
				get { return m_kind; }
			}
		}
	}

    /// <summary>
    /// Kind has no setter and the constructor sets nothing, so it stays at the enum's default
    /// value.
    /// </summary>
    public class SignatureDrawerFeature : ISignatureDrawerFeature
    {
        /// <summary>
        /// Besides Kind the drawer keeps no state, and DrawSignature reads only its argument, so
        /// one instance can be shared and reused for any number of signatures.
        /// </summary>
        public SignatureDrawerFeature()
        {
        }

        public Feature Kind { get; }

        /// <summary>
        /// Renders the strokes as an SVG image of the signature's size, one polyline per stroke.
        /// </summary>
        public byte[] DrawSignature(Attachment.Signature signature)
        {
            // Invariant culture keeps '.' as the decimal separator in every number written below.
            // Under a culture that uses ',', a width of 12.5 would come out as "12,5", which also
            // collides with the ',' used between x and y in the points list.
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            var svg = new System.Text.StringBuilder();
            // Width and height are converted to double before formatting so that double's
            // invariant formatting applies; for a 300 by 120 signature this writes width="300"
            // height="120".
            svg.AppendFormat(inv, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\">", (double)signature.Width, (double)signature.Height);
            // A null Lines collection is treated as no strokes, so the result is just the opening
            // and closing svg tags with the signature's size. Only this outer list is checked, so
            // each stroke inside it must be non-null for the inner loop.
            foreach (var line in signature.Lines ?? new System.Collections.Generic.List<System.Collections.Generic.List<CoreGraphics.CGPoint>>())
            {
                // fill="none" is needed because SVG fills a polyline black by default, which would
                // paint the area between the first and last points of a curved stroke. The stroke
                // width of 2 is the same for every line.
                svg.Append("<polyline fill=\"none\" stroke=\"black\" stroke-width=\"2\" points=\"");
                foreach (var point in line)
                    svg.AppendFormat(inv, "{0},{1} ", (double)point.X, (double)point.Y);
                // Closes the points attribute and the element; without the closing quote the rest
                // of the markup would be read as part of the attribute.
                svg.Append("\"/>");
            }
            // The root element is closed only after every stroke, so the bytes form one complete
            // SVG document.
            svg.Append("</svg>");
            // Encoding.UTF8.GetBytes writes no byte-order mark, so the array starts directly with
            // "<svg". Every character written here is ASCII, so each one takes one byte.
            return System.Text.Encoding.UTF8.GetBytes(svg.ToString());
        }
    }
}
