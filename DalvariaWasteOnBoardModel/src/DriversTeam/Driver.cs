using System;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
    #region Driver

    [Serializable]
    public class Driver
    {
        #region Instance Fields

        string _displayName;

        #endregion

        #region Properties
        public DriverActivity CurrentActivity { get; set; }
        /// <summary>
        /// Holds the activity that came before the current one, so a break can be undone back to
        /// it.
        /// </summary>
        public DriverActivity PrevActivity { get; set; }

        /// <summary>
        /// Used as the driver's identity in team operations such as OnCoDriverRemoved and
        /// ChangeDriver.
        /// </summary>
        public int DriverSequenceNumber { get; set; }

        /// <summary>
        /// Write-only, so the break start time can be assigned but not read back through this
        /// property.
        /// </summary>
        public DateTime StartTimeBreak { set {return;} }

        public DateTime? DisplayTime { set {return;} }

        public int Number { get; set; }

		public string Name { get; set; }

        public bool IsCurrentDriver { get; set; }

        public bool FromHomeBase { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        /// True while the activity chosen for the driver differs from the one last registered.
        /// </summary>
        public bool IsModified { get { return CurrentActivity != PrevActivity; } }

        /// <summary>
        /// Staff number and name, e.g. "8 Ann Helper".
        /// </summary>
        public string DisplayName { get { return string.IsNullOrEmpty(Name) ? Number.ToString() : Number + " " + Name; } }
        #endregion

        #region Constructors and Destructors
        public Driver(int driverSequenceNumber)
		{
			DriverSequenceNumber = driverSequenceNumber;
        }

		public Driver(int driverSequenceNumber, bool valid, bool isCurrentDriver)
			: this(driverSequenceNumber)
		{
			IsValid = valid;
			IsCurrentDriver = isCurrentDriver;
        }

		/// <summary>
		/// A known driver (staff number and name) of the team is valid.
		/// </summary>
		public Driver(
			int driverSequenceNumber,
			int number,
			string name,
			bool isCurrentDriver)
			: this(driverSequenceNumber, true, isCurrentDriver)
		{
			Number = number;
			Name = name;
		}
        #endregion

		#region Nested Types

		#region DriverActivity State
		/// <summary>
		/// Working is the first member and so the default value; a new Driver starts as Working
		/// unless set otherwise.
		/// </summary>
		public enum DriverActivity
		{
			/// <summary>
			/// These description texts are what users see, so changing them changes the UI text.
			/// </summary>
			[SREnumDescription("Working")]
			Working,

			[SREnumDescription("Break")]
			InBreak
		}

		#endregion

		#endregion
	}

    #endregion
}
