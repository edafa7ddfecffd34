using System;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using UIKit;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Foundation;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.Break
{
    [Register("BreakLocationCard")]
    public class BreakLocationCard : UIViewController, ICardItem
    {
        /// <summary>
        /// The model is not kept by this card.
        /// </summary>
        public BreakLocationCard(DriversTeamModel model)
        {
        }

        #region Computed Properties

        [Outlet]
        UISegmentedControl segmentBreakLocation { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is at home base.
        /// </summary>
        /// <value><c>true</c> if this instance is at home base; otherwise, <c>false</c>.</value>
        public bool AtHomeBase { get { return segmentBreakLocation.SelectedSegment==0; } }


        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Views the did load.
        /// </summary>
        public override void ViewDidLoad()
        {
        }

        /// <summary>
        /// Locations the changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void LocationChanged(object sender, EventArgs e)
        {
        }

/// <summary>
/// Handlers given to this event are discarded.
/// </summary>
public event System.EventHandler CardItemUpdated
{
    add
    {
    }
    remove
    {
    }
}

#region ICardItem implementation

public UIView CardView
{
    get { return View; }
}

        #endregion
        internal void UpdateView()
        {
        }
        #pragma warning disable 169

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
        }
        #pragma warning restore 169

        #endregion
    }
}
