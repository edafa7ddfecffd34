using System;
using CoreLocation;

namespace WasteOnBoard.Map
{
    public partial class LocateOnMapController
    {
        private EventHandler _processFinished;

        /// <summary>The place chosen on the map when it was saved; null when cancelled.</summary>
        public CLLocationCoordinate2D? Result { get; private set; }

        /// <summary>Raised when the map is saved or cancelled.</summary>
        public event EventHandler OnProcessFinished
        {
            add
            {
                if (_processFinished == null)
                {
                    Saved += ProcessSaved;
                    Cancelled += ProcessCancelled;
                }
                _processFinished += value;
            }
            remove { _processFinished -= value; }
        }

        private void ProcessSaved(object sender, EventArgs e)
        {
            Result = Annotation?.Coordinate;
            _processFinished?.Invoke(this, e);
        }

        private void ProcessCancelled(object sender, EventArgs e)
        {
            Result = null;
            _processFinished?.Invoke(this, e);
        }
    }
}
