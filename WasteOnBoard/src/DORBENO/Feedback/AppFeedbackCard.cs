/*
 * A card loaded from a nib, for rating the app from one to five stars and entering a subject and a
 * description. Tapping star n sets Rating to n, tints stars 1 to n active and the rest inactive,
 * and then raises OnValid. Each time the card appears, or UpdateView is called, the label, text
 * fields and rating are reloaded from the model. A rating outside 1–5 is shown as five stars and
 * stored as 5. Reset clears only the model, and the controls show the cleared values at the next
 * load.
 */
using System;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Feedback;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Feedback
{
    /// <summary>
    /// The registered name, FeedBackCard, differs from the class name.
    /// </summary>
    [Register("FeedBackCard")]
    public class AppFeedbackCard : UIViewController, ICardItem, IUpdatableView
    {
        #region Computed Properties

        [Outlet]
        UIButton btnStar1 { get; set; }

        [Outlet]
        UIButton btnStar2 { get; set; }

        [Outlet]
        UIButton btnStar3 { get; set; }

        [Outlet]
        UIButton btnStar4 { get; set; }

        [Outlet]
        UIButton btnStar5 { get; set; }

        [Outlet]
        UILabel lblFeedback { get; set; }

        [Outlet]
        UILabel lblIntro { get; set; }

        [Outlet]
        UILabel lblRateThisApp { get; set; }

        [Outlet]
        UILabel lblSubject { get; set; }

        [Outlet]
        UITextView txtDescription { get; set; }

        [Outlet]
        UITextField txtFeedBack { get; set; }

        static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }

        public UIView CardView
        {
            get { return View; }
        }

        /// <summary>
        /// This is read live from the text view, so it returns whatever has been typed since the
        /// last load; the view must be loaded first.
        /// </summary>
        public string RateDescription
        {
            get
            {
                return txtDescription.Text;
            }
            
        }

        /// <summary>
        /// This is read live from the subject field, with the same need for a loaded view.
        /// </summary>
        public string RateSubject
        {
            get
            {
                return txtFeedBack.Text;
            }

        }

        /// <summary>
        /// Callers can replace the model, but only this card reads it.
        /// </summary>
        public AppFeedbackModel Model { private get; set; }

        /// <summary>
        /// The rating is set only inside the card, by a star tap or by LoadDataFromModel.
        /// </summary>
        public int Rating { private set { _rating = value; } get { return _rating; } }

        #endregion

        #region Fields

        /// <summary>
        /// The bool argument tells whether Rating lies in 1–5. Raised from the star taps only, so
        /// it is always true in practice.
        /// </summary>
        public event EventHandler<bool> OnValid;
        private const int BorderWidth = 1;
        private static readonly UIColor StarNonActiveColor = UIColor.LightGray;
        private static readonly UIColor StarActiveColor = UIColor.Blue;
        private static readonly UIColor BorderColor = UIColor.FromRGB(225, 225,225);
        private int _rating;
        #endregion


        #region Constructors

        /// <summary>
        /// The nib is chosen by idiom: "FeedBackCardPhone" on a phone, otherwise "FeedBackCardPad".
        /// </summary>
        public AppFeedbackCard(AppFeedbackModel model) : base(UserInterfaceIdiomIsPhone ? "FeedBackCardPhone" : "FeedBackCardPad", null)
        {
            Model = model;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Views the did load.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            CardView.BackgroundColor = UIColor.White;
            CardView.Layer.CornerRadius = 0;
            // Clipping with a zero radius keeps the subviews inside the square bordered frame.
            CardView.Layer.MasksToBounds = true;
            CardView.Layer.BorderColor = BorderColor.CGColor;
            CardView.Layer.BorderWidth = BorderWidth;

            // CardView returns View, so this replaces the white set above; the card ends up clear
            // with its gray border.
            View.BackgroundColor = UIColor.Clear;

            // Perform any additional setup after loading the view, typically from a nib.

            btnStar1.TouchUpInside += (sender, e) =>
            {
                // Example: after a tap on star 3, stars 1–3 are blue and stars 4–5 light gray. The
                // other four handlers follow the same pattern.
                Rating = 1;

                btnStar1.TintColor = StarActiveColor;
                btnStar2.TintColor = StarNonActiveColor;
                btnStar3.TintColor = StarNonActiveColor;
                btnStar4.TintColor = StarNonActiveColor;
                btnStar5.TintColor = StarNonActiveColor;

                ReportValid();
            };
            btnStar2.TouchUpInside += (sender, e) => {
                Rating = 2;

                btnStar1.TintColor = StarActiveColor;
                btnStar2.TintColor = StarActiveColor;
                btnStar3.TintColor = StarNonActiveColor;
                btnStar4.TintColor = StarNonActiveColor;
                btnStar5.TintColor = StarNonActiveColor;

                ReportValid();
            };
            btnStar3.TouchUpInside += (sender, e) => {
                Rating = 3;

                btnStar1.TintColor = StarActiveColor;
                btnStar2.TintColor = StarActiveColor;
                btnStar3.TintColor = StarActiveColor;
                btnStar4.TintColor = StarNonActiveColor;
                btnStar5.TintColor = StarNonActiveColor;

                ReportValid();
            };
            btnStar4.TouchUpInside += (sender, e) => {
                Rating = 4;

                btnStar1.TintColor = StarActiveColor;
                btnStar2.TintColor = StarActiveColor;
                btnStar3.TintColor = StarActiveColor;
                btnStar4.TintColor = StarActiveColor;
                btnStar5.TintColor = StarNonActiveColor;

                ReportValid();
            };
            btnStar5.TouchUpInside += (sender, e) => {
                Rating = 5;

                btnStar1.TintColor = StarActiveColor;
                btnStar2.TintColor = StarActiveColor;
                btnStar3.TintColor = StarActiveColor;
                btnStar4.TintColor = StarActiveColor;
                btnStar5.TintColor = StarActiveColor;

                ReportValid();
            };
        }

        /// <summary>
        /// Runs on every appearance, so edits typed into the text fields are overwritten by the
        /// model's subject and message each time the card is shown again.
        /// </summary>
        private void LoadDataFromModel()
        {
            // With no model, the fields keep their content and only the current Rating is drawn.
            if (Model != null)
            {
                lblIntro.Text = Model.Label;

                txtFeedBack.Text = Model.Subject;
                txtDescription.Text = Model.Message;

                // Converts the model's rating to int; the switch below accepts only 1 to 5.
                Rating = (int)Model.Rating;
            }

            // The same tinting as the star handlers, so a reloaded rating looks like a tapped one.
            switch (Rating)
            {
                case 1:
                    btnStar1.TintColor = StarActiveColor;
                    btnStar2.TintColor = StarNonActiveColor;
                    btnStar3.TintColor = StarNonActiveColor;
                    btnStar4.TintColor = StarNonActiveColor;
                    btnStar5.TintColor = StarNonActiveColor;
                    break;
                case 2:
                    btnStar1.TintColor = StarActiveColor;
                    btnStar2.TintColor = StarActiveColor;
                    btnStar3.TintColor = StarNonActiveColor;
                    btnStar4.TintColor = StarNonActiveColor;
                    btnStar5.TintColor = StarNonActiveColor;
                    break;
                case 3:
                    btnStar1.TintColor = StarActiveColor;
                    btnStar2.TintColor = StarActiveColor;
                    btnStar3.TintColor = StarActiveColor;
                    btnStar4.TintColor = StarNonActiveColor;
                    btnStar5.TintColor = StarNonActiveColor;
                    break;
                case 4:
                    btnStar1.TintColor = StarActiveColor;
                    btnStar2.TintColor = StarActiveColor;
                    btnStar3.TintColor = StarActiveColor;
                    btnStar4.TintColor = StarActiveColor;
                    btnStar5.TintColor = StarNonActiveColor;
                    break;
                case 5:
                    btnStar1.TintColor = StarActiveColor;
                    btnStar2.TintColor = StarActiveColor;
                    btnStar3.TintColor = StarActiveColor;
                    btnStar4.TintColor = StarActiveColor;
                    btnStar5.TintColor = StarActiveColor;
                    break;
                // This covers 0, which Reset stores, and any other out-of-range value: all five
                // stars are lit and Rating becomes 5, without raising OnValid.
                default:
                    btnStar1.TintColor = StarActiveColor;
                    btnStar2.TintColor = StarActiveColor;
                    btnStar3.TintColor = StarActiveColor;
                    btnStar4.TintColor = StarActiveColor;
                    btnStar5.TintColor = StarActiveColor;

                    Rating = 5;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Shows the model again.
        /// </summary>
        public void UpdateView()
        {
            // Reloads the model, which overwrites any text typed into the fields.
            LoadDataFromModel();
        }
        #region Mehtods

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
        }

        public event EventHandler CardItemUpdated
        {
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// Views the will appear.
        /// </summary>
        /// <param name="animated">If set to <c>true</c> animated.</param>
        public override void ViewWillAppear(bool animated)
        {
            // Reloads on every appearance, so the model's values replace what is on screen.
            LoadDataFromModel();
        }

        /// <summary>
        /// The card is valid once a rating from 1 to 5 is chosen.
        /// </summary>
        private void ReportValid()
        {
            // With no subscriber nothing happens, because of the null-conditional call.
            OnValid?.Invoke(this, Rating >= 1 && Rating <= 5);
        }

        /// <summary>
        /// Resets the card.
        /// </summary>
        public void Reset()
        {
            // Requires Model to be non-null.
            Model.Subject = "";
            // The controls are not touched here; they pick up the empty values at the next
            // ViewWillAppear or UpdateView.
            Model.Message = "";
            // When reloaded, a rating of 0 goes to the switch's default branch and shows as five
            // stars.
            Model.Rating = 0;
        }

        #endregion
    }
}
