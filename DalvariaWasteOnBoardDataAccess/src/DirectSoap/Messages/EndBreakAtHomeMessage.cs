namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{

   /// <summary>
   /// Every message class here shares the XML root name DCS_MESSAGE, so the root element never
   /// tells them apart. The number in the DcsMessage attribute (133 here) is what distinguishes
   /// this type, and it must stay unique among the message classes. This class carries the
   /// coordinates, odometer and route and order references that close a break ended at home.
   /// </summary>
   [System.Serializable()]
   [DcsMessage(133, DcsMessageType.Query)]
   [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
   public class EndBreakAtHomeMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference, System.Xml.Serialization.IXmlSerializable, IJsonSerializable
   {
		#region private members

		/// <summary>
		/// The backing fields are hidden from the debugger view, so during debugging their values
		/// are seen only through whatever the base class or the serializers expose.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fXCoord;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fYCoord;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOdoMeter;
		
		/// <summary>
		/// The field name is spelled "Rout", but the public property is RouteUniqueIdReference.
		/// Renaming one does not rename the other.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fRoutUniqueIdReference;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOrderUniqueIdReference;

        /// <summary>
        /// These maps are static, so one instance is shared by every EndBreakAtHomeMessage object
        /// rather than held per message. Anything that fills them must be safe to run once for the
        /// whole type.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> s_fieldMap;

        private static System.Collections.Generic.Dictionary<string, int> s_elementMap;

        #endregion

        /// <summary>
        /// Gets or sets the XCOORD property which specifies the crewmember's X coordinate.
        /// </summary>
        public int? XCoord
        {
            // A null value means the coordinate is not set. It is stored as null, never as zero,
            // so zero remains a valid coordinate.
            get { return fXCoord; }
            set { fXCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the YCOORD property which specifies the crewmember's Y coordinate.
        /// </summary>
        public int? YCoord
        {
            get { return fYCoord; } set { fYCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the odometer value. 
        /// </summary>
        public int? OdoMeter
        {
            get { return fOdoMeter; } set { fOdoMeter = value;  }
        }
		
        /// <summary>
        /// Gets or sets the route's unique identification reference.      
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return fRoutUniqueIdReference; } set { fRoutUniqueIdReference = value; }
        }
		
		/// <summary>
        /// Gets or sets the order's unique identification reference.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return fOrderUniqueIdReference; } set { fOrderUniqueIdReference = value; }
        }
		

        /// <summary>
        /// Gets or sets the START_TERM property which specifies the start time of the break.      
        /// </summary>
        public System.DateTime? StartTime
        {
            // The time is not stored in this class. It goes straight to the base class, so this
            // value and base.StartTime are always the same value.
            get { return base.StartTime; }
            set { base.StartTime = value; }
        }

        /// <summary>
        /// Gets or sets the END_TERM property which specifies the end time of the break.      
        /// </summary>
        public System.DateTime? EndTime
        {
            get { return base.EndTime; } set { base.EndTime = value; }
        }

        /// <summary>
        /// Explicit interface implementation: XmlSerializer reaches this through IXmlSerializable,
        /// but ordinary calls on the class type cannot see it.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
        }

        /// <summary>
        /// Also an explicit implementation, so the JSON path is reached only through an
        /// IJsonSerializable reference.
        /// </summary>
        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
   }

	/// <summary>
	/// This message has id 130, and EndMaintenanceMessage has id 131. It carries only a start time,
	/// which is set through the base class, and no end time.
	/// </summary>
	[System.Serializable()]
	[System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
	[DcsMessage(130, DcsMessageType.Query)]
	public class StartMaintenanceMessage : DcsMessage, IStartEndMessage, System.Xml.Serialization.IXmlSerializable, IJsonSerializable
	{
		#region private members

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOdometer;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fYCoord;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fXCoord;

		/// <summary>
		/// Shift is text here, while odometer, coordinates and references are nullable integers.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fShift;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fRouteUniqueIdReference;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOrderUniqueIdReference;

		/// <summary>
		/// This class stores the shift sequence as a string, but EndMaintenanceMessage,
		/// EndBreakdownMessage and EndBreakMessage store it as int?. Any code that maps the shift
		/// sequence between these messages has to convert the type.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fShiftSequence;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fRemarks;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fCostDept;

		/// <summary>
		/// Status is documented as 0 = not specified, 1 = planned, 2 = actual. The setter does not
		/// check the range, and null is kept as null, apart from 0.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fStatus;

        /// <summary>
        /// Static and shared by all instances of this type, not per message.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> s_fieldMap;

        private static System.Collections.Generic.Dictionary<string, int> s_elementMap;
        #endregion
		
        /// <summary>
        /// Gets or sets the odometer value of the vehicle.
        /// </summary>
        public int? OdoMeter
        {
            get { return fOdometer; } set { fOdometer = value; }
        }

        /// <summary>
        /// Gets or sets the YCOORD property which specifies the latitude of the crewmember.
        /// </summary>
        public int? YCoord
        {
            get { return fYCoord; } set { fYCoord = value; }
        }

        /// <summary>
        /// Gets or sets the XCOORD property which specifies the longitude of the crewmember.
        /// </summary>
        public int? XCoord
        {
            get { return fXCoord; } set { fXCoord = value; }
        }

        /// <summary>
        /// Gets or sets the shift reference.
        /// </summary>
        public string Shift
        {
            get { return fShift; } set { fShift = value; }
        }

        /// <summary>
        /// Gets or sets the route's unique identification reference.
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return fRouteUniqueIdReference; } set { fRouteUniqueIdReference = value; }
        }

        /// <summary>
        /// Gets or sets the order's unique identification reference.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return fOrderUniqueIdReference; } set { fOrderUniqueIdReference = value; }
        }

        /// <summary>
        /// Gets or sets the shift sequence.
        /// </summary>
        public string Shift_Sequence
        {
            // The underscore in Shift_Sequence differs from the ShiftSequence name used by the
            // other messages. Code that binds to properties by name has to use each spelling as it
            // stands.
            get { return fShiftSequence; }
            set { fShiftSequence = value; }
        }

        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        public string Remarks
        {
            get { return fRemarks; } set { fRemarks = value; }
        }        

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        public System.DateTime? StartTime
        {
            // Stored in the base class, like the other message times.
            get { return base.StartTime; }
            set { base.StartTime = value; }
        }

        /// <summary>
        /// Gets or sets the cost department.
        /// </summary>
      	public string CostDept
        {
            get { return fCostDept; } set { fCostDept = value; }
        }

        /// <summary>
        /// Gets or sets the status value. 
        /// 
        /// Valid values are:
        ///     0       Not specified
        ///     1       Planned
        ///     2       Actual 
        /// </summary>
       	public int? Status
        {
            get { return fStatus; } set { fStatus = value; }
        }

        /// <summary>
        /// Explicit IXmlSerializable member, reached by XmlSerializer through the interface.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
             
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("SHIFT_SEQUENCE", Shift_Sequence);
            writer.WriteAttribute("COST_DEPT", CostDept);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("REMARKS", Remarks);
            writer.WriteAttribute("MAINTENANCE_STATUS", Status);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
            
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
	}   
	
	/// <summary>
	/// This message has id 131 and pairs with StartMaintenanceMessage (130). Unlike the start
	/// message, it holds both a start time and an end time.
	/// </summary>
	[System.Serializable()]
	[DcsMessage(131, DcsMessageType.Query)]
	[System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
	public class EndMaintenanceMessage : DcsMessage, IStartEndMessage, System.Xml.Serialization.IXmlSerializable, IJsonSerializable
	{
		#region private members

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOdoMeter;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fShift;

		/// <summary>
		/// An int? here, unlike the string shift sequence of StartMaintenanceMessage.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fShiftSequence;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fXCoord;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fYCoord;

		/// <summary>
		/// Uses the same 0/1/2 status coding as StartMaintenanceMessage, and there is no range
		/// check on set.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fStatus;

        /// <summary>
        /// Static and shared by every EndMaintenanceMessage.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> s_fieldMap;

        private static System.Collections.Generic.Dictionary<string, int> s_elementMap;

        #endregion
		
        /// <summary>
        /// Gets or sets the END_TERM.
        /// 
        /// For details:
        ///     @see Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.StartMaintenanceMessage:StartTime
        /// </summary>
        public System.DateTime? EndTime
        {
            // Written to the base class, so it shares storage with base.EndTime.
            get { return base.EndTime; }
            set { base.EndTime = value; }
        }

        /// <summary>
        /// Gets or sets the odometer value of the vehicle.
        /// </summary>
        public int? OdoMeter
        {
            get { return fOdoMeter; } set { fOdoMeter = value; }
        }

        /// <summary>
        /// Gets or sets the shift reference.
        /// </summary>
        public string Shift
        {
            get { return fShift; } set { fShift = value; }
        }

        /// <summary>
        /// Gets or sets the shift sequence.
        /// </summary>
        public int? ShiftSequence
        {
            get { return fShiftSequence; } set { fShiftSequence = value; }
        }

        /// <summary>
        /// Gets or sets the START_TERM.
        /// 
        /// For details:
        ///     @see Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.StartMaintenanceMessage:StartTime
        /// </summary>
        public System.DateTime? StartTime
        {
            // Written to the base class, so it shares storage with base.StartTime.
            get { return base.StartTime; }
            set { base.StartTime = value; }
        }

        /// <summary>
        /// Gets or sets the XCOORD property which specifies the longitude of the crewmember.
        /// </summary>
        public int? XCoord
        {
            get { return fXCoord; } set { fXCoord = value; }
        }

        /// <summary>
        /// Gets or sets the YCOORD property which specifies the latitude of the crewmember.
        /// </summary>
        public int? YCoord
        {
            get { return fYCoord; } set { fYCoord = value; }
        }

        /// <summary>
        /// Gets or sets the status value. 
        /// 
        /// Valid values are:
        ///     0       Not specified
        ///     1       Planned
        ///     2       Actual    
        /// </summary>
        public int? Status
        {
            get { return fStatus; } set { fStatus = value; }
        }

        /// <summary>
        /// Explicit interface member, reached only through IXmlSerializable.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("SHIFT_SEQUENCE", ShiftSequence);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
            
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
	}

   /// <summary>
   /// This message has id 135. Besides the interfaces for route and start time, it implements
   /// IHasShift and IHasRemarks, so code written against those interfaces can also handle this
   /// type.
   /// </summary>
   [System.Serializable()]
   [System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
   [DcsMessage(135, DcsMessageType.Query)]
   public class EndBreakdownMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference, IHasShift, IHasRemarks, System.Xml.Serialization.IXmlSerializable, IJsonSerializable
   {
		#region private members

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fXCoord;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fYCoord;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOdoMeter;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fShift;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fRoutUniqueIdReference;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOrderUniqueIdReference;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fShiftSequence;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fCostDept;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fRemarks;
		
		/// <summary>
		/// The reason is stored as a nullable integer code. Free text goes into the separate
		/// other-reason field, and the two are set independently.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fReasonForBreakdown;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string fOtherReasonForBreakdown;

        /// <summary>
        /// Static and shared across all EndBreakdownMessage instances.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> s_fieldMap;

        private static System.Collections.Generic.Dictionary<string, int> s_elementMap;

        #endregion

        #region methods

        /// <summary>
        /// Gets or sets the XCOORD property which specifies the crewmember's X coordinate.      
        /// </summary>
        public int? XCoord
        {
            get { return fXCoord; } set { fXCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the YCOORD property which specifies the crewmember's Y coordinate.      
        /// </summary>
        public int? YCoord
        {
            get { return fYCoord; } set { fYCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the odometer value.      
        /// </summary>
        public int? OdoMeter
        {
            get { return fOdoMeter; } set { fOdoMeter = value; }
        }
		
        /// <summary>
        /// Gets or sets the shift. 
        /// </summary>
        public string Shift
        {
            get { return fShift; } set { fShift = value; }
        }		
		
        /// <summary>
        /// Gets or sets the route's unique identification reference.       
        /// </summary>
        public int? RouteUniqueIdReference
        {
            // Stored in the field spelled fRoutUniqueIdReference.
            get { return fRoutUniqueIdReference; }
            set { fRoutUniqueIdReference = value; }
        }		
		
        /// <summary>
        /// Gets or sets the order's unique identification reference.       
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return fOrderUniqueIdReference; } set { fOrderUniqueIdReference = value; }
        }		
		
        /// <summary>
        /// Gets or sets the shift sequence.       
        /// </summary>
        public int? ShiftSequence
        {
            get { return fShiftSequence; } set { fShiftSequence = value; }
        }

		/// <summary>
        /// Gets or sets the cost department.     
        /// </summary>
        public string CostDept
        {
            get { return fCostDept; } set { fCostDept = value; }
        }

        /// <summary>
        /// Gets or sets the START_TERM.
        /// 
        /// For a more details see:
        ///     @see Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.StartMaintenanceMessage:StartTime    
        /// </summary>
        /// <remarks>
        /// For a more details see:
        ///     @see Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.StartMaintenanceMessage:StartTime
        /// </remarks>
        public System.DateTime? StartTime
        {
            // Forwards to the base class, so there is no separate copy of the start time in this
            // class.
            get { return base.StartTime; }
            set { base.StartTime = value; }
        }

		/// <summary>
        /// Gets or sets the END_TERM.
        /// 
        /// For a more details see:
        ///     @see Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.StartMaintenanceMessage:StartTime    
        /// </summary>
        public System.DateTime? EndTime
        {
            // Forwards to the base class, so there is no separate copy of the end time in this
            // class.
            get { return base.EndTime; }
            set { base.EndTime = value; }
        }
		
        /// <summary>
        /// Gets or sets the remarks of the break.      
        /// </summary>
       	public string Remarks
        {
            get { return fRemarks; } set { fRemarks = value; }
        }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
       	public int? Reason
        {
            // The property name Reason maps to the field fReasonForBreakdown. Null means no reason
            // code was given.
            get { return fReasonForBreakdown; }
            set { fReasonForBreakdown = value; }
        }

        /// <summary>
        /// Gets or sets the other reason.
        /// </summary>
       	public string OtherReason
        {
            // Independent of Reason. Setting one does not clear the other.
            get { return fOtherReasonForBreakdown; }
            set { fOtherReasonForBreakdown = value; }
        }

        /// <summary>
        /// Explicit IXmlSerializable member.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
           
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
            
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }

	    #endregion
   }

	/// <summary>
	/// This message has id 186. Through IHasDriverSequence it carries which crew position takes the
	/// break, in place of the shift data the other break messages carry.
	/// </summary>
	[System.Serializable()]
	[DcsMessage(186, DcsMessageType.Query)]
	[System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
	public class EndBreakHelperMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference, IHasDriverSequence, System.Xml.Serialization.IXmlSerializable, IJsonSerializable
	{
		#region private members

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fXCoord;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fYCoord;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOdoMeter;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fRoutUniqueIdReference;		

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOrderUniqueIdReference;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fDriverSequence;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fDriverName;

		/// <summary>
		/// A plain int? using codes 1 = driver, 2 = helper, 3 = both (lunch). This is a different
		/// coding from the EndBreakBreakType enum used by EndBreakMessage, so values must not be
		/// copied between the two without mapping.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fBreakType;
        
        /// <summary>
        /// Static and shared across all EndBreakHelperMessage instances.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> s_fieldMap;

        private static System.Collections.Generic.Dictionary<string, int> s_elementMap;

        #endregion

        /// <summary>
        /// Gets or sets the XCOORD property which specifies the crewmember's X coordinate.
        /// </summary>
        public int? XCoord
        {
            get { return fXCoord; } set { fXCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the YCOORD property which specifies the crewmember's Y coordinate.
        /// </summary>
        public int? YCoord
        {
            get { return fYCoord; } set { fYCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the odometer value. 
        /// </summary>
        public int? OdoMeter
        {
            get { return fOdoMeter; } set { fOdoMeter = value; }
        }
		
        /// <summary>
        /// Gets or sets the route's unique identification reference. 
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return fRoutUniqueIdReference; } set { fRoutUniqueIdReference = value; }
        }
		
		/// <summary>
        /// Gets or sets the order's unique identification reference. 
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return fOrderUniqueIdReference; } set { fOrderUniqueIdReference = value; }
        }
		
		/// <summary>
        /// Gets or sets the START_TERM property which specifies the start time of break.
        /// </summary>
        public System.DateTime? StartTime
        {
            get { return base.StartTime; } set { base.StartTime = value; }
        }

        /// <summary>
        /// Gets or sets the END_TERM property which specifies the end time of the break.
        /// </summary>
        public System.DateTime? EndTime
        {
            get { return base.EndTime; } set { base.EndTime = value; }
        }
		
        /// <summary>
        /// Gets or sets the sequence number of the crewmember's position.    
        /// </summary>
		public int? DriverSequence
        {
            // Identifies the crew member's position by sequence number. Null means not set.
            get { return fDriverSequence; }
            set { fDriverSequence = value; }
        }

        /// <summary>
        /// Gets or sets the name of the crewmember.
        /// 
        /// Currently not in use.
        /// </summary>
       	public string DriverName
        {
            get { return fDriverName; } set { fDriverName = value; }
        }
		
        /// <summary>
        /// Gets or sets the break type. 
        /// 
        /// Possible values are:
        /// 
        ///     1       Driver takes break
        ///     2       Helper takes break       
        ///     3       Driver and helper take break (lunch).        
        /// </summary>
        public int? BreakType
        {
            // The setter accepts any integer. Only 1 to 3 are documented.
            get { return fBreakType; }
            set { fBreakType = value; }
        }

        /// <summary>
        /// Explicit IXmlSerializable member.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
           
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("DRIVER_SEQUENCE", DriverSequence);
            writer.WriteAttribute("DRIVER_NAME", DriverName);
            writer.WriteAttribute("BREAK_TYPE", BreakType);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
	}
	
	/// <summary>
	/// This message has id 123. Its break type is a typed enum, and it adds a free-text location
	/// next to remarks.
	/// </summary>
	[System.Serializable()]
	[DcsMessage(123, DcsMessageType.Query)]
	[System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
	public class EndBreakMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference, IHasShift, IHasRemarks, System.Xml.Serialization.IXmlSerializable, IJsonSerializable
	{
		#region private members

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fXCoord;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fYCoord;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOdoMeter;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fShift;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fRoutUniqueIdReference;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOrderUniqueIdReference;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fShiftSequence;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fCostDept;
		
		/// <summary>
		/// A nullable enum, so null means no type was given. A cast integer outside the documented
		/// values 1 to 3 would still be stored.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private EndBreakBreakType? fBreakType;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fLocation;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string fRemarks;

        /// <summary>
        /// Static and shared across all EndBreakMessage instances.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> s_fieldMap;

        private static System.Collections.Generic.Dictionary<string, int> s_elementMap;

        #endregion

        /// <summary>
        /// Gets or sets the XCOORD property which specifies the crewmember's X coordinate.
        /// </summary>
        public int? XCoord
        {
            get { return fXCoord; } set { fXCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the YCOORD property which specifies the crewmember's Y coordinate.
        /// </summary>
        public int? YCoord
        {
            get { return fYCoord; } set { fYCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the odometer value. 
        /// </summary>
        public int? OdoMeter
        {
            get { return fOdoMeter; } set { fOdoMeter = value; }
        }
		
        /// <summary>
        /// Gets or sets the shift reference.
        /// </summary>
        public string Shift
        {
            get { return fShift; } set { fShift = value; }
        }
		
        /// <summary>
        /// Gets or sets the route's unique identification reference.
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return fRoutUniqueIdReference; } set { fRoutUniqueIdReference = value; }
        }
		
        /// <summary>
        /// Gets or sets the order's unique identification reference.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return fOrderUniqueIdReference; } set { fOrderUniqueIdReference = value; }
        }		
		
        /// <summary>
        /// Gets or sets the shift sequence.
        /// </summary>
        public int? ShiftSequence
        {
            get { return fShiftSequence; } set { fShiftSequence = value; }
        }

		/// <summary>
        /// Gets or sets the cost department.
        /// </summary>
        public string CostDept
        {
            get { return fCostDept; } set { fCostDept = value; }
        }

		/// <summary>
        /// Gets or sets the BREAK_START_TERM.
        /// (see base.StartTime)
        /// </summary>
        public System.DateTime? StartTime
        {
            // Stored in the base class as BREAK_START_TERM.
            get { return base.StartTime; }
            set { base.StartTime = value; }
        }

        /// <summary>
        /// Gets or sets the BREAK_END_TERM.
        /// (see base.EndTime)
        /// </summary>
        public System.DateTime? EndTime
        {
            // Stored in the base class as BREAK_END_TERM.
            get { return base.EndTime; }
            set { base.EndTime = value; }
        }

        /// <summary>
        /// Gets or sets the type of the break.
        /// 
        /// Valid values are:
        ///     1       Lunch break
        ///     2       Break Truck
        ///     3       Break Location         
        /// </summary>
        public EndBreakBreakType? BreakType
        {
            get { return fBreakType; } set { fBreakType = value; }
        }

		/// <summary>
        /// Gets or sets the location of the break.
        /// </summary>
        public string Location
        {
            get { return fLocation; } set { fLocation = value; }
        }

        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        public string Remarks
        {
            get { return fRemarks; } set { fRemarks = value; }
        }

        /// <summary>
        /// Explicit IXmlSerializable member.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
           
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("SHIFT", Shift);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("SHIFT_SEQUENCE", ShiftSequence);
            writer.WriteAttribute("COST_DEPT", CostDept);
            writer.WriteAttribute("START_TIME", StartTime);
            writer.WriteAttribute("END_TIME", EndTime);
            writer.WriteAttribute("BREAK_TYPE", BreakType);
            writer.WriteAttribute("LOCATION", Location);
            writer.WriteAttribute("REMARKS", Remarks);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
            
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
	}
   
	/// <summary>
	/// This message has id 25. It implements IEndMessage rather than IEndMessageWithStart, so it
	/// carries only an end time, and the start is sent with the matching start-disposal message.
	/// </summary>
	[System.Serializable()]
	[DcsMessage(25, DcsMessageType.Query)]
	[System.Xml.Serialization.XmlRoot("DCS_MESSAGE")]
	public class EndDisposalFromOrderMessage : DcsMessage, IEndMessage, IHasRouteUniqueIdReference, System.Xml.Serialization.IXmlSerializable, IJsonSerializable
	{
		#region private members

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fXCoord;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fYCoord;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOdoMeter;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fRoutUniqueIdReference;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fOrderUniqueIdReference;
		
		/// <summary>
		/// Pto1 and Pto2 are two separate nullable counters with the same description. They are
		/// stored independently and are never added together here.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fPto1;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? fPto2;

        /// <summary>
        /// Static and shared across all EndDisposalFromOrderMessage instances.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> s_fieldMap;

        private static System.Collections.Generic.Dictionary<string, int> s_elementMap;

        #endregion

        /// <summary>
        /// Gets or sets the XCOORD property which specifies the crewmember's X coordinate.
        /// </summary>
        public int? XCoord
        {
            get { return fXCoord; } set { fXCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the YCOORD property which specifies the crewmember's Y coordinate.
        /// </summary>
        public int? YCoord
        {
            get { return fYCoord; } set { fYCoord = value; }
        }
		
        /// <summary>
        /// Gets or sets the odometer value. 
        /// </summary>
        public int? OdoMeter
        {
            get { return fOdoMeter; } set { fOdoMeter = value; }
        }
		
		/// <summary>
        /// Gets or sets the route's unique identification reference.
        /// </summary>
        public int? RouteUniqueIdReference
        {
            get { return fRoutUniqueIdReference; } set { fRoutUniqueIdReference = value; }
        }
		
        /// <summary>
        /// Gets or sets the order's unique identification reference.
        /// </summary>
        public int? OrderUniqueIdReference
        {
            get { return fOrderUniqueIdReference; } set { fOrderUniqueIdReference = value; }
        }

        /// <summary>
        /// Gets or sets the END_TERM.
        /// see: @see Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.StartDisposalFromOrderMessage:StartTime
        /// </summary>
        public System.DateTime? EndTime
        {
            // Stored in the base class, so it shares storage with base.EndTime.
            get { return base.EndTime; }
            set { base.EndTime = value; }
        }
		
        /// <summary>
        /// Gets or sets the number of PTOs.
        /// </summary>
        public int? Pto1
        {
        	get { return fPto1; } set { fPto1 = value; }
        }

		        /// <summary>
        /// Gets or sets the number of PTOs.
        /// </summary>
        public int? Pto2
        {
        	get { return fPto2; } set { fPto2 = value; }
        }

        /// <summary>
        /// Explicit IXmlSerializable member, reached by XmlSerializer through the interface.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            StartWrite(writer);
            writer.WriteAttribute("XCOORD", XCoord);
            writer.WriteAttribute("YCOORD", YCoord);
            writer.WriteAttribute("ODOMETER", OdoMeter);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
            writer.WriteAttribute("END_TIME", EndTime);
        }

        void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
        {
            
        }

        void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
        {
        }
	}
}
