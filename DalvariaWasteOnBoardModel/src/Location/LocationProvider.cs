using System;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.Location
{
	/// <summary>
	/// Location provider.
	/// </summary>
	public class LocationProvider
    {
		/// <summary>
		/// The m_syncroot.
		/// </summary>
		private readonly object m_syncroot = new object();
		/// <summary>
		/// The m_mileage.
		/// </summary>
		private double m_mileage;

		/// <summary>
		/// The measure unit.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LocationHelper.MileageMeasure m_unit;
		private LocationData m_location;
        private LocationServiceSource m_source;
        private bool m_enabled;
        private LocationData m_prevLocation;
        private bool m_isStopped;

		/// <summary>
		/// Gets the mileage.
		/// </summary>
		/// <value>The mileage.</value>
		public double Mileage
        {
            get { return m_mileage; }
            // Changed through SetMileage and UpdateMilage, which write the field directly.
            private set { m_mileage = value; }
        }

		/// <summary>
		/// Gets the unit.
		/// </summary>
		/// <value>The unit.</value>
		public LocationHelper.MileageMeasure Unit
        {
            get { return m_unit; }
            private set { m_unit = value; }
        }

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>The location.</value>
		public LocationData Location
        {
            get { return m_location; }
            protected set
            {
                // The previous value is captured so handlers receive both ends of the move. A fix
                // that is not a number is passed over: the last valid one stays the location.
                var oldLoc = m_location;
                if (value == null || value.IsValid)
                    m_location = value;

                Logger.Debug(LogSource, "Location changed from {0} to {1}", oldLoc, value);

                // The way from the last position counts to the mileage, in the provider's unit.
                if (oldLoc != null && value != null && oldLoc.IsValid && value.IsValid)
                    UpdateMilage(GpsUtil.DistanceBetweenPoints(oldLoc, value) / MetersPerUnit);
                CheckMovingOrStopped();

                // Raised on every assignment, even when the same instance is assigned again.
                OnLocationUpdated(oldLoc, value);
            }
        }

		/// <summary>
		/// Gets the location updated.
		/// </summary>
		/// <value>The location updated.</value>
		public event EventHandler<LocationUpdatedEventAgrs> LocationUpdated;

		/// <summary>
		/// Ons the location updated.
		/// </summary>
		/// <param name="oldLoc">Old location.</param>
		/// <param name="newLoc">New location.</param>
		protected virtual void OnLocationUpdated(LocationData oldLoc, LocationData newLoc)
        {
            if (LocationUpdated != null)
            {
                LocationUpdated(this, new LocationUpdatedEventAgrs(oldLoc, newLoc));
            }
        }

		/// <summary>
		/// Gets the source.  There are three sources.
		/// Hardware, means it came from an iPhone
		/// Simulated, from hardcoded Col. 36  for testing on Desktop
		/// sim from a Track, likely a replay of a truck journey
		/// </summary>
		/// <value>The source.</value>
		public LocationServiceSource Source
        {
            get { return m_source; }
            protected set
            {
                // Assigning the same source again raises no event.
                if (m_source != value)
                {
                    Logger.Debug(LogSource, "{0} {1} Source Changed from {2} to {3}", this, GetHashCode(), m_source, value);

                    m_source = value;
                    OnSourceChanged();
                }
            }
        }

        public event EventHandler SourceChanged;

        private void OnSourceChanged()
        {
            var handler = SourceChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Dalvaria.WasteOnBoard.Model.Location.LocationProvider"/> is enabled.
		/// If false, then the background GPS switches off
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                // A repeated assignment of the same value does nothing, so OnEnabledChanged runs
                // only on a real change.
                if (m_enabled != value)
                {
                    Logger.Debug(LogSource, "Enabled Changed from {0} to {1}", m_enabled, value);
                    m_enabled = value;
                    // The EnabledChanged event is never raised here; subclasses react through this
                    // override instead.
                    OnEnabledChanged();
                }
            }
        }

		/// <summary>
		/// Ons the enabled changed.
		/// </summary>
		protected virtual void OnEnabledChanged()
        { }

        /// <summary>
        /// Occurs when enabled changed.
        /// </summary>
        public event EventHandler EnabledChanged;

		/// <summary>
		/// Gets the error occured.
		/// </summary>
		/// <value>The error occured.</value>
		public event EventHandler<LocationProviderErrorEventAgrs> ErrorOccured;

		/// <summary>
		/// Ons the error occured.
		/// </summary>
		/// <param name="error">Error.</param>
		protected void OnErrorOccured(Exception error)
        {
            Logger.Error(LogSource, error, "ErrorOccured");

            if (ErrorOccured != null)
            {
                ErrorOccured(this, new LocationProviderErrorEventAgrs(error));
            }
        }


		/// <summary>
		/// Checks the is moving or stopped.
		/// </summary>
		private void CheckMovingOrStopped()
        {
            if (m_location == null)
            {
                Logger.Info(LogSource, "Location is null");
                return;
            }
            // The first usable fix becomes the reference point and nothing is raised for it.
            // After that each fix becomes the reference, so each distance is measured from the
            // fix before.
            if (m_prevLocation == null)
            {
                Logger.Info(LogSource, "PrevLocation is null");
                m_prevLocation = Location;
                return;
            }

            // Takes longitude before latitude for both points, in the order GetDistInMi is called
            // with here.
            double dist = GpsUtil.GetDistInMi(Location.Longitude, Location.Latitude, m_prevLocation.Longitude, m_prevLocation.Latitude);

            Logger.Debug(LogSource, "dist : {0}", dist);

            // More than 0.05 mile, about 80 m, counts as moving. A replayed GPX track always
            // reports stopped, whatever the distance.
            if (dist > 0.05 && Source != LocationServiceSource.From_GPX_Track)
            {
                Logger.Info(LogSource, "Calling OnStartMoving");

                OnStartMoving();
            }
            else
            {
                Logger.Info(LogSource, "Calling OnStopped");

                OnStopped();

            }
            m_prevLocation = Location;
        }

		/// <summary>
		/// Ons the start moving.
		/// </summary>
		private void OnStartMoving()
        {
            m_isStopped = false;

            if (StartMoving != null)
            {
                StartMoving(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// Gets a value indicating whether this <see cref="Dalvaria.WasteOnBoard.Model.Location.LocationProvider"/> is stopped.
		/// </summary>
		/// <value><c>true</c> if is stopped; otherwise, <c>false</c>.</value>
		public bool IsStopped
        {
            get { return m_isStopped; }
        }

		/// <summary>
		/// Ons the stopped.
		/// </summary>
		private void OnStopped()
        {
            m_isStopped = true;

            if (Stopped != null)
            {
                Stopped(this, EventArgs.Empty);
            }

        }

		/// <summary>
		/// Sets the mileage in order or future calculations will be relative to this
		/// </summary>
		/// <param name="mileage">Mileage.</param>
		public void SetMileage(double mileage)
        {
            var oldMileage = m_mileage;
            // Replaces the running total outright; later UpdateMilage calls add to this value.
            m_mileage = mileage;
            Logger.Debug(LogSource, "Mileage changed from {0} to {1}", oldMileage, mileage);
        }

		/// <summary>
		/// Sets the measure unit.
		/// </summary>
		/// <param name="unit">Unit.</param>
		public void SetMeasureUnit(LocationHelper.MileageMeasure unit)
        {
            m_unit = unit;
        }

		/// <summary>
		/// Updates the milage.  Where the truck has driven from the prev mileage
		/// </summary>
		/// <param name="driven">Driven.</param>
		protected void UpdateMilage(double driven)
        {
            Logger.Debug(LogSource, "Prev Mileage : {0}, driven : {1}", m_mileage, driven);
            // No unit conversion is done, so driven must be in the same unit as the stored
            // mileage.
            m_mileage += driven;
        }

        /// <summary>
        /// Metres in one unit of the mileage.
        /// </summary>
        private double MetersPerUnit
        {
            get { return m_unit == LocationHelper.MileageMeasure.Miles ? 1609.344 : m_unit == LocationHelper.MileageMeasure.NauticalMiles ? 1852.0 : 1000.0; }
        }

        public event EventHandler StartMoving;
        public event EventHandler Stopped;

        private static readonly string LogSource = "LocationProvider";
    }
}
