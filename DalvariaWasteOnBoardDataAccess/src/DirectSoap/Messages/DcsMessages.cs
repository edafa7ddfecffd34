/*
 * Defines the numeric codes that DCS message fields carry, plus small interfaces that mark
 * messages sharing a field. Each enum member's integer is the value exchanged, so reordering,
 * inserting or renumbering a member changes what is sent or read. Where a member has no explicit
 * value, C# gives it one more than the previous member, starting at 0, so an explicit value part
 * way through restarts the count. The interfaces all extend IDcsMessage, letting code read a
 * shared field such as coordinates, remarks or shift from any message that has one.
 */
namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    // The members of the five enums below are told by no file (only their type names are used):
    // chosen, to check against the DCS lists.
    public enum Antenna
    {
        /// <summary>
        /// No values are given, so Left is 0 and Right is 1, and a field that is never assigned
        /// reads as Left; the same holds for every enum here whose first member has no value.
        /// </summary>
        Left,
        Right,
    }

    public enum BinNo
    {
        Left,
        Right,
    }

    public enum ChipRecognitionActive
    {
        Active,
        Inactive,
    }

    public enum CompanyCode
    {
        OwnCompany,
        OtherCompany,
    }

    public enum Currency
    {
        Euro,
        Pound,
    }

    public enum EmptyStatus
    {
        NotEmptied,
        Emptied,
    }

    public enum Filled
    {
        /// <summary>
        /// Starts at 49, the character code of '1', so Completely is sent as '1' and Partly as '2'.
        /// </summary>
        Completely = 49,
        Partly,
    }

    public enum FileTransferPackageCommandObjType
    {
        /// <summary>
        /// Values start at 1 and follow declaration order; inserting a member shifts every later
        /// code sent on the wire.
        /// </summary>
        FileTransfer = 1,
        Signature,
        WatchMode,
        FileTransferWithoutResetVpc,
        Media,
        ExecuteSqlStatementAtStartupVpc,
        ExecuteSqlStatementDirectly,
        ExecuteSqlStatementWithReset,
    }

    public enum FileTransferPackageQueryObjType
    {
        FileTransfer = 1,
        Signature,
        WatchMode,
        FileTransferWithoutResetVpc,
        Media,
        ResultFileFromSqlStatement,
        ResultFileFromSqlStatement_1,
        ResultFileFromSqlStatement_2,
    }

    public enum FileType
    {
        ImgJpg,
        ImgPng,
        PDF,
    }

    public enum HoseLength
    {
        /// <summary>
        /// None is 1, not 0, so a default-initialised field is not a valid member.
        /// </summary>
        None = 1,
        /// <summary>
        /// Follows None, so _0_15_Mtr is 2, and the lengths run up to _60_Mtr at 6.
        /// </summary>
        _0_15_Mtr,
        _15_30_Mtr,
        _30_45_Mtr,
        _45_60_Mtr,
        _60_Mtr,
    }

    public enum InfoType
    {
        /// <summary>
        /// With its single member at 1, the default 0 of an InfoType field matches no member.
        /// </summary>
        FuelPrice = 1,
    }

    public enum InOut
    {
        Out,
        In,
    }

    public enum InOutCradle
    {
        OutCradle,
        InCradle,
    }

    public enum InformationType
    {
        /// <summary>
        /// Codes run from 1 to 6 in declaration order, ending with RestartReason at 6.
        /// </summary>
        UnknownTelecomOperator = 1,
        IncomingTelecomOperator,
        OutgoingTelecomOperator,
        SuccessfullOperator,
        BluetoothUserEvent,
        RestartReason,
    }

    /// <summary>
    /// True is 1 and False is 0 because the value travels as an integer flag, not as a .NET bool.
    /// </summary>
    public enum IntBoolean
    {
        True = 1,
        False = 0,
    }

    public enum IrrType
    {
        Number,
        Damage,
    }

    public enum ItemRefueled
    {
        /// <summary>
        /// Truck is 0 and Vehicle is 1; the count then jumps, so CoolingEngineTruck is 50 and
        /// CoolingEngineOther is 51.
        /// </summary>
        Truck, 
        Vehicle,
        CoolingEngineTruck = 50,
        CoolingEngineOther,
    }

    public enum Layout
    {
        Normal = 1,
        UserAcknowledgement,
    }

    public enum ListType
    {
        /// <summary>
        /// Declared in descending order, but each member has its own explicit value, so moving
        /// lines here changes no code.
        /// </summary>
        Trucks = 3,
        Drivers = 2,
        BothDriversAndTrucks = 1,
    }

    public enum LoadAction
    {
        Offloading,
        Loading,
    }

    public enum LoadInfo
    {
        Unknown,
        Loaded,
        PartLoaded,
        Empty,
        TractorUnit,
    }

    public enum ManagerId
    {
        TemperatureManager,
        OnOffManager,
        CanbusManager,
        SystemStateManager,
    }

    public enum MaterialType
    {
        Trailer, 
        Container,
    }

    public enum MediaType
    {
        Photo = 1,
        Video,
        Audio,
    }

    /// <summary>
    /// Members are character codes: '3', 'A', 'J' and 'N' are sent as those single characters.
    /// </summary>
    public enum MessageFromMobileAnswerType
    {
        OtherAnswerMessage = '3',
        OtherAnswerMessage_1 = 'A',
        Yes = 'J',
        No = 'N',
    }

    public enum MessageState
    {
        Unknown, 
        Processed,
        Cancelled,
    }

    public enum MessageType
    {
        Normal = 1,
        Broadcast,
    }

    public enum MenuIconOption
    {
        NoIcon, 
        DisplayIcon,
    }

    public enum NavigationSystem
    {
        Unknown, 
        Skeyeguide,
        PtvOrdis,
        NavigatorProgramFiles,
        NavigatorStorageCard,
        NckProgramFiles,
        NckProgramFiles_1,
        Tomtom,
    }

    public enum NoLiftInformation
    {
        DataSetHasLiftInformation,
        DatasetHasNoLiftInformation,
    }

    public enum OnOff
    {
        Off,
        On,
    }

    public enum OrderActionCode
    {
        /// <summary>
        /// Both members carry explicit values, 19 and 3, which are the numbers RouteActionCode
        /// gives its members of the same names.
        /// </summary>
        OrderCollectionWasteRegistration = 19,
        RouteCollectionWithoutOrders = 3,
    }

    public enum OrderDetailActionCode
    {
        Hooklift_SkipLoader_Cable = 1,
        WheelieBin,
        HouseHoldWaste,
        CollectionContainers_DrainageCleaning_BulkyWaste,
    }

    public enum OtherType
    {
        Trailer = 1,
        Container,
        Other,
    }

    public enum OwnDisposal
    {
        No,
        Yes,
    }

    public enum PercentageSilt
    {
        /// <summary>
        /// _0_25 is 1 and More_Then_75 is 4; 0 is not a member.
        /// </summary>
        _0_25 = 1,
        _25_50,
        _50_75,
        More_Then_75,
    }

    public enum PhoneCallType
    {
        Normal = 0,
        FreeCall,
    }

    public enum PickUpDropOff
    {
        Undefined = 0,
        PickUp = 1,
        DropOff = 2,
    }

    public enum Problem
    {
        BrokenRepaired = 1,
        Broken = 2,
    }

    public enum PtoStatus
    {
        Off,
        On,
    }

    public enum RawFileType
    {
        Other,
        Image,
        ImageSignature,
    }

    public enum ReasonNot
    {
        Container_Not_Accessible = 1,
        Container_Not_Presented,
        Container_Locked,
        Ordered_By_Customer,
        Customer_On_Servicestop,
        Incorrect_Waste_Type,
        Container_Broken,
        Incorrect_Order,
    }

    public enum ReasonType
    {
        /// <summary>
        /// Traffic_Jam to Busy_At_Disposal_Site take 1 to 6, Washing is 12, PhoneCall is 0 and
        /// Waiting is 16; codes 7 to 11 and 13 to 15 are not members.
        /// </summary>
        Traffic_Jam = 1,
        In_Consultation_With_Planner,
        Work_Not_Accessible,
        Wait_For_Customer,
        Wait_For_Next_Order,
        Busy_At_Disposal_Site,
        Washing = 12,
        PhoneCall = 0,
        Waiting = 16,
    }

    public enum RecipientCode
    {
        Other = 0,
        /// <summary>
        /// Group1 to Group5 count up from 49 to 53, while Other is 0.
        /// </summary>
        Group1 = 49,
        Group2,
        Group3,
        Group4,
        Group5,
    }

    public enum RecoverdLastTime
    {
        No,
        Yes,
    }

    public enum Refueled
    {
        /// <summary>
        /// Refueled is 49 and NotRefueled is 50, the same pair of codes that TruckFull and Vehicle
        /// use.
        /// </summary>
        Refueled = 49,
        NotRefueled,
    }

    public enum Registration
    {
        NoContainerRegistration, 
        NotUsed,
        Delivery,
        PickUp,
        ExchangePickupAndDelivery,
    }

    public enum RepairType
    {
        Vehicle = 1,
        /// <summary>
        /// After Vehicle at 1, Truck is 49, Lorry is 50 and Trailer is 51; SemiTrailer is set to 54
        /// directly, leaving 52 and 53 unused.
        /// </summary>
        Truck = 49,
        Lorry,
        Trailer,
        SemiTrailer = 54,
    }

    public enum RestartReason
    {
        Unknown,
        Install,
        /// <summary>
        /// BackupRecovery is fixed at 10 and UserReset restarts the count at 2, so HardReset to
        /// FileUpdate take 3 to 9 and no two members share a value.
        /// </summary>
        BackupRecovery = 10,
        UserReset = 2,
        HardReset,
        SystemCrash,
        Normal,
        AppstartReset,
        UserResetWrongUserId,
        Recovery,
        FileUpdate,
    }

    public enum ResultType
    {
        ResultInThisMessage, 
        ResultInFileFilenameInThisMessage,
    }

    public enum Rftaginput
    {
        Other, 
        Hardware,
        Manual,
    }

    public enum RouteActionCode
    {
        /// <summary>
        /// RouteCollectionOrders is 17 and the two members after it take 18 and 19;
        /// RouteCollectionWithoutOrders is 3.
        /// </summary>
        RouteCollectionOrders = 17,
        RouteCollectionOrdersWasteRegistration,
        OrderCollectionWasteRegistration,
        RouteCollectionWithoutOrders = 3,
    }

    public enum ScriptResult
    {
        SqlScriptFailed,
        SqlScriptOk,
    }

    public enum SelectedAction
    {
        Other = 0,
        PlaceBin,
        RemoveBin,
        RegistrationOrder,
    }

    public enum SensorLimitChangeQueryManual
    {
        ManualDriver, 
        AutomaticMessage,
        DefaultDuringVpcStartup,
    }

    public enum SensorType
    {
        /// <summary>
        /// Temperature is 1 and Door is 20; no other code is a member.
        /// </summary>
        Temperature = 1,
        Door = 20,
    }

    public enum ShiftType
    {
        Normal, 
        LanguageDutch,
        LanguagePolish,
    }

    /// <summary>
    /// The break an EndBreakMessage ends, with the numbers its BreakType documents.
    /// </summary>
    public enum EndBreakBreakType
    {
        LunchBreak = 1,
        BreakTruck = 2,
        BreakLocation = 3,
    }

    public enum StartBreakBreakType
    {
        AutomaticBreak, 
        Normal,
        AtHomebase,
        Automatic,
        /// <summary>
        /// AutomaticBreak to Automatic are 0 to 3, AutomaticBreak_1 is 35, AutomaticBreakByDriver
        /// is 4, Break is 49, and the two stay-over members are 50 and 51.
        /// </summary>
        AutomaticBreak_1 = 35,
        AutomaticBreakByDriver = 4,
        Break = 49,
        StayOverInTransit,
        StayOverAtHome,
    }

    /// <summary>
    /// Has the same names and values as StartBreakBreakType, except that it lacks AutomaticBreak_1
    /// and AutomaticBreakByDriver.
    /// </summary>
    public enum StartBreakHelperBreakType
    {
        AutomaticBreak, 
        Normal,
        AtHomebase,
        Automatic,
        Break = 49,
        StayOverInTransit,
        StayOverAtHome,
    }

    public enum Started
    {
        Manual,
        FromDialog,
    }

    public enum StatusIndent
    {
        NoIndentInformationIdentNotFound,
        IndentInformationIsFoundInAList,
    }

    public enum StatusWeight
    {
        Ok,
        Abort,
        ExecutionError,
        Underflow,
        Overflow,
        CannotFind,
        NoWeigthData,
    }

    public enum Stop
    {
        NoStop,
        StopSignalSet,
    }

    public enum StopReason
    {
        NoReason,
        Any,
        NoTransponder,
        Blacklist,
        UnknownTransponder,
        NoPcmciaCard,
        ReaderNotPresent,
        WeighSystemNotPresent,
        StopByControlFile,
    }

    public enum SubjectType
    {
        Other, 
        DamageVehicle,
        DamageTrailer,
        DamageGoods,
        Location,
    }

    public enum SyncStatus
    {
        NormalRequest = 1,
        MaxRetries,
    }

    public enum TransferResult
    {
        NotSuccessful = 0,
        Successful,
    }

    public enum TransmitType
    {
        TransmitMarked,
        TransmitAll,
    }

    public enum TransportType
    {
        /// <summary>
        /// The codes are explicit and declared out of order: Gatherer 0, Consignor 1, PickupParty
        /// 2, Consignee 3, Carrierparty 5; 4 is not a member.
        /// </summary>
        Consignor = 1,
        Consignee = 3,
        PickupParty = 2,
        Carrierparty = 5,
        Gatherer = 0,
    }

    public enum TruckFull
    {
        Yes = 49,
        No,
    }

    public enum UpdStatus
    {
        Ok,
    }

    public enum Urgent
    {
        /// <summary>
        /// No is 0 and Yes is 49, then No_1 takes 50, so two different codes carry the name No.
        /// </summary>
        No = 0,
        Yes = 49,
        No_1,
    }

    public enum Vehicle
    {
        Own = 49,
        Replacement,
    }

    public enum VirType
    {
        OilLevelHydraulic = 1,
        OilLevelMotor,
        TirePressure,
        BreakFluidLevel,
        CoolingLiquidLevel,
        Lighting,
        EmergencyStop,
        BackButton,
        /// <summary>
        /// The members before it take 1 to 8 and BackupSignal is set to 10, so 9 is not a member;
        /// FlashingLight follows as 11.
        /// </summary>
        BackupSignal = 10,
        FlashingLight,
    }

    public enum WeighDataManual
    {
        NotManual,
        Manual,
        Estimate,
    }

    public enum WelvaartsNackErrorType
    {
        GeneralNack = 1,
        Checksum,
        VariableCount,
        UnknownCommand,
    }

    public enum WelvaartsProcessCode
    {
        ActivateWeighingComputer = 1,
        /// <summary>
        /// ActivateWeighingComputer is 1, the three data buffers are 20 to 22, and MemoryW900075 is
        /// 30.
        /// </summary>
        Databuffer25 = 20,
        Databuffer100,
        Databuffer500,
        MemoryW900075 = 30,
    }

    internal interface ICoordinateMessage : IDcsMessage
    {
        /// <summary>
        /// Both coordinates are settable and nullable, so a message can hold no position;
        /// IStartEndMessage inherits them.
        /// </summary>
        int? XCoord { get; set; }

        int? YCoord { get; set; }
    }

    internal interface IHasDriverSequence : IDcsMessage
    {
        /// <summary>
        /// Only a getter is declared, as in every interface here except ICoordinateMessage and
        /// IStartEndMessage, so code that holds the message through this interface cannot assign
        /// the value.
        /// </summary>
        int? DriverSequence { get; }
    }

    internal interface IHasFileUniqueIdReference : IDcsMessage
    {
        int? FileUniqueIdReference { get; }
    }

    internal interface IHasRemarks : IDcsMessage
    {
        string Remarks { get; }
    }

    internal interface IHasRouteUniqueIdReference : IDcsMessage
    {
        int? RouteUniqueIdReference { get; }
    }

    internal interface IHasShift : IDcsMessage
    {
        string Shift { get; }
    }

    internal interface IHasWasteFlowNumber : IDcsMessage
    {
        string WasteFlowNumber { get; }
    }

    internal interface IStartEndMessage : ICoordinateMessage, IDcsMessage
    {
        /// <summary>
        /// Adds a settable, nullable odometer reading to the coordinate members; listing
        /// IDcsMessage again adds nothing, since ICoordinateMessage already extends it.
        /// </summary>
        int? OdoMeter { get; set; }
    }
}
