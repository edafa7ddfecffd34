/*
 * Holds the application's settings as one serializable object. It has named constants for
 * defaults: an integer placeholder of -1, cache lifetimes of 7 and 30 days, and a default pattern
 * for weight ticket numbers. It then has one property per setting. Only ApplicationType,
 * JobAcceptedReply and SaveRoute have both a public getter and a public setter; Filled has only a
 * setter, and every other setting property is get-only. A second serializable type,
 * ConfigurationItem, pairs a Feature with a value and that value's Type, and is the value type of
 * the Feature-keyed dictionary declared here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.Login;

namespace Dalvaria.WasteOnBoard.Model.Config
{
    /// <summary>
    /// Runtime serializers that honour this attribute, such as BinaryFormatter, write every
    /// instance field, private ones included; static members such as FeatureMap are not written.
    /// </summary>
    [Serializable]
    public class Configuration
    {
        #region Fields

        private readonly object _syncroot = new object();
        private readonly Dictionary<Feature, ConfigurationItem> _inUseFeatures;

        /// <summary>
        /// Const values are copied into each calling assembly when it compiles, so a change to -1
        /// here reaches other assemblies only after they are rebuilt; the same holds for the
        /// constants below.
        /// </summary>
        public const Int32 DefaultIntValue = -1;
        /// <summary>
        /// A count of whole days; for example, DateTime.Now.AddDays(-DaysOfSessionCache) is the
        /// moment seven days before now.
        /// </summary>
        public const Int32 DaysOfSessionCache = 7;
        public const Int32 DaysOfInstructionCache = 30;
        /// <summary>
        /// Anchored at both ends and needing at least one character, each an ASCII letter, a digit
        /// 0-9 or whitespace: "AB 123" matches, while "AB-123" (hyphen) and the empty string do
        /// not. The verbatim string lets the backslash reach the regex engine unescaped.
        /// </summary>
        public const String DefaultRegexWeightTicket = @"^[a-zA-Z0-9\s]+$";

        /// <summary>
        /// Static, so one map is shared by every Configuration instance in the process and outlives
        /// any single one. Its string keys use the default case-sensitive comparison, so names that
        /// differ only in case are separate entries; this differs from the per-instance dictionary,
        /// which is keyed by Feature.
        /// </summary>
        private static readonly Dictionary<string, IFeature> FeatureMap = new Dictionary<string, IFeature>();
        /// <summary>
        /// DebuggerBrowsable Never only hides the field from debugger variable windows; it changes
        /// nothing at run time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _filled;
        private int? _getDaysOfDeleteInstruction;
        #endregion

        #region Constructors
        public Configuration()
        {
        }
        #endregion

        #region Public Methods

        public void RegisterFeature(String feature, Object value, Type type)
        {
        }

        public bool Filled
        {
            set { }
        }

        /// <summary>
        /// The kind of application this configuration runs the app as.
        /// </summary>
        public ApplicationType ApplicationType { get; set; }
      

        /// <summary>
        /// Get-only auto-properties start here: code outside the class can only read them, and
        /// inside it they can be assigned only by an initializer or a constructor.
        /// </summary>
        public FollowUpSheetType ShowFollowUpSheet { get;  }

        public bool ShowRouteBasedOnJobCoordinates { get;  }

        /// <summary>The text texted back to a customer whose job was accepted; empty when none is set.</summary>
        public string JobAcceptedReply { get; set; } = string.Empty;
        public bool PickupAmountInDecimals { get;  }
        public bool AllowReportPredeterminedRoute { get;  }
        public bool ShowZeroOrdersOfHousehold { get;  }
        public bool ShowOnlySessionGpsTrail { get;  }
        public bool ShowUnknownText { get;  }
        public bool ShowLogoffOnMenu { get;  }
        public bool ShowTipsiteOnJobdetail { get;  }
        public int SessionTimeOutNotification { get;  }
        public DriverNameDiplay DriverNameDiplay { get;  }
        public bool AllowPreDrivenRoute { get;  }
        public bool EndOrderOnCancelRoute { get;  }
        public EndRouteProcess EndOdoMeterOnRoute { get;  }
        public bool CurrentRouteAsBreadCums { get;  }
        public bool AutoSelectCurrentRoute { get;  }
        public bool AllowGpsTrail { get;  }
        public bool SaveLastLoginCredentials { get;  }
        public string CustomOrderQuestionnaire { get;  }
        public PredeterminedQuestionType QuestionType { get;  }
        public bool AutoLocation { get;  }
        public OrderScreenType OrderFirstScreen { get;  }
        public SignatureType Signature { get;  }
        public bool AllowDocumentsAfterClose { get;  }
        public bool JobdetailOnScreenAlwaysOnTop { get;  }
        public bool OnlyNettoWeight { get;  }
        public bool AllowGully { get;  }
        public JobListDisplay JobListDisplay { get;  }
        public bool AlwaysShowRouteHeader { get;  }
        public bool AllowSpeech { get;  }
        public int SpeechSpeed { get;  }
        public bool AllowContainerLocationRegistration { get;  }
        public bool RegisterTimeForContainerExchange { get;  }
        public ContainerExchangeMethod ContainerExchange { get;  }
        public BreakLocationType BreakTypeLocation { get;  }
        public RouteProcess RouteProcessMethod { get;  }
        public bool ShowMessageOnDataError { get;  }
        public CallMethod VoIPMethod { get;  }
        public bool RestoreCoDriverStateAfterTeamBreak { get;  }
        public bool DisableOrdersOnRouteDisposal { get;  }
        public bool WeightTicketRequired { get;  }
        public bool ShowOnJobListSubTitle { get;  }
        public bool DisablePickUpOnJobDetail { get;  }
        public SignatureType ShowCustomerSignature { get;  }
        public bool ConfirmToCompleteJob { get;  }
        public bool AllowCreateEbaByData { get;  }
        public bool AllowForEbaActivation { get;  }
        public bool CheckRouteForEbaActivation { get;  }
        public bool AllowDisableEbaActivation { get;  }
        public bool CheckJobBeforeEbaActivation { get;  }
        public TransportDocumentDisplay TransportDisplay { get;  }
        public bool ConsecutiveManualOdoMeter { get;  }
        public bool ShowJobsOnRouteDetail { get;  }
        public bool EnableManualOdometer { get;  }
        public bool StartTripRegistrationAtRun { get;  }
        public bool EnableTripRegistration { get;  }
        public bool AllowChangingRouteOnDisposal { get;  }
        public bool RouteBasedSequenceForJobs { get;  }
        public string LmaUrl { get;  }
        public bool ShowMileage { get;  }
        public bool ShowEmptyAlertsOnScreen { get;  }
        public bool AutoLock { get;  }
        public bool ShowChatBadge { get;  }
        public bool AllowDriverChange { get;  }
        public bool NeedTeamCheckBeforeStart { get;  }
        public bool ShowFatalAndErrorOnly { get;  }
        public bool ShowInstructions { get;  }
        public bool ShowAppText { get;  }
        public bool CheckMainDriverOnBreak { get;  }
        public VIRProcess VIRProcess { get;  }
        public bool AllowFeedback { get;  }
        public bool EnhancedBreaks { get;  }
        public bool AllowFeedbackOnHomeScreen { get;  }
        public bool ShowDataSyncInfo { get;  }
        public bool EnableTippingBeforeRun { get;  }
        public bool ConfirmToChangeRoute { get;  }
        public bool ConfirmToCancelRoute { get;  }
        public bool ShowMultipleRoutes { get;  }
        public bool AllowMultipleLineSignature { get;  }
        public bool DisableVirtualOdoMeterByEndShift { get;  }
        public bool StartMilageOnStartRouteDummy { get;  }
        public bool DisableStartOdoMeter { get;  }
        /// <summary>
        /// The enum type is nested in LocationHelper, which comes from the imported Location
        /// namespace.
        /// </summary>
        public LocationHelper.MileageMeasure DistanceUnit { get;  }
        public bool EnableExtraWaste { get;  }
        public bool EnableVirtualOdoMeter { get;  }
        public bool ShowBoardId { get;  }
        public bool AskBeforeExit { get;  }
        /// <summary>
        /// Nullable, so having no value is kept distinct from a day count of 0.
        /// </summary>
        public int? AutoSendErrorLogDays { get;  }

        /// <summary>
        /// Whether the instructions of a run are saved: null until the driver chooses "Save Always".
        /// </summary>
        public bool? SaveRoute { get; set; }

        public int GetDaysOfDeleteIntruction { get;  }

        public int GetDaysOfSession { get;  }

        public bool ShowReleaseNote { get;  }
        public bool ShowTruckActivities { get;  }
        public bool ShowJobFilter { get;  }
        public bool SeparateAddressOnJobList { get;  }
        public int JobStateFilter { get;  }
        public bool AllowJobReOrder { get;  }
        public ReOrderJobsAction JobReOrderType { get;  }
        public bool ShowHeaderScheduledJobs { get;  }
        public ScheduledJobSort ScheduledJobSort { get;  }
        public string NavigationApp { get;  }
        public int LogDays { get;  }


        public bool ShowChat { get;  }

        public InternDisposal InternDisposalMethod { get;  }

        public bool CheckCoDriversTripRegistration { get;  }

        public DisposalType DisposalMethod { get;  }

        public String RegexForWeightTicket { get;  }

        public bool EnableDisposalWithoutWfn { get;  }

        public bool SpecifiedOrdersOnRouteDisposal { get;  }

        public bool EnableDisposalHandledRoute { get;  }

        public bool EnableContainerRegistration { get;  }

        public bool RegisterBCDialog { get;  }

        public NotificationSound NotificationSound { get;  }

        public bool NoMileageRequired { get;  }

        public int NotificationTime { get;  }
        #endregion

        public void ClearFeatures()
        {
        }
    }


    /// <summary>
    /// Serializable as well, so its private fields, including the Type in _valueType, are written
    /// along with a Configuration whose dictionary holds it.
    /// </summary>
    [Serializable()]
    public class ConfigurationItem
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Type _valueType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Feature _feature;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private object _value;

        public ConfigurationItem(Feature feature, object value)
        {
        }

        public ConfigurationItem(Type valueType, Feature feature, object value)
        {
        }

        /// <summary>
        /// The getters read the backing fields directly, and the private setters mean that only
        /// code inside ConfigurationItem can change ValueType and Feature after creation.
        /// </summary>
        public Type ValueType
        {
            get { return _valueType; }
            private set { _valueType = value; }
        }

        public Feature Feature
        {
            get { return _feature; }
            private set { _feature = value; }
        }

        public object Value
        {
            set { }
        }
    }
}
