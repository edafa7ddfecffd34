using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvaria.WasteOnBoard.Util.ArmLift;
using Dalvaria.WasteOnBoard.Util.WeighingDevice;

namespace Dalvaria.WasteOnBoard.Model.Config {
    #region Cusomterized ConfigInfo Calss
    /// <summary>
    /// Marked serializable so the whole settings bundle can be stored or passed on as one object
    /// graph.
    /// </summary>
    [Serializable]
    public class ConfigBundle {
        /// <summary>
        /// Every backing field is hidden from the debugger view, so the public properties are what
        /// shows up when inspecting a bundle.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _alphaBeta;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _jobFilter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _deviceId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _serverUrl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _systemId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _momServerUrl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _serverType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _cacheOfSession;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _cacheOfInstruction;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showExceptionMessage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _scrollToHideHeader;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        GeneralInfoStyle _generalInfoSectionStyle;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showCheckListInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showMiscCharges;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showPaymentSignatureInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _allowTruckRelatedActivity;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showAdvancedVir;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showCustomerSignature;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showRegularPickup;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _allowInstructions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showPictures;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _confirmCompleteJob;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showWasteDisposal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _regularBinTrackingEnabled;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BulkBinTrackingMode _bulkBinTrackingMode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showWeightInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showSpentTimeInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _logDays;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showContainerRegistration;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _confirmToCancelRoute;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showMultipleRoutes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _allowCheckForUpdates;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _allowStartJobProcessOthers;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _allowStartJobAndNavigation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<AlternateRefSetting> _alternateRef;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _wasteUom;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _wasteLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showRelatedJobsInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showOnlineAttachmentsInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showTipRecordInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showContentMaterialInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showDangerousGoodsInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showWasteDescriptionInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showTransporterInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showConsigneeInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showSpecialEquiptmentsInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _showAdditionalHelpersInJobDetail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _allowJobStateFilter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _navigateAppUrl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _navigateAppName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _allowDriverToRejectJob;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _allowReOrderJobs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _allowAddJobs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _companyName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ArmLiftSensorSetting _armLiftSensor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ScaleSetting _scale;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ScannerType _scanner;

        public string AlphaBeta {
            set { } }
        public int JobFilter {
            set { }}
        public string DeviceId {
            get { return _deviceId; }
            set { _deviceId = value; } }
        public string ServerUrl {
            get { return _serverUrl; }
            set { _serverUrl = value; } }

        /// <summary>
        /// The system the device's licence is for; with one set, the licence is checked.
        /// </summary>
        public string SystemId{
            get { return _systemId; }
            set { _systemId = value; }}
        public string MOMServerUrl {
            get { return _momServerUrl; }
            set { _momServerUrl = value; } }
        public int ServerType {
            get { return _serverType; }
            set { _serverType = value; } }
        /// <summary>
        /// Casts the stored int straight to the enum without a range check. A number with no
        /// matching member comes back as an unnamed enum value rather than failing.
        /// </summary>
        public ServerType SelectedServer {
            get { return (ServerType)_serverType; }}

        /// <summary>
        /// The URL of the selected server: the MOM server's for a MOM server, else the server URL.
        /// </summary>
        public string CurrentServerUrl {
            get { return SelectedServer == Config.ServerType.Mom ? _momServerUrl : _serverUrl; } }

        public int CacheOfSession {
            set { } }
        public int CacheOfInstruction {
            set { } }
        public bool ShowExceptionMessage {
            set { } }

        public bool ScrollToHideHeader {
            set{} }
        public GeneralInfoStyle GeneralInfoSectionStyle {
            set{} }
        public bool ShowCheckListInJobDetail {
            set{} }
        public bool ShowMiscCharges {
            set{} }
        public bool ShowPaymentSignatureInJobDetail {
            set { } }
        public bool AllowTruckRelatedActivity {
            set { } }
        public bool ShowAdvancedVir {
            set { } }
        public bool ShowCustomerSignature {
            set { } }
        public bool ShowRegularPickup {
            set { } }
        public bool AllowInstructions {
            set { } }
        public bool ShowPictures {
            set { } }
        public bool ConfirmCompleteJob {
            set { } }
        public bool ShowWasteDisposal {
            set { } }
        public bool RegularBinTrackingEnabled {
            set { } }
        public BulkBinTrackingMode BulkBinTrackingMode {
            set { } }
        public bool ShowWeightInJobDetail {
            set { } }
        public bool ShowSpentTimeInJobDetail {
            set { } }
        public int LogDays
        {
            set { }
        }
        public bool ShowContainerRegistration {
            set{} }
        /// <summary>
        /// Yields 1 or 0, not a count of entries, and only the first entry is looked at.
        /// </summary>
        public int AlternateRefVisibleCount {
            // A null list, an empty list or a null first entry all give 1, so the field is shown
            // unless it is set to hidden on purpose.
            get {
                if (_alternateRef == null) return 1;
                var mode = _alternateRef.FirstOrDefault();
                if (mode == null) return 1;
                // Example: first entry Visible or Compulsary gives 1, and first entry Hidden gives
                // 0, whatever later entries say.
                return mode._mode != AlternateRefSetting.Modes.Hidden ? 1 : 0;
            } }
        public bool ConfirmToCancelRoute {
            set { } }
        public bool ShowMultipleRoutes {
            set { } }
        /// <summary>
        /// The log-on first asks the back office for a newer version of the app.
        /// </summary>
        public bool AllowCheckForUpdates {
            get { return _allowCheckForUpdates; }
            set { _allowCheckForUpdates = value; } }
        public bool AllowStartJobProcessOthers {
            set { } }
        public int AllowStartJobAndNavigation {
            set { } }
        public List<AlternateRefSetting> AlternateRef {
            set { } }
        public string WasteUom {
            set { } }
        public string WasteLabel {
            set { } }
        public bool ShowRelatedJobsInJobDetail{
            set { } }
        public bool ShowOnlineAttachmentsInJobDetail{
            set { } }
        public bool ShowTipRecordInJobDetail{
            set { } }
        public bool ShowContentMaterialInJobDetail{
            set { } }
        public bool ShowDangerousGoodsInJobDetail{
            set { } }
        public bool ShowWasteDescriptionInJobDetail{
            set { } }
        public bool ShowTransporterInJobDetail{
            set { } }
        public bool ShowConsigneeInJobDetail{
            set { } }
        public bool ShowSpecialEquiptmentsInJobDetail{
            set { } }
        public bool ShowAdditionalHelpersInJobDetail{
            set { } }
        public bool AllowJobStateFilter {
            set { } }
        public string NavigateAppUrl {
            set { } }
        public string NavigateAppName {
            set { } }
        public bool AllowDriverToRejectJob {
            set { } }
        public bool AllowReOrderJobs {
            set { } }
        public bool AllowAddJobs {
            set { } }

        public string CompanyName {
            set { } }

        public ArmLiftSensorSetting ArmLiftSensor {
            set { } }

        public ScaleSetting Scale {
            set { } }

        public ScannerType Scanner {
            set { } }
    #endregion
    }
    #region collections of entities for retrieving

    /// <summary>
    /// Serializable so it can travel inside the serialized ConfigBundle list.
    /// </summary>
    [Serializable]
    public class AlternateRefSetting {
        /// <summary>
        /// Internal rather than private, so ConfigBundle can read the mode directly in
        /// AlternateRefVisibleCount.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal Modes _mode = Modes.Hidden;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        string _label;
        public AlternateRefSetting() {
        }
        public enum Modes { Hidden, Visible, Compulsary};
        public Modes Mode { set {} }
        public string Label { set {} }
    }
    #endregion
}
