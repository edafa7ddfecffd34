/*
 * Edits one gully record from a nib-loaded table cell: a cleaned switch, seven reason switches, a
 * car-on-gully switch and free text for the Other reason. Setting Gully copies the record into the
 * controls. The handlers attached in AwakeFromNib write changes straight back into the record and
 * usually raise CardItemUpdated. Reason switch n stands for the reason with value n, and at most
 * five reasons count at once: EnableForm disables the switches that are off once the cap is
 * reached, and OnReasonChange shows an alert when turning one on passes it. The commit button and
 * the car switch show or hide the reason rows, and the content view grows or shrinks with them.
 */
using System;
using System.Linq;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

using Timer = System.Timers.Timer;
using Dalvaria.WasteOnBoard.Model.Gully;

namespace WasteOnBoard.Gully
{
    [Register("GullyCleaningCell")]
    public partial class GullyCleaningCell : UITableViewCell, ICardItem
    {
        /// <summary>
        /// The cap on reasons counted at once; CarOnGully and None are left out of every count
        /// against it.
        /// </summary>
        private const int MaxSelectedReason = 5;
        public static readonly UINib Nib;

        /// <summary>
        /// The record the controls edit. Every handler dereferences it, so Gully must be set before
        /// the user can touch a control.
        /// </summary>
        private Dalvaria.WasteOnBoard.Model.Gully.Gully _gully;

        static GullyCleaningCell ()
        {
            // Loaded once, when the type is first used, and shared by every cell.
            Nib = UINib.FromName ("GullyCleaningCell", NSBundle.MainBundle);

           
        }

        protected GullyCleaningCell (IntPtr handle) : base (handle)
        {
            
        }

        /// <summary>
        /// The content view serves as the card's view, so its frame is the one ShowCarGully
        /// resizes.
        /// </summary>
        public UIView CardView
        {
            get { return ContentView; }
        }

        public event EventHandler CardItemUpdated ;

        /// <summary>
        /// And-ed into every reason switch's enabled state, and into commit's while the car is on
        /// the gully. Set Enable before Gully, since the Gully setter calls EnableForm, which reads
        /// this. It starts false, so until it is set the reason switches come out disabled.
        /// </summary>
        bool _enable;
        public bool Enable
        {
            set { _enable = value; } 
        }

        /// <summary>
        /// The gully the cell marks cleaned or not, with the reasons it was not; its switches show it.
        /// </summary>
        public Dalvaria.WasteOnBoard.Model.Gully.Gully Gully
        {
            get { return _gully; }
            set
            {
                _gully = value;
                // Switch i counts from 0 and stands for reason i + 1. A gully with reasons 2 and 5
                // turns on switchReason2 and switchReason5 and turns the others off.
                var reasons = new[] { switchReason1, switchReason2, switchReason3, switchReason4, switchReason5, switchReason6, switchReason7 };
                for (int i = 0; i < reasons.Length; i++)
                    reasons[i].On = value.Reasons.Any(r => r.Reason == (GullyReasonType)(i + 1));
                // Only a true value turns the switch on.
                switchCleaned.On = value.IsCleaned == true;
                switchCarGully.On = value.IsCarGully;
                // The gully and its CustomReason must not be null here.
                txtOther.Text = value.CustomReason.Value;
                // Enabled states are worked out from the loaded reasons before the user acts.
                EnableForm();
            }
        }

        /// <summary>
        /// The switches change the gully: cleaned or not, each reason, the car on it; the text is the
        /// Other reason's. The owner hears each change (CardItemUpdated).
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // reason is computed inside the loop body, so each handler keeps its own value rather
            // than the last i; switchReason1 reports reason 1.
            var reasons = new[] { switchReason1, switchReason2, switchReason3, switchReason4, switchReason5, switchReason6, switchReason7 };
            for (int i = 0; i < reasons.Length; i++)
            {
                var reason = (GullyReasonType)(i + 1);
                reasons[i].ValueChanged += (sender, e) => OnReasonChange(sender, reason);
            }
            switchCleaned.ValueChanged += OnCleanedChange;
            // Adds or removes CarOnGully. SwitchCarGully_TouchUpInside then sets the switch back
            // from IsCarGully and shows or hides the reason rows before the owner is told.
            switchCarGully.ValueChanged += (sender, e) =>
            {
                if (switchCarGully.On)
                    _gully.AddReason(GullyReasonType.CarOnGully);
                else
                    _gully.RemoveReason(GullyReasonType.CarOnGully);
                SwitchCarGully_TouchUpInside(sender, GullyReasonType.CarOnGully);
                CardItemUpdated?.Invoke(this, EventArgs.Empty);
            };
            btnCommit.TouchUpInside += BtnCommitOnTouchUpInside;
            // Each keystroke stores the text and keeps the Other reason in step: the reason is
            // removed, then added back only when the text is not empty.
            txtOther.EditingChanged += (sender, e) =>
            {
                _gully.CustomReason.Value = txtOther.Text;
                _gully.RemoveReason(GullyReasonType.Other);
                if (!string.IsNullOrEmpty(txtOther.Text))
                    _gully.AddReason(GullyReasonType.Other);
                CardItemUpdated?.Invoke(this, EventArgs.Empty);
            };
        }

        /// <summary>
        /// Sets the car switch from IsCarGully and each reason switch's enabled state from _enable,
        /// and recomputes whether the car switch may be used. It then shows the reason rows, with
        /// commit following _enable, when the car is on the gully, and hides them otherwise.
        /// </summary>
        private void SwitchCarGully_TouchUpInside(object sender, GullyReasonType carGully)
        {
            switchCarGully.On = _gully.IsCarGully; 
            switchReason1.Enabled = switchReason2.Enabled = switchReason3.Enabled =
            switchReason4.Enabled = switchReason5.Enabled = switchReason6.Enabled = switchReason7.Enabled = _enable;

            var count = _gully.Reasons.Count(r => r.Reason != GullyReasonType.CarOnGully) == 0 &&
                        SelectedReasons.Count(r => r != GullyReasonType.CarOnGully && r != GullyReasonType.None) >= MaxSelectedReason;
            switchCarGully.Enabled = count &&  _enable;

            if (_gully.IsCarGully)
            {
                btnCommit.Enabled = _enable;
                ShowCarGully(false);
            }
                
            else
                ShowCarGully(true);
        }

       
        

        /// <summary>
        /// With the car on the gully this only shows the reason rows. Otherwise each reason on the
        /// gully that no switch has on is removed, and the rows are hidden. Example: reasons 2 and
        /// 4 on the gully with only switch 2 on keeps 2 and removes 4.
        /// </summary>
        private void BtnCommitOnTouchUpInside(object sender, EventArgs eventArgs)
        {
            if (_gully.IsCarGully)
            {
                ShowCarGully(false);
            }
            else
            {
                // Taken into a list first, as RemoveReason changes _gully.Reasons inside the foreach.
                var unselectedReasons = _gully.Reasons.Where(r => !SelectedReasons.Any(s => s == r.Reason)).ToList();
                foreach (var unselectedReason in unselectedReasons)
                {
                    _gully.RemoveReason(unselectedReason.Reason);
                }

                ShowCarGully(true);
            }
            
        }

        /// <summary>
        /// Adds the switched reason to the gully or removes it first; the cap check, EnableForm and
        /// the owner's notice follow.
        /// </summary>
        private void OnReasonChange(object sender, GullyReasonType reason)
        {
            UISwitch @switch = (UISwitch)sender;
            if (@switch.On)
            {
                _gully.AddReason(reason);
            }
            else
            {
                _gully.RemoveReason(reason);

                // Turning off the Other reason clears the free text and blocks editing of txtOther
                // until its switch is on again.
                if (reason == GullyReasonType.Other)
                {
                    txtOther.Text = null;
                    txtOther.ShouldBeginEditing = x => @switch.On;
                }
            }
            // A reason on the gully and selected counts once.
            var count = _gully.Reasons.Select(r => r.Reason).Union(SelectedReasons).Count(r => r != GullyReasonType.CarOnGully && r != GullyReasonType.None);
            // Only a switch turned on can push the count over the cap; that shows the error and
            // returns before EnableForm and CardItemUpdated.
            if (@switch.On && count > MaxSelectedReason)
            {
                // Example: gully reasons 1 to 5 plus switch 6 turned on give the union 1 to 6.
                // That is a count of 6, over the cap of 5, so the alert shows.
                ShowErrorForMaxReason();
                return;
            }

            EnableForm();
            

            if (CardItemUpdated != null)
            {
                CardItemUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Formats the cap into the {0} of the warning text.
        /// </summary>
        private static void ShowErrorForMaxReason()
        {
            AppDelegateCommon.SharedInstance.ShowAlert(TextConstants.Label.Warning, TextConstants.GetFormattedText("At most {0} reasons can be selected", new object[] { MaxSelectedReason }), TextConstants.Label.Done);
        }

        /// <summary>
        /// Commit is enabled when the gully has any reason besides CarOnGully or any reason switch
        /// is on. When nothing is counted, each reason switch follows _enable and the car switch
        /// gets its own rule. Otherwise a switch stays usable if it is on or the count is under the
        /// cap. Example with _enable true: a count of 5 keeps the five switches that are on enabled
        /// and disables the other two, while a count of 4 enables all seven.
        /// </summary>
        private void EnableForm()
        {
            btnCommit.Enabled = ( _gully.Reasons.Count(r => r.Reason != GullyReasonType.CarOnGully) + SelectedReasons.Count(r => r != GullyReasonType.CarOnGully && r != GullyReasonType.None) ) > 0;
            var count = _gully.Reasons.Select(r => r.Reason).Union(SelectedReasons).Count(r => r != GullyReasonType.CarOnGully && r != GullyReasonType.None);
            if (count == 0)
            {
                switchReason1.Enabled = switchReason2.Enabled = switchReason3.Enabled =
                    switchReason4.Enabled = switchReason5.Enabled = switchReason6.Enabled = switchReason7.Enabled =  _enable;

                switchCarGully.Enabled = _gully.Reasons.Count(r => r.Reason != GullyReasonType.CarOnGully) == 0 &&
                                         SelectedReasons.Count(r => r != GullyReasonType.CarOnGully && r != GullyReasonType.None) >= MaxSelectedReason;
                return;
            }
            switchReason1.Enabled = (count < MaxSelectedReason || switchReason1.On) && _enable;
            switchReason2.Enabled = (count < MaxSelectedReason || switchReason2.On) && _enable;
            switchReason3.Enabled = (count < MaxSelectedReason || switchReason3.On) && _enable;
            switchReason4.Enabled = (count < MaxSelectedReason || switchReason4.On) && _enable;
            switchReason5.Enabled = (count < MaxSelectedReason || switchReason5.On) && _enable;
            switchReason6.Enabled = (count < MaxSelectedReason || switchReason6.On) && _enable;
            switchReason7.Enabled = (count < MaxSelectedReason || switchReason7.On) && _enable;
        }

        /// <summary>
        /// true hides the seven reason rows and shrinks the cell; false shows them and grows it.
        /// Rows already hidden or shown as asked are left so, and the height with them.
        /// </summary>
        private void ShowCarGully(bool hidden)
        {
            // switchReason7 stands in for the fourteen row controls, which this method hides and
            // shows together. The guard keeps a repeated call from shrinking or growing the cell
            // twice.
            if (switchReason7.Hidden == hidden)
                return;
            lblReason1.Hidden = lblReason2.Hidden = lblReason3.Hidden = lblReason4.Hidden =
                lblReason5.Hidden = lblReason6.Hidden = lblReason7.Hidden =
                switchReason1.Hidden = switchReason2.Hidden = switchReason3.Hidden = switchReason4.Hidden =
                    switchReason5.Hidden = switchReason6.Hidden = switchReason7.Hidden = hidden;

            // The step is the gap from the bottom of switch 7 to the top of txtOther, plus 20.
            // Example: switch 7 at y 300 and 31 high, with txtOther at y 340, gives 340 − 300 − 31
            // + 20 = 29 points.
            var nFloat = txtOther.Frame.Location.Y - switchReason7.Frame.Location.Y - switchReason7.Frame.Height + 20;
            
            // Only the height changes; the origin goes to 0,0 and the width is kept.
            ContentView.Frame = new CoreGraphics.CGRect(0, 0, ContentView.Frame.Width,
                hidden ?
                ContentView.Frame.Height - nFloat :
                ContentView.Frame.Height + nFloat);
        }

        private void OnCleanedChange(object sender, EventArgs e)
        {
            UISwitch @switch = (UISwitch)sender;
            // Checking stamps ProcessTime with the current local time; unchecking sets IsCleaned
            // false and ProcessTime to null.
            _gully.IsCleaned = @switch.On;
            _gully.ProcessTime = @switch.On ? DateTime.Now : (DateTime?)null;
            CardItemUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The reason of each switch that is on, None for each one that is off; switch n stands for reason n.
        /// </summary>
        private GullyReasonType[] SelectedReasons
        {
            get
            {
                // Built fresh on each read: seven entries in switch order, taken from each
                // switch's current On state.
                return new[] { switchReason1, switchReason2, switchReason3, switchReason4, switchReason5, switchReason6, switchReason7 }
                    .Select((s, i) => s.On ? (GullyReasonType)(i + 1) : GullyReasonType.None).ToArray();
            }
        }

        [Outlet]
        UIButton btnCommit { get; set; }

        [Outlet]
        UILabel lblCarGully { get; set; }

        [Outlet]
        UILabel lblOther { get; set; }

        [Outlet]
        UILabel lblReason1 { get; set; }

        [Outlet]
        UILabel lblReason2 { get; set; }

        [Outlet]
        UILabel lblReason3 { get; set; }

        [Outlet]
        UILabel lblReason4 { get; set; }

        [Outlet]
        UILabel lblReason5 { get; set; }

        [Outlet]
        UILabel lblReason6 { get; set; }

        [Outlet]
        UILabel lblReason7 { get; set; }

        [Outlet]
        UISwitch switchCarGully { get; set; }

        [Outlet]
        UISwitch switchCleaned { get; set; }

        [Outlet]
        UISwitch switchReason1 { get; set; }

        [Outlet]
        UISwitch switchReason2 { get; set; }

        [Outlet]
        UISwitch switchReason3 { get; set; }

        [Outlet]
        UISwitch switchReason4 { get; set; }

        [Outlet]
        UISwitch switchReason5 { get; set; }

        [Outlet]
        UISwitch switchReason6 { get; set; }

        [Outlet]
        UISwitch switchReason7 { get; set; }

        [Outlet]
        UITextField txtOther { get; set; }

        /// <summary>
        /// Disposes each outlet that is set and nulls it, so a second call does nothing.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            if (btnCommit != null) {
                btnCommit.Dispose ();
                btnCommit = null;
            }

            if (lblCarGully != null) {
                lblCarGully.Dispose ();
                lblCarGully = null;
            }

            if (lblOther != null) {
                lblOther.Dispose ();
                lblOther = null;
            }

            if (lblReason1 != null) {
                lblReason1.Dispose ();
                lblReason1 = null;
            }

            if (lblReason2 != null) {
                lblReason2.Dispose ();
                lblReason2 = null;
            }

            if (lblReason3 != null) {
                lblReason3.Dispose ();
                lblReason3 = null;
            }

            if (lblReason4 != null) {
                lblReason4.Dispose ();
                lblReason4 = null;
            }

            if (lblReason5 != null) {
                lblReason5.Dispose ();
                lblReason5 = null;
            }

            if (lblReason6 != null) {
                lblReason6.Dispose ();
                lblReason6 = null;
            }

            if (lblReason7 != null) {
                lblReason7.Dispose ();
                lblReason7 = null;
            }

            if (switchCarGully != null) {
                switchCarGully.Dispose ();
                switchCarGully = null;
            }

            if (switchCleaned != null) {
                switchCleaned.Dispose ();
                switchCleaned = null;
            }

            if (switchReason1 != null) {
                switchReason1.Dispose ();
                switchReason1 = null;
            }

            if (switchReason2 != null) {
                switchReason2.Dispose ();
                switchReason2 = null;
            }

            if (switchReason3 != null) {
                switchReason3.Dispose ();
                switchReason3 = null;
            }

            if (switchReason4 != null) {
                switchReason4.Dispose ();
                switchReason4 = null;
            }

            if (switchReason5 != null) {
                switchReason5.Dispose ();
                switchReason5 = null;
            }

            if (switchReason6 != null) {
                switchReason6.Dispose ();
                switchReason6 = null;
            }

            if (switchReason7 != null) {
                switchReason7.Dispose ();
                switchReason7 = null;
            }

            if (txtOther != null) {
                txtOther.Dispose ();
                txtOther = null;
            }
        }
    }
}
