/*
 * A table screen that lists the session gully's reason counts, each entry a reason with its count
 * aligned right. ViewDidLoad sets the title, describes a layout with a reason row and a count row,
 * sorts the counts, turns them into text pairs, and hands them to a history table source bound to
 * the job and the table view before loading it. Job and Session must both be set before the view
 * loads, since ViewDidLoad reads them.
 */
using System.Linq;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Gully;

namespace WasteOnBoard.Gully
{
    public class GullyHistoryTableViewController : UITableViewController
    {
        public Job Job { set; private get; }
        public Session Session { set; private get; }
        
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Cells span the full table width instead of the readable-content width.
            TableView.CellLayoutMarginsFollowReadableWidth = false;

            Title = TextConstants.GetText("Gully");

            var table = new I18n.MyTable( "Gully" );
            var section = new MyTableSection( table );
            section.AddRow( "Reason", fn: "title", font: 14, viewType: MyTableViewType.Label );
            section.AddRow( "Count", fn: "subtitle", font: 12, align: Alignment.Right, viewType: MyTableViewType.Label );
            table.AddSection( section );

            // Session.Gully must be set; each of its ReasonCounts pairs a reason key with a count
            // value.
            Dalvaria.WasteOnBoard.Model.Gully.Gully  _gully = Session.Gully;
            var source = new HistoryTableSource( Job, table, TableView );
            
            // Six reasons sort after every other name because their keys are long "Z" strings;
            // Flooding and a car on the gully share a key, so their order between them is not fixed.
            var reasons = _gully.ReasonCounts.ToList()
                .OrderBy( rc => rc.Key == GullyReasonType.DefectiveOrBlockedConnection ? "ZZZZZZZZZZZZZZZZZZZZ"
                    : rc.Key == GullyReasonType.BrokenCover ? "ZZZZZZZZZZZZZZZZZZZZZ" 
                    : rc.Key == GullyReasonType.Flooding ? "ZZZZZZZZZZZZZZZZZZZZZZ"
                    : rc.Key == GullyReasonType.CarOnGully ? "ZZZZZZZZZZZZZZZZZZZZZZ"
                    : rc.Key == GullyReasonType.CarOnGully ? "ZZZZZZZZZZZZZZZZZZZZZZZ"
                    : rc.Key == GullyReasonType.Other ? "ZZZZZZZZZZZZZZZZZZZZZZZZ"
                    : rc.Key == GullyReasonType.PatrolCheck ? "ZZZZZZZZZZZZZZZZZZZZZZZZZ"  
                    : rc.Key.ToString() )
                .Select( pair => new { Reason = pair } );
            // Each group is one distinct reason and count pair, turned into strings. GroupBy
            // yields groups in the order their keys first appear, so the sort above is kept.
            var gullyGrouped = from gl in reasons
                group gl by new
                {
                    Reason = gl.Reason.Key.ToString(),
                    Count = gl.Reason.Value
                }
                into glGroup
                select new
                {
                    Reason = glGroup.Key.Reason,
                    Count = glGroup.Key.Count.ToString(),
                    TextAlignment = UITextAlignment.Right
                };


            // All entries go to section 0 before Load is called.
            source.Add(0, gullyGrouped);
            source.Load();
        }
    }
}
