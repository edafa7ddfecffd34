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
        readonly DriversTeamModel _model;

        /// <summary>
        /// Where the team's break is: at the home base (segment 0) or on the road (1).
        /// </summary>
        public BreakLocationCard(DriversTeamModel model)
        {
            _model = model;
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
            base.ViewDidLoad();
            View.Frame = new CoreGraphics.CGRect(0, 0, DriverBreakCard.DimCardWidth, 50);
            segmentBreakLocation = new UISegmentedControl(new CoreGraphics.CGRect(10, 10, DriverBreakCard.DimCardWidth - 20, 30)) { AccessibilityIdentifier = "Break location" };
            segmentBreakLocation.InsertSegment("Home base", 0, false);
            segmentBreakLocation.InsertSegment("On the road", 1, false);
            segmentBreakLocation.ValueChanged += LocationChanged;
            View.AddSubview(segmentBreakLocation);
            UpdateView();
        }

        /// <summary>
        /// Locations the changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void LocationChanged(object sender, EventArgs e)
        {
            _model.CurrentBreakIsAtHomeBase = AtHomeBase;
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
            if (segmentBreakLocation != null)
                segmentBreakLocation.SelectedSegment = _model.CurrentBreakIsAtHomeBase ? 0 : 1;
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
