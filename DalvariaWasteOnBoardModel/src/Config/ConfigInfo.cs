/*
 * Holds the app's settings as one object: ConfigBundle is a flat set of fields, each behind a
 * plain get/set property, plus a few get-only properties that derive values from them.
 * SelectedServer turns the stored server number into the enum, and CurrentServerUrl uses that to
 * pick one of the two server URLs. AlternateRefVisibleCount reduces the AlternateRef list of
 * AlternateRefSetting entries to a single show-or-hide flag taken from its first entry.
 * ConfigManager fills a bundle by deserializing XML with XmlSerializer, either a whole file or one
 * property wrapped as its own element, so the public read/write property names are both the XML
 * element names and the user-settings keys.
 */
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
        /// <summary>
        /// On a new bundle every bool setting starts false, every int at 0 and every string null. A
        /// fresh bundle is what ConfigManager.Configs falls back to when neither the config file
        /// nor the user settings give one. XmlSerializer also leaves a property at that default
        /// when the XML has no element for it.
        /// </summary>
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
        /// <summary>
        /// Kept as a number rather than the enum, so the XML and the user settings hold digits.
        /// SelectedServer and CurrentServerUrl read it on every call, so setting ServerType changes
        /// both at once.
        /// </summary>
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
        /// <summary>
        /// Not initialised, so it stays null on a new bundle and when the XML has no AlternateRef
        /// element; AlternateRefVisibleCount is written to cope with that.
        /// </summary>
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

        /// <summary>
        /// Public read/write properties like this one are what XmlSerializer reads and writes, each
        /// under an element of the property's name. ConfigManager.ReadUserSettings looks each one
        /// up under the same name as a user-settings key. Renaming a property therefore changes the
        /// XML element it is read from and the key it is stored under.
        /// </summary>
        public string AlphaBeta {
            get { return _alphaBeta; }
            set { _alphaBeta = value; } }
        public int JobFilter {
            get { return _jobFilter; }
            set { _jobFilter = value; } }
        public string DeviceId {
            get { return _deviceId; }
            set { _deviceId = value; } }
        /// <summary>
        /// Whether the home screen warns when this device is not the one the logged-in vehicle has.
        /// </summary>
        public bool AlertVehicle { get; set; }
        /// <summary>
        /// CurrentServerUrl returns this whenever SelectedServer is anything other than the MOM
        /// server, including numbers with no enum member.
        /// </summary>
        public string ServerUrl {
            get { return _serverUrl; }
            set { _serverUrl = value; } }

        /// <summary>
        /// The system the device's licence is for; with one set, the licence is checked.
        /// </summary>
        public string SystemId{
            get { return _systemId; }
            set { _systemId = value; } }
        /// <summary>
        /// CurrentServerUrl consults this only when SelectedServer is ServerType.Mom; for any other
        /// server it is kept but not returned.
        /// </summary>
        public string MOMServerUrl {
            get { return _momServerUrl; }
            set { _momServerUrl = value; } }
        /// <summary>
        /// Being an int, a value for it from the user settings must parse as a number. Otherwise
        /// ConfigManager.ReadValue gets null back from the serializer, logs the error, and
        /// ModifySetting does not store the value.
        /// </summary>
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
            // The enum is named through the Config namespace because inside this class the bare
            // name ServerType means the int property, which has no Mom member. Like
            // SelectedServer, this property is get-only, so XmlSerializer leaves it out and
            // ReadUserSettings skips it because CanWrite is false. Example: with ServerType set to
            // the Mom member's number it returns MOMServerUrl, and with any other number it
            // returns ServerUrl.
            get { return SelectedServer == Config.ServerType.Mom ? _momServerUrl : _serverUrl; } }

        public int CacheOfSession {
            get { return _cacheOfSession; }
            set { _cacheOfSession = value; } }
        public int CacheOfInstruction {
            get { return _cacheOfInstruction; }
            set { _cacheOfInstruction = value; } }
        public bool ShowExceptionMessage {
            get { return _showExceptionMessage; }
            set { _showExceptionMessage = value; } }

        public bool ScrollToHideHeader {
            get { return _scrollToHideHeader; }
            set { _scrollToHideHeader = value; } }
        /// <summary>
        /// XmlSerializer reads and writes enum settings such as this one and BulkBinTrackingMode by
        /// member name. An XML or user-settings value for them must therefore be a member's name,
        /// not its number.
        /// </summary>
        public GeneralInfoStyle GeneralInfoSectionStyle {
            get { return _generalInfoSectionStyle; }
            set { _generalInfoSectionStyle = value; } }
        public bool ShowCheckListInJobDetail {
            get { return _showCheckListInJobDetail; }
            set { _showCheckListInJobDetail = value; } }
        public bool ShowMiscCharges {
            get { return _showMiscCharges; }
            set { _showMiscCharges = value; } }
        public bool ShowPaymentSignatureInJobDetail {
            get { return _showPaymentSignatureInJobDetail; }
            set { _showPaymentSignatureInJobDetail = value; } }
        public bool AllowTruckRelatedActivity {
            get { return _allowTruckRelatedActivity; }
            set { _allowTruckRelatedActivity = value; } }
        public bool ShowAdvancedVir {
            get { return _showAdvancedVir; }
            set { _showAdvancedVir = value; } }
        public bool ShowCustomerSignature {
            get { return _showCustomerSignature; }
            set { _showCustomerSignature = value; } }
        public bool ShowRegularPickup {
            get { return _showRegularPickup; }
            set { _showRegularPickup = value; } }
        public bool AllowInstructions {
            get { return _allowInstructions; }
            set { _allowInstructions = value; } }
        public bool ShowPictures {
            get { return _showPictures; }
            set { _showPictures = value; } }
        public bool ConfirmCompleteJob {
            get { return _confirmCompleteJob; }
            set { _confirmCompleteJob = value; } }
        public bool ShowWasteDisposal {
            get { return _showWasteDisposal; }
            set { _showWasteDisposal = value; } }
        public bool RegularBinTrackingEnabled {
            get { return _regularBinTrackingEnabled; }
            set { _regularBinTrackingEnabled = value; } }
        public BulkBinTrackingMode BulkBinTrackingMode {
            get { return _bulkBinTrackingMode; }
            set { _bulkBinTrackingMode = value; } }
        public bool ShowWeightInJobDetail {
            get { return _showWeightInJobDetail; }
            set { _showWeightInJobDetail = value; } }
        public bool ShowSpentTimeInJobDetail {
            get { return _showSpentTimeInJobDetail; }
            set { _showSpentTimeInJobDetail = value; } }
        public int LogDays
        {
            get { return _logDays; }
            set { _logDays = value; } }
        public bool ShowContainerRegistration {
            get { return _showContainerRegistration; }
            set { _showContainerRegistration = value; } }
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
            get { return _confirmToCancelRoute; }
            set { _confirmToCancelRoute = value; } }
        public bool ShowMultipleRoutes {
            get { return _showMultipleRoutes; }
            set { _showMultipleRoutes = value; } }
        /// <summary>
        /// The log-on first asks the back office for a newer version of the app.
        /// </summary>
        public bool AllowCheckForUpdates {
            get { return _allowCheckForUpdates; }
            set { _allowCheckForUpdates = value; } }
        public bool AllowStartJobProcessOthers {
            get { return _allowStartJobProcessOthers; }
            set { _allowStartJobProcessOthers = value; } }
        public int AllowStartJobAndNavigation {
            get { return _allowStartJobAndNavigation; }
            set { _allowStartJobAndNavigation = value; } }
        /// <summary>
        /// Returns the stored list itself rather than a copy, so a caller that adds, removes or
        /// reorders entries changes what AlternateRefVisibleCount reports, since that property
        /// looks only at the first entry.
        /// </summary>
        public List<AlternateRefSetting> AlternateRef {
            get { return _alternateRef; }
            set { _alternateRef = value; } }
        public string WasteUom {
            get { return _wasteUom; }
            set { _wasteUom = value; } }
        public string WasteLabel {
            get { return _wasteLabel; }
            set { _wasteLabel = value; } }
        public bool ShowRelatedJobsInJobDetail{
            get { return _showRelatedJobsInJobDetail; }
            set { _showRelatedJobsInJobDetail = value; } }
        public bool ShowOnlineAttachmentsInJobDetail{
            get { return _showOnlineAttachmentsInJobDetail; }
            set { _showOnlineAttachmentsInJobDetail = value; } }
        public bool ShowTipRecordInJobDetail{
            get { return _showTipRecordInJobDetail; }
            set { _showTipRecordInJobDetail = value; } }
        public bool ShowContentMaterialInJobDetail{
            get { return _showContentMaterialInJobDetail; }
            set { _showContentMaterialInJobDetail = value; } }
        public bool ShowDangerousGoodsInJobDetail{
            get { return _showDangerousGoodsInJobDetail; }
            set { _showDangerousGoodsInJobDetail = value; } }
        public bool ShowWasteDescriptionInJobDetail{
            get { return _showWasteDescriptionInJobDetail; }
            set { _showWasteDescriptionInJobDetail = value; } }
        public bool ShowTransporterInJobDetail{
            get { return _showTransporterInJobDetail; }
            set { _showTransporterInJobDetail = value; } }
        public bool ShowConsigneeInJobDetail{
            get { return _showConsigneeInJobDetail; }
            set { _showConsigneeInJobDetail = value; } }
        public bool ShowSpecialEquiptmentsInJobDetail{
            get { return _showSpecialEquiptmentsInJobDetail; }
            set { _showSpecialEquiptmentsInJobDetail = value; } }
        public bool ShowAdditionalHelpersInJobDetail{
            get { return _showAdditionalHelpersInJobDetail; }
            set { _showAdditionalHelpersInJobDetail = value; } }
        public bool AllowJobStateFilter {
            get { return _allowJobStateFilter; }
            set { _allowJobStateFilter = value; } }
        public string NavigateAppUrl {
            get { return _navigateAppUrl; }
            set { _navigateAppUrl = value; } }
        public string NavigateAppName {
            get { return _navigateAppName; }
            set { _navigateAppName = value; } }
        public bool AllowDriverToRejectJob {
            get { return _allowDriverToRejectJob; }
            set { _allowDriverToRejectJob = value; } }
        public bool AllowReOrderJobs {
            get { return _allowReOrderJobs; }
            set { _allowReOrderJobs = value; } }
        public bool AllowAddJobs {
            get { return _allowAddJobs; }
            set { _allowAddJobs = value; } }

        public string CompanyName {
            get { return _companyName; }
            set { _companyName = value; } }

        public ArmLiftSensorSetting ArmLiftSensor {
            get { return _armLiftSensor; }
            set { _armLiftSensor = value; } }

        public ScaleSetting Scale {
            get { return _scale; }
            set { _scale = value; } }

        public ScannerType Scanner {
            get { return _scanner; }
            set { _scanner = value; } }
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
        /// <summary>
        /// No initialiser, so a new entry has a null label until one is set or deserialized.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        string _label;
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor like this to create each entry
        /// while reading the AlternateRef list.
        /// </summary>
        public AlternateRefSetting() {
        }
        /// <summary>
        /// Hidden is member 0, the same value the field is initialised to, so an entry whose XML
        /// has no Mode element stays Hidden. Mode values travel by member name, so renaming a
        /// member changes the XML text that is accepted.
        /// </summary>
        public enum Modes { Hidden, Visible, Compulsary};
        public Modes Mode { get { return _mode; }
            set { _mode = value; } }
        public string Label { get { return _label; }
            set { _label = value; } }
    }
    #endregion
}
