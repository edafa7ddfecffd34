using System;

namespace WasteOnBoard.DORBENO.Instruction
{
    /// <summary>
    /// Names the image file to delete.
    /// </summary>
    public class DeleteEventArgs : EventArgs
    {
        /// <summary>
        /// fileName is not stored by this constructor.
        /// </summary>
        public DeleteEventArgs(string fileName)
        {
           
        }

        public string ImageFileName
        {
            set
            {
               
            }
        }
    }
}
