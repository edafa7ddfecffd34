/*
 * Nested event data types of FleetManagerSession for login and driver messages; the driver-message
 * one has an internal constructor, so only this assembly creates it.
 */
using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace Dalvaria.WasteOnBoard.Model.Fleet
{
  public partial class FleetManagerSession
	{
    public class LoginEventArgs : EventArgs
    {
      public LoginEventArgs(bool succ, string message) 
      {}
    }

    public class DriverMessageEventArgs : EventArgs
    {
      internal DriverMessageEventArgs(DriverMessage message, 
                                      List<Truck> receivers)
      {
      }
    }
	}
}
