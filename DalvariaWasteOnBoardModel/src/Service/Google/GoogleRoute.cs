/*
 * Plain serializable holders for a route result split into steps. GoogleRoute carries a text
 * duration, a numeric distance, a duration in seconds, start and end coordinates and its list of
 * GoogleRouteStep objects. Each step carries its own text duration and distance, coordinates, HTML
 * instructions, line string and maneuver. Coordinates use IGeoCoordinate from the PolylineEncoder
 * library, and the only computed member, PolyLines, reads the Line of each step in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PolylineEncoder.Pcl.Net.Models;


namespace Dalvaria.WasteOnBoard.Model.Service.Google
{
    [Serializable]
    public class GoogleRoute
    {
        public GoogleRoute()
        {
        }

        public string DurationStr
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// Numeric, unlike the step's Distance string; this is the value Route.DistanceInKm adds
        /// up.
        /// </summary>
        public double Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public int DurationInSec
        {
            get { return _durationInSec; }
            set { _durationInSec = value; }
        }

        public IGeoCoordinate StartCoordinate
        {
            get { return _startGeoCoordinate; }
            set { _startGeoCoordinate = value; }
        }

        public IGeoCoordinate EndCoordinate
        {
            get { return _endGeoCoordinate; }
            set { _endGeoCoordinate = value; }
        }

        public List<GoogleRouteStep> Steps
        {
            get { return _steps; }
            set { _steps = value; }
        }


        private string _duration;
        private double _distance;
        private int _durationInSec;
        private IGeoCoordinate _startGeoCoordinate;
        private IGeoCoordinate _endGeoCoordinate;
        private List<GoogleRouteStep> _steps;

        /// <summary>
        /// Needs Steps set first: with a null list, Select throws ArgumentNullException. An empty
        /// list gives an empty result, and a step with a null Line gives a null entry at its
        /// position.
        /// </summary>
        public List<string> PolyLines => _steps.Select(x => x.Line).ToList();
    }


    [Serializable]
    public class GoogleRouteStep
    {
        public GoogleRouteStep()
        {
        }

        public string Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// Stored as a string, so unlike GoogleRoute.Distance it must be parsed before any
        /// arithmetic.
        /// </summary>
        public string Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public IGeoCoordinate StartGeoCoordinate
        {
            get { return _startGeoCoordinate; }
            set { _startGeoCoordinate = value; }
        }

        public IGeoCoordinate EndGeoCoordinate
        {
            get { return _endGeoCoordinate; }
            set { _endGeoCoordinate = value; }
        }

        public string HtmlInstructions
        {
            get { return _htmlInstructions; }
            set { _htmlInstructions = value; }
        }

        public string Line
        {
            get { return _line; }
            set { _line = value; }
        }

        public string Maneuver
        {
            get { return _maneuver; }
            set { _maneuver = value; }
        }


        private string _duration;
        private string _distance;
        private IGeoCoordinate _startGeoCoordinate;
        private IGeoCoordinate _endGeoCoordinate;
        private string _htmlInstructions;
        private string _line;
        private string _maneuver;
    }
}
