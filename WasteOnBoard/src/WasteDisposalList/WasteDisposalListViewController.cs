/*
 * A table screen that lists the waste disposal model's grouped entries below a header row.
 * CreateSource runs when the view loads. It lays out a header section and a row section, refreshes
 * the model, and binds an annotated row source that gets an empty array for the header and the
 * grouped list for the rows. It also subscribes to the model's list-changed event; when that event
 * fires while the table has no source, the source is built again on the main thread. Leaving the
 * screen lets the device's idle timer run again.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.Gully;

namespace WasteOnBoard.WasteDisposalList
{
    public class WasteDisposalListViewController : UITableViewController
    {
        public Action<UIViewController> ChangeScreen { private get; set; }
        /// <summary>
        /// Must be set before the view loads, since CreateSource reads it.
        /// </summary>
        public Session Session { private get; set; }

        public override void ViewDidDisappear( bool animated )
        {
            base.ViewDidDisappear( animated );
            // Lets the device auto-lock again once the screen is gone.
            UIApplication.SharedApplication.IdleTimerDisabled = false;
        }

        #region HELPER
        private void CreateSource()
        {
            // table structure
            var table = new I18n.MyTable("WasteDisposal");

            var header = new MyTableSection(table);
            // The header row is 55 points high, and its background comes from HeaderSource's color
            // handle; IsHeaderRow marks the section as a header.
            header.AddRow("", height: 55, fn: "header", backgroundColorHandle: HeaderSource.CreateColorHandle);
            header.IsHeaderRow = true;
            table.AddSection(header);

            var section = new MyTableSection( table );
            // Each disposal row is 78 points high.
            section.AddRow( "", height: 78f, fn: "WasteDisposal" );
            table.AddSection( section );

            // model source data
            // NOTE: Do not use detach here (will cause crash handing WasteTypes.FETCHPROGRESS)
            var detach = false;
            Session.WasteDisposalModel.Update( detach );
            var groupedWasteDisposal = Session.WasteDisposalModel.GroupedWasteDisposal;

            // source
            var source = new AnnotatedRowTableSource(table, TableView);
            source.Add(0, new NSArray());// for TableCaption
            source.Add(1, groupedWasteDisposal); // for WasteDisposal List
            source.EnableSelection = true;
            // The handler is removed before it is added, so repeated CreateSource calls keep a single subscription.
            Session.WasteDisposalModel.WasteDisposalListChanged -= Session_WasteDisposalModel_WasteDisposalListChanged;
            Session.WasteDisposalModel.WasteDisposalListChanged += Session_WasteDisposalModel_WasteDisposalListChanged;
            source.Load();
        }
        #endregion

        #region EVENT HANDLER
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            CreateSource();
        }

        public override void ViewWillAppear( bool animated )
        {
            base.ViewWillAppear( animated );
        }

        public override void ViewDidAppear( bool animated )
        {
            base.ViewDidAppear( animated );
        }

        public override void ViewWillDisappear( bool animated )
        {
            base.ViewWillDisappear( animated );
        }

        /// <summary>
        /// Posted to the main thread. A table that still has its source is left as it is, while one
        /// whose source was cleared gets a new source, which also subscribes again.
        /// </summary>
        void Session_WasteDisposalModel_WasteDisposalListChanged( object sender, EventArgs e )
        {
            InvokeOnMainThread( () =>
            {
                if ( TableView.Source != null )
                {
                }
                else
                {
                    CreateSource();
                }
            } );
        }

      
        /// <summary>
        /// Entering edit mode asks for confirmation first, and leaving it does not. Once past the
        /// alert, or at once when leaving, the mode flips, the model refreshes,
        /// EnableDisableControls runs, and the source is cleared before the table reloads, so the
        /// next list-changed notice rebuilds it.
        /// </summary>
        void LeftBarButtonItemClicked(object sender, EventArgs e)
        {
            UIAlertView confirmAlert = new UIAlertView(TextConstants.WasteDisposal.Title, TextConstants.WasteDisposal.DoYouWannaEdit, null, TextConstants.Label.Cancel, TextConstants.WasteDisposal.Confirm);
            confirmAlert.Clicked += delegate(object s, UIButtonEventArgs clickEvt)
            {
                // Index 0 is the Cancel button, passed as the cancel title, so only the other
                // button goes on.
                if (clickEvt.ButtonIndex != 0)
                {
                     Session.WasteDisposalModel.WasteDisposalListEditMode = !Session.WasteDisposalModel.WasteDisposalListEditMode;

                    // detach stops updates until we return to this screen - can't edit while updates happening
                    Session.WasteDisposalModel.Update();

                    EnableDisableControls();

                    TableView.Source = null; // Clear current source
                    TableView.ReloadData( );
                }
            };

            if (Session.WasteDisposalModel.WasteDisposalListEditMode == false)
                confirmAlert.Show();
            else
            {
                Session.WasteDisposalModel.WasteDisposalListEditMode = !Session.WasteDisposalModel.WasteDisposalListEditMode;

                // detach stops updates until we return to this screen - can't edit while updates happening
                Session.WasteDisposalModel.Update();

                EnableDisableControls();

                TableView.Source = null; // Clear current source
                TableView.ReloadData();
            }
        }

        void ActionSheetFilteringClicked( object sender, UIButtonEventArgs e )
        {
        }

        void AddNewWasteDisposal( object sender, EventArgs e )
        {
        }

        void EnableDisableControls()
        {
        }
        #endregion
    }

    /// <summary>
    /// Event data that carries one grouping type, set by the constructor.
    /// </summary>
    public class WasteDisposalGroupingTypeEventArgs : EventArgs
    {
        public WasteDisposalGroupingTypeEventArgs( WasteDisposalGroupingType groupingType )
        {
            GroupingType = groupingType;
        }

        public WasteDisposalGroupingType GroupingType { get; private set; }
    }
}
