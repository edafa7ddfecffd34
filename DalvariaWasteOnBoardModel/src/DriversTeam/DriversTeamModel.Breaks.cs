using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	// The break register: each driver's last break by sequence number, the team break running,
	// and where the team is.
	public partial class DriversTeamModel : INotifyPropertyChanged
	{
		readonly Dictionary<int, DriverBreak> _driverBreaksRegister = new Dictionary<int, DriverBreak>();
		object _currentLocation;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Each driver's last break, by driver sequence number.
		/// </summary>
		public Dictionary<int, DriverBreak> DriverBreaksRegister { get { return _driverBreaksRegister; } }

		/// <summary>
		/// The breaks that are running.
		/// </summary>
		public List<DriverBreak> DriverBreaksCurrent
		{
			get { return _driverBreaksRegister.Values.Where(b => b.State == DriverBreakState.Started).ToList(); }
		}

		/// <summary>
		/// The current driver's running break, or null.
		/// </summary>
		public DriverBreak CurrentDriverBreak
		{
			get { return DriverBreaksCurrent.FirstOrDefault(b => b.Driver.IsCurrentDriver); }
		}

		public TeamBreak CurrentTeamBreak { get; private set; }

		/// <summary>
		/// Where the team is, as the location provider last reported it; null until known.
		/// </summary>
		public object CurrentLocation
		{
			get { return _currentLocation; }
			set
			{
				_currentLocation = value;
				var handler = PropertyChanged;
				if (handler != null)
					handler(this, new PropertyChangedEventArgs("CurrentLocation"));
			}
		}

		/// <summary>
		/// The role the device's user has in the team: the driver while one is working, else none.
		/// </summary>
		public TeamRoleId? GetEmployeeId()
		{
			return _drivers.Any(d => d.IsValid && d.IsCurrentDriver) ? TeamRoleId.Driver : (TeamRoleId?)null;
		}

		/// <summary>
		/// Notes a driver's break start (with error, if the back office refused it) and tells the
		/// listeners.
		/// </summary>
		public void RegisterDriverBreakStarted(Driver driver, DateTime start, Exception error)
		{
			var driverBreak = new DriverBreak(driver, start) { Error = error };
			if (error == null)
			{
				_driverBreaksRegister[driver.DriverSequenceNumber] = driverBreak;
				driver.CurrentActivity = Driver.DriverActivity.InBreak;
			}
			var handler = DriverBreakStarted;
			if (handler != null)
				handler(this, new DriverBreakResultEventArgs(error == null, driver, CurrentBreakIsAtHomeBase) { DriverBreak = driverBreak });
		}

		public void RegisterDriverBreakEnded(Driver driver, DateTime end, Exception error)
		{
			DriverBreak driverBreak;
			if (!_driverBreaksRegister.TryGetValue(driver.DriverSequenceNumber, out driverBreak))
				driverBreak = new DriverBreak(driver, end);
			if (error == null)
			{
				driverBreak.Finish(end);
				driver.CurrentActivity = Driver.DriverActivity.Working;
			}
			else
				driverBreak.Error = error;
			var handler = DriverBreakEnded;
			if (handler != null)
				handler(this, new DriverBreakResultEventArgs(error == null, driver, CurrentBreakIsAtHomeBase) { DriverBreak = driverBreak });
		}

		/// <summary>
		/// Closes the register's finished breaks, so that a new round of breaks starts.
		/// </summary>
		public void RegisterBreaks()
		{
			foreach (var driverBreak in _driverBreaksRegister.Values.Where(b => b.State == DriverBreakState.Finished).ToList())
				_driverBreaksRegister.Remove(driverBreak.Driver.DriverSequenceNumber);
		}
	}
}
