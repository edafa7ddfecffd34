/*
 * Event data that carries one image file name, set by the constructor and changeable afterwards.
 */
using System;

namespace WasteOnBoard.DORBENO.Instruction
{
    public class DeleteEventArgs : EventArgs
    {
        public DeleteEventArgs(string fileName)
        {
            ImageFileName = fileName;
        }

        public string ImageFileName { get; set; }
    }
}
