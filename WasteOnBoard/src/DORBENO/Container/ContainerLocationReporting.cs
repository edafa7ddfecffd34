using System;
using System.Threading.Tasks;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.Helper;

namespace WasteOnBoard.DORBENO.Container
{
    /// <summary>What reporting a location requires (Settings.RequirementFlags).</summary>
    public enum ReportingRequirement
    {
        AddressLookup,
        InGeoFence
    }

    /// <summary>What a driver reports for a route.</summary>
    public enum RouteReportType
    {
        ContainerLocation
    }

    public enum ReportingResult
    {
        Completed,
        Failed
    }

    /// <summary>
    /// Lets the driver confirm a report on the device: Start asks, and its task ends Completed when
    /// the driver confirms, Failed when not.
    /// </summary>
    public class PerformReportingMobilelController
    {
        const string LogSource = "PerformReporting";

        public RouteReportType ReportType { get; private set; }

        public Task<ReportingResult> Start(RouteReportType type)
        {
            ReportType = type;
            var result = new TaskCompletionSource<ReportingResult>();
            var alert = UIAlertController.Create("Report", "Report the " + type + " here?", UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("Report", UIAlertActionStyle.Default, a => result.TrySetResult(ReportingResult.Completed)));
            alert.AddAction(UIAlertAction.Create("Cancel", UIAlertActionStyle.Cancel, a => result.TrySetResult(ReportingResult.Failed)));
            NavHelper.PresentingJobVC.PresentViewController(alert, true, null);
            return result.Task;
        }

        /// <summary>Records in the log that the container location was reported.</summary>
        public void ReportContainerLocation()
        {
            var position = Device.LocationProvider.Location;
            Logger.Info(LogSource, "{0} reported at {1}", ReportType, position == null ? "no position" : position.Latitude + "," + position.Longitude);
        }
    }

    /// <summary>Asks the driver whether to clear the reported location of a container.</summary>
    public class ResetContainerlocationController
    {
        private readonly JobAddress _address;

        public ResetContainerlocationController(JobAddress address)
        {
            _address = address;
        }

        public void Show(UIViewController parent)
        {
            var alert = UIAlertController.Create("Container location", "Reset the reported location?", UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("Reset", UIAlertActionStyle.Destructive, a => _address.ResetLocation()));
            alert.AddAction(UIAlertAction.Create("Cancel", UIAlertActionStyle.Cancel, null));
            parent.PresentViewController(alert, true, null);
        }
    }

    /// <summary>
    /// Asks the driver to report a container's location; when atCurrentPosition, the truck's
    /// current position is taken as the container's.
    /// </summary>
    public class ReportContainerLocationController
    {
        private readonly JobAddress _address;
        private readonly bool _atCurrentPosition;

        public ReportContainerLocationController(JobAddress address, bool atCurrentPosition)
        {
            _address = address;
            _atCurrentPosition = atCurrentPosition;
        }

        public event EventHandler OnProcessFinished;

        public void Show(UIViewController parent)
        {
            var alert = UIAlertController.Create("Container location", "Report the container's location?", UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("Report", UIAlertActionStyle.Default, a => Report()));
            alert.AddAction(UIAlertAction.Create("Cancel", UIAlertActionStyle.Cancel, null));
            parent.PresentViewController(alert, true, null);
        }

        private void Report()
        {
            var position = Device.LocationProvider.Location;
            if (_atCurrentPosition && position != null)
            {
                _address.Latitude = position.Latitude;
                _address.Longitude = position.Longitude;
            }
            _address.State = JobAddressState.Reported;
            OnProcessFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}
