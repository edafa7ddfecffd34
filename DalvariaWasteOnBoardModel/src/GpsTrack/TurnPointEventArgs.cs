/*
 * Event data carrying one TurnPoint, fixed at construction and read-only afterwards.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
    public class TurnPointEventArgs : EventArgs
    {
        public TurnPointEventArgs(TurnPoint turn)
        {
            Turn = turn;
        }

        public TurnPoint Turn
        {
            get; private set;
        }
    }
}
