/*
 * Cells report the height they need when laid out at a given width.
 */
using System;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyTableView
{
    public interface IVariableHeightCell
    {
        nfloat GetHeightToFitWidth(nfloat width);
    }
}
