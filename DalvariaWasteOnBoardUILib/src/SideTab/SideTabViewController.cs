/*
 * Hosts a vertical column of tab buttons along the side of its view and swaps content views when a
 * tab is chosen. Items come in through AddTab or AddSeperator, and each addition calls UpdateView.
 * UpdateView places any button not yet on screen, attaches content views to the inner area or the
 * root view, and then selects the first visible item. Selection goes through TrySwitchTabItem: it
 * brings the chosen content forward, raises SelectedItemChanged and recolours the buttons,
 * highlighting and disabling the selected one. The on and off button colours are static and so
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Foundation;
using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib.SideTab
{
    [Register("SideTabViewController")]
    public partial class SideTabViewController : UIViewController
    {
        /// <summary>
        /// Width and height, in points, of each square tab button unless a constructor gives
        /// another size.
        /// </summary>
        private const int DefaultTabSize = 60;
        private const string DefaultSelectedButtonColor = "ButtonBlue";

        #region defalut UIcolor
        /// <summary>
        /// Static, so each constructor call replaces these colours for every controller, including
        /// ones already on screen.
        /// </summary>
        static UIColor _defaultButtonOn;
        static UIColor _defaultButtonOff;
        static readonly UIColor DefaultBackGroundColor =  MyColorManager.FromUIColor(ColorConst.DefaultBackgroundColor);
        #endregion

        private readonly UIColor _backgroundColor;
        private string _selectedButtonColor;
        private NSObject m_didEnterBackgroundnotification;
        private UIView _prevView;
        private UIView m_navBar;
        /// <summary>
        /// Created by the constructors, so AddTab and RemoveAllTabs rely on it being non-null.
        /// </summary>
        private List<SideTabItem> m_tabItems;
        private SideTabItem m_selectedItem;

        #region shared/public
        public float TabBarSize { get; set; }

        public void UpdateView()
        {
            if (m_tabItems == null)
                return;

            foreach (var item in m_tabItems)
            {
                SideTabItem currentItem = item;
                // Items with Default location put their content in innerView; any other location
                // uses the root view.
                UIView currentView = currentItem.ScreenLocation == ViewLocation.Default ? innerView : View;

                if (item.ButtonView != null)
                {
                    item.ButtonView.TouchDownRepeat += HandleTouchDownTabButton;
                    // The buttons stand in a column along the side, from the top margin down.
                    if (item.ButtonView.Superview == null)
                    {
                        // Example: with the defaults (size 60, top margin 16, spacing 10), the
                        // item at list index 2 lands at Y = 16 + 2 × 70 = 156. Separators take a
                        // slot in this count, and a button keeps its first position on later
                        // calls.
                        item.ButtonView.Frame = new CGRect(tabBarSideMargin, tabBarTopMargin + m_tabItems.IndexOf(item) * (TabBarSize + tabBarButtonSpace), TabBarSize, TabBarSize);
                        View.AddSubview(item.ButtonView);
                    }
                }
                // Separators and items without content stop here, so a button-only item gets
                // placed but adds no content.
                if (item.IsSeperator || item.ContentView == null)
                {
                    continue;
                }
                currentView.AddSubview(item.ContentView);
                currentView.BringSubviewToFront(item.ContentView);
                // The first content view seen becomes the view that ShowPrevView later brings
                // back.
                if (_prevView == null)
                {
                    _prevView = item.ContentView;
                }
            }

            // Update the visible state of all children
            // Select first visible
            SwitchToFirstVisibleTab();
        }

        /// <summary>
        /// Returns null, not an empty collection, if the list was never created; the wrapper
        /// reflects later additions.
        /// </summary>
        public ReadOnlyCollection<SideTabItem> TabItems
        {
            get
            {
                if (this.m_tabItems != null)
                {
                    return this.m_tabItems.AsReadOnly();
                }
                return null;
            }
        }


        /// <summary>
        /// Detaches every button and content view and empties the list. SelectedItem and the
        /// remembered previous view keep their values.
        /// </summary>
        public void RemoveAllTabs()
        {
            foreach (SideTabItem item in m_tabItems)
            {
                if (item.ButtonView != null)
                {
                    item.ButtonView.RemoveFromSuperview();
                }
                if (item.ContentView != null)
                {
                    item.ContentView.RemoveFromSuperview();
                }
            }
            m_tabItems.Clear();
        }

        public void AddTab(SideTabItem item)
        {
            m_tabItems.Add(item);
            UpdateView();
        }

        public void AddSeperator()
        {
            // A separator has no button and starts hidden. It fills a slot in the button column
            // but cannot be selected.
            SideTabItem item = new SideTabItem();
            m_tabItems.Add(item);
            UpdateView();
        }

        public void AddSeperator(TabButtonAlignment alignment)
        {
            SideTabItem item = new SideTabItem() { ButtonAlignment = alignment };
            m_tabItems.Add(item);
            UpdateView();
        }

        public SideTabItem SelectedItem { get { return m_selectedItem; } private set { m_selectedItem = value; } }

        /// <summary>
        /// Shows the prev view. To be used in cases when the selected item needs
        /// to be cleared, such as on logout.
        /// </summary>
        public void ShowPrevView()
        {
            // Puts the last shown content view above everything in the root view and sends the
            // inner area behind it. Clearing SelectedItem means the next TrySwitchTabItem call
            // goes through, even for the item that was selected before.
            View.BringSubviewToFront(_prevView);
            View.SendSubviewToBack(innerView);

            this.SelectedItem = null;
        }


        public void SwitchToCustomUIViewController(UIViewController newItem)
        {
            // The view is only reordered, not added, so it must already be a direct subview of
            // View.
            View.BringSubviewToFront(newItem.View);
            View.SendSubviewToBack(innerView);
        }

        public void TrySwitchTabItem(SideTabItem newItem)
        {
            // Selecting the current item again does nothing. A null item raises nothing and leaves
            // the selection as it was.
            if (SelectedItem != newItem)
            {
                // Runs before SelectedItem changes. An item without a content view skips the view
                // work and the event, but still becomes selected and highlighted.
                OnSelectedItemChanged(SelectedItem, newItem);
                if (newItem == null)
                {
                    return;
                }
                this.SelectedItem = newItem;

                UpdateTabBarView();
            }
        }

        private void OnSelectedItemChanged(SideTabItem oldItem, SideTabItem newItem)
        {
            //There's no point of showing the content view of a selected tab item if the tab item doesn't
            //contain a content view.
            if (newItem == null || newItem.ContentView == null)
                return;

            var eh = this.SelectedItemChanged;
            if (eh != null)
                eh(this, new SelectedItemChangedEventArgs(oldItem, newItem));

            // With a navigation controller, its view is placed in innerView and shown in place of
            // ContentView.
            var hasNav = newItem.Nav != null;
            if (hasNav)
            {
                innerView.AddSubview(newItem.Nav.View);
                innerView.BringSubviewToFront(newItem.Nav.View);
                View.BringSubviewToFront(innerView);
            }
            else if (newItem.ScreenLocation == ViewLocation.FullScreen)
            {
                View.BringSubviewToFront(newItem.ContentView);
                View.SendSubviewToBack(innerView);
            }
            else
            {
                innerView.BringSubviewToFront(newItem.ContentView);
                View.BringSubviewToFront(innerView);
            }
            // The tab bar is found by tag; if none exists this step is skipped. Each child whose
            // first subview carries a Tag is read as an index into the tab list, and every other
            // item's content is sent to the back of its container.
            UIScrollView tabBar = (UIScrollView)View.ViewWithTag(6464);
            if (tabBar != null)
            {
                foreach (UIView view in tabBar.Subviews)
                {
                    if (view.Subviews.Length > 0)
                    {
                        SideTabItem currentitems = (SideTabItem)m_tabItems[(int)view.Subviews[0].Tag];
                        UIView currentView = currentitems.ScreenLocation == ViewLocation.Default ? innerView : View;
                        if (currentitems != newItem)
                        {
                            currentView.SendSubviewToBack(currentitems.ContentView);
                        }
                    }
                }
            }

            // Remembered for ShowPrevView.
            _prevView = newItem.ContentView;
        }

        #region Event

        /// <summary>
        /// Occurs when the SelectedItem is changed.
        /// </summary>
        public event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;

        #endregion
        #endregion


        public SideTabViewController()
        {
            // DefaultSelectedButtonColor is a non-empty constant, so here the on colour always
            // comes from that name.
            _defaultButtonOn = MyColorManager.FromUIColor(string.IsNullOrWhiteSpace(DefaultSelectedButtonColor) ? ColorConst.ButtonOn : DefaultSelectedButtonColor);
            _defaultButtonOff = MyColorManager.FromUIColor(ColorConst.ButtonOff);
            this._backgroundColor = DefaultBackGroundColor;
            this._backgroundColor.ColorWithAlpha(0.6f);
            this._selectedButtonColor = DefaultSelectedButtonColor;
            this.TabBarSize = DefaultTabSize;
            this.tabBarTopMargin = 16;
            this.tabBarBottomMargin = 16;
            this.tabBarButtonSpace = 10.0f;
            this.tabBarSideMargin = 0.0f;
            // Share of the width left after the tab bar: with width 1024 and size 60 this is 1 −
            // 60/1024 ≈ 0.941. Reading View here loads the view during construction.
            this.ContentViewPortion = (float)(1.0f - TabBarSize / View.Frame.Width);
            this.m_backgroundView = null;
            this.m_tabItems = new List<SideTabItem>();
            this.SelectedItem = null;
        }

        /// <param name="tabSize">Tab size</param>
        /// <param name="backgroud">Color for background</param>
        public SideTabViewController(int tabSize, UIColor backgroud) : this(tabSize, backgroud, DefaultSelectedButtonColor)
        {
        }

        /// <param name="tabSize">Tab size with a default value of 60</param>
        /// <param name="background">Color for background</param>
        /// <param name="selected"> "ButtonBlue"</param>
        public SideTabViewController(int tabSize, UIColor background, string selected = "ButtonBlue")
        {
            // A blank name falls back to the default colour name, while _selectedButtonColor keeps
            // the value as passed.
            _defaultButtonOn = MyColorManager.FromUIColor(string.IsNullOrWhiteSpace(selected) ? DefaultSelectedButtonColor : selected);
            _defaultButtonOff = MyColorManager.FromUIColor(ColorConst.ButtonOff);
            this._backgroundColor = background;
            this._backgroundColor.ColorWithAlpha(0.6f);
            this._selectedButtonColor = selected;
            this.TabBarSize = tabSize;
            this.tabBarTopMargin = 16;
            this.tabBarBottomMargin = 16;
            this.tabBarButtonSpace = 10.0f;
            this.tabBarSideMargin = 0.0f;
            this.ContentViewPortion = (float)(1.0f - TabBarSize / View.Frame.Width);
            this.m_backgroundView = null;
            this.m_tabItems = new List<SideTabItem>();
            this.SelectedItem = null;
        }

        readonly float tabBarTopMargin;
        readonly float tabBarBottomMargin;
        readonly float tabBarButtonSpace;
        readonly float tabBarSideMargin;

        float m_contentViewPortion;
        UIView m_backgroundView;

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
        }

        public void UpdateSideTabitem(string title, int index)
        {
            if (m_tabItems == null)
                return;
            
            // index counts from 1, separators included, so passing 1 updates the first item in the
            // list. A value of 0, or one past the count, throws.
            var item = this.m_tabItems[index - 1];

            if (item.ButtonView != null)
            {
                // The Disabled title matters because UpdateTabBarView disables the selected tab's
                // button.
                item.ButtonView.SetTitle(title, UIControlState.Normal);
                item.ButtonView.SetTitle(title, UIControlState.Selected);
                item.ButtonView.SetTitle(title, UIControlState.Disabled);
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        /// <summary>
        /// Called first time on app launch
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }


        /// <summary>
        /// Switches to first visible tab.
        /// </summary>
        void SwitchToFirstVisibleTab()
        {
            // Items are tried in list order. Separators start hidden and are skipped unless
            // something makes them visible.
            foreach (SideTabItem item in this.m_tabItems)
            {
                if (item.Visible == false)
                    continue;

                // If this item is already selected, nothing changes.
                TrySwitchTabItem(item);
                break;
            }
        }

        private void UpdateTabBarView()
        {
            for (int i = 0; i < m_tabItems.Count; i++)
            {
                UIButton tabButton = m_tabItems[i].ButtonView;
                if (tabButton == null)
                {
                    continue;
                }

                var visible = m_tabItems[i].Visible;
                // Hidden buttons keep their previous colour and enabled state, because the loop
                // moves on.
                tabButton.Hidden = !visible;

                if (!visible)
                    continue;

                if (m_tabItems[i] == SelectedItem)
                {
                    tabButton.BackgroundColor = _defaultButtonOn;
                    // Disabling the selected button keeps the current tab from being tapped again.
                    tabButton.Enabled = false;
                }
                else
                {
                    tabButton.BackgroundColor = _defaultButtonOff;
                    tabButton.Enabled = true;
                }
            }
        }

        public float ContentViewPortion
        {
            get { return m_contentViewPortion; }
            set { m_contentViewPortion = value; }
        }

        /// <summary>
        /// The sender's Tag serves as its index in the tab list, and a tag past the end is ignored.
        /// This class never assigns the tags itself.
        /// </summary>
        void HandleTouchDownTabButton(object sender, EventArgs e)
        {
            UIView buttonView = sender as UIView;

            if (buttonView != null)
            {
                int currentIndex = (int)buttonView.Tag;
                if (this.m_tabItems.Count > currentIndex)
                {
                    TrySwitchTabItem(this.m_tabItems[currentIndex]);
                }
            }
        }

        public UIView BackgroundView
        {
            set
            {
                this.m_backgroundView = value;
                UpdateBackgroundView();
            }
        }

        private void UpdateBackgroundView()
        {
            // When a background view is set, the colour is not applied. The reference check avoids
            // reassigning the same colour object on every layout pass.
            if (this.m_backgroundView == null && false == ReferenceEquals(this.View.BackgroundColor, this._backgroundColor))
                this.View.BackgroundColor = this._backgroundColor;
        }



        public override void ViewWillLayoutSubviews()
        {
            base.ViewWillLayoutSubviews();
            CGRect view = View.Bounds;

            UIScrollView ScrollView = (UIScrollView)View.ViewWithTag(123);

            if (ScrollView != null)
            {
                // Example: bounds width 1024, TabBarSize 60 and portion 0.941 give a scroll view
                // about 1024 − 56.5 ≈ 967.5 points wide, at full height, with paging on.
                ScrollView.Frame = new CGRect(0, 0, view.Width - (TabBarSize * ContentViewPortion), view.Height);
                ScrollView.PagingEnabled = true;
                ScrollView.ScrollEnabled = true;
                ScrollView.DelaysContentTouches = false;
                ScrollView.ShowsVerticalScrollIndicator = false;
            }

            UpdateBackgroundView();
        }



        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
        }

        private void HandleAppDidEnterBackgroundNotification(NSNotification notification)
        {
            // Recomputes the content share from the current width, with the same formula the
            // constructors use.
            ContentViewPortion = (float)(1.0f - TabBarSize / View.Frame.Width);
        }

        [Outlet]
        UIView innerView { get; set; }

        /// <summary>
        /// Disposes and clears the inner content outlet.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (innerView != null)
            {
                innerView.Dispose();
                innerView = null;
            }

        }
    }
}
