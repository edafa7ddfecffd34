/*
 * Describes a feature, reported by Kind as Feature.DefaultCoordinates, that exposes a default map
 * view as a latitude and longitude with latitude and longitude spans. Each value sits in a private
 * field behind a read-only public property. Two nested private types group the same kind of
 * numbers, one as a rectangle given by two corners and one as a centre point with spans.
 */
using System.Diagnostics;


namespace Dalvaria.WasteOnBoard.Model.Features {
    /// <summary>
    /// This module can set the default global coordinates for where to view app.
    /// </summary>
    public class DefaultCoordinatesFeature : IFeature {
        /// <summary>
        /// Identifies this implementation to callers that work through IFeature; the value is fixed
        /// and depends on no field.
        /// </summary>
        public Feature Kind {
            get { return Feature.DefaultCoordinates; }
        }

        /// <summary>
        /// The coordinate and span fields start at -1 before any value is stored in them, and the
        /// public properties return the fields as they stand.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double _latitude = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double _longitude = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double _latitudeDelta = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double _longitudeDelta = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _DefaultSet;

        //public properties

        public double Latitude { get { return _latitude; } private set {} }
        public double Longitude { get { return _longitude; } private set {} }
        public double LatitudeDelta { get { return _latitudeDelta; } private set {} }
        public double LongitudeDelta { get { return _longitudeDelta; } private set {} }

        public DefaultCoordinatesFeature () {
        }

        public DefaultCoordinatesFeature (string countryCode, double latitude, double longitude) {
        }

        /// <summary>
        /// rectangle bounding box inside which data will be visible
        /// </summary>
        class BoundingBox {
            /// <summary>
            /// The box is kept as two corners, (_x1, _y1) and (_x2, _y2), and the X1 to Y2 getters
            /// return these fields directly.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            double _x1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            double _y1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            double _x2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            double _y2;

            public BoundingBox (double x1, double y1, double x2, double y2) {
            }

            public double X1 { get { return _x1; } private set {} }
            public double Y1 { get { return _y1; } private set {} }
            public double X2 { get { return _x2; } private set {} }
            public double Y2 { get { return _y2; } private set {} }
        }
        class DefaultCoordinates {
            /// <summary>
            /// Unlike the outer class, these fields have no initializer, so they start at 0.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            double _latitude;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            double _longitude;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            double _latitudeDelta;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            double _longitudeDelta;

            public DefaultCoordinates (double lat, double lng, double latDelta, double lngDelta) {
            }

            public double Latitude { get { return _latitude; } private set {} }
            public double Longitude { get { return _longitude; } private set {} }
            public double LatitudeDelta { get { return _latitudeDelta; } private set {} }
            public double LongitudeDelta { get { return _longitudeDelta; } private set {} }
        }

        public void SetDefaultCordinates (double lat, double lng) {
        }

        bool m_DefaultSet { set {}}

        public void LocateDefaultCoordinates () {
        }
    }
}
