/*
 * Base for card-based detail screens. The two public constructors that take an item space and a
 * view name run Init, which installs a default BackPressed that pops the screen. Init also puts an
 * image button in the left slot that raises BackPressed, adds a dialog card with a header section
 * and sets the spacing and title. The other constructors skip Init and get none of this.
 * UpdateBackButton enables or disables whatever button sits in the left slot.
 */
using System;
using MonoTouch.Dialog;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.UIViewControllers
{
    [Register("UICardsDetailViewController")]
    public partial class UICardsDetailViewController : UICardsViewController
    {
        /// <summary>
        /// A public field, so a screen can replace the default pop. The button passes a fresh
        /// CancelEventArgs and does not check it afterwards.
        /// </summary>
        public System.ComponentModel.CancelEventHandler BackPressed;
        
        
        protected UICardsDetailViewController(IntPtr intpr) 
            : base (intpr)
        {   
        }

        protected UICardsDetailViewController(string layout, int itemSpace, string viewName, UIColor background, NSBundle bundle) 
            : base(layout, itemSpace, viewName, background, bundle)
        {            
        }

        protected UICardsDetailViewController(string layout, int itemSpace, string viewName, NSBundle bundle)
            : base(layout, itemSpace, viewName, bundle)
        {
        }

        public UICardsDetailViewController(int itemSpace, string viewName) : base(itemSpace, viewName)
        {
            Init(itemSpace, viewName);
        }

        public UICardsDetailViewController(int itemSpace, string viewName, UIColor background)
            : base(itemSpace, viewName, background)
        {
            Init(itemSpace, viewName);
        }

        public UICardsDetailViewController() : base()
        {
        }


        private void Init(int itemSpace, string viewName)
        {
            SetDefaultCancelEventHandler();
            var barButton = new UIBarButtonItem(UIImage.FromBundle("back_normal.png"), UIBarButtonItemStyle.Plain, 
                              (sender, e) =>
                              {
                                  if (BackPressed != null)
                                      BackPressed(this, new System.ComponentModel.CancelEventArgs());
                              });

            insertButton(barButton, ButtonLocations.LeftButton);
            RootElement root = null;
            // UnevenRows is on in portrait and off in landscape. Layout must be one of the two,
            // since root is used right after.
            if (Layout == UIBaseViewController.Portrait)
                root = new RootElement(GrouptingConstants.Empty) { UnevenRows = true };
            else if (Layout == UIBaseViewController.Landscape)
                root = new RootElement(GrouptingConstants.Empty) { UnevenRows = false };
            var section = new HeaderAndTextSection(string.Empty) { HeaderView = new PicCardBackView() };
            root.Add(section);
            var dialogViewController1 = new DialogViewController(root)
            {                
                View = { BackgroundColor = UiConstants.GrayColor },
                TableView = { BackgroundColor = UiConstants.GrayColor }
            };
            // The dialog card is the first card, so cards added by a subclass come after it.
            AddCard(dialogViewController1.View);
            ItemSpace = itemSpace;
            Title = GrouptingConstants.MyTitle;
        }

        private void SetDefaultCancelEventHandler()
        {
            // By default, pressing back just pops the current screen.
            BackPressed = (s, e) =>
                {
                    TopViewController.PopViewController(true);
                };
        }

        /// <summary>
        /// Enables or disables whatever is in the left slot. InstructionDetailViewController puts
        /// its save button there.
        /// </summary>
        protected virtual void UpdateBackButton(bool enabled)
        {
            var button = getButton(ButtonLocations.LeftButton);
            button.Enabled = enabled;
        }

        
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
