/*
 * Describes one entry of the side tab bar: its button, the content view it switches to, where that
 * content is placed, and an optional navigation controller whose view is shown instead. An entry
 * with no button counts as a separator. Changes to visibility are reported through VisibleChanged.
 */
using System;
using UIKit;
namespace Dalvaria.WasteOnBoard.UILib.SideTab
{
    public class SideTabItem
    {
        private UINavigationController _nav;
        private ViewLocation _screenLocation;
        private UIButton _buttonView;
        private UIView _contentView;
        private TabButtonAlignment _tabButtonAlignment;
        private int _index;

        private bool m_visible;

        /// <summary>
        /// Used for separators. The button stays null and m_visible keeps its default of false, so
        /// the controller's search for the first visible tab skips these entries.
        /// </summary>
        internal SideTabItem()
        {
        }

        public SideTabItem(UIButton button)
        {
            this._buttonView = button;
            this._contentView = null;
            this.m_visible = true;
        }

        /// <summary>
        /// When fullscreen is true the content covers the whole controller view; when false it uses
        /// ViewLocation.Default, the inner content area.
        /// </summary>
        public SideTabItem(UIButton button, UIView content, bool fullscreen, UINavigationController n)
        {
            this._buttonView = button;
            this._contentView = content;
            this._screenLocation = (fullscreen ? ViewLocation.FullScreen : ViewLocation.Default);
            this._nav = n;
            this.m_visible = true;
        }

        public SideTabItem(UIButton button, UIView content, bool fullscreen)
        {
            this._buttonView = button;
            this._contentView = content;
            this._screenLocation = (fullscreen ? ViewLocation.FullScreen : ViewLocation.Default);
            this.m_visible = true;

        }

        /// <summary>
        /// Leaves ScreenLocation and ButtonAlignment at their enum defaults and Nav null.
        /// </summary>
        public SideTabItem(UIButton button, UIView content)
        {
            this._buttonView = button;
            this._contentView = content;
            this.m_visible = true;
        }

        public SideTabItem(UIButton button, UIView content, ViewLocation viewlocation)
        {
            this._buttonView = button;
            this._contentView = content;
            this._screenLocation = viewlocation;
            this.m_visible = true;
        }

        public SideTabItem (UIButton button, UIView content, TabButtonAlignment alignment)
        {
            this._buttonView = button;
            this._contentView = content;
            this._tabButtonAlignment = alignment;
            this.m_visible = true;
        }

        public UINavigationController Nav { get { return this._nav; } set { this._nav = value; } }
        public ViewLocation ScreenLocation { get { return this._screenLocation; } set { this._screenLocation = value; } }
        public UIButton ButtonView { get { return this._buttonView; } set { this._buttonView = value; } }
        public UIView ContentView { get { return this._contentView; } set { this._contentView = value; } }
        public TabButtonAlignment ButtonAlignment { get { return this._tabButtonAlignment; } set { this._tabButtonAlignment = value; } }
        /// <summary>
        /// No constructor sets this, so it stays 0 unless assigned.
        /// </summary>
        public int Index { get { return this._index; } set { this._index = value; } }

        /// <summary>
        /// True exactly when no button was given, whether or not there is a content view.
        /// </summary>
        internal bool IsSeperator { get { return _buttonView == null; } }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                // Assigning the current value raises nothing, so handlers run only on a real
                // change.
                if (value == m_visible)
                    return;

                m_visible = value;
                var changed = VisibleChanged;
                if (changed != null)
                    changed(this, EventArgs.Empty);
            }
        }

        public event EventHandler VisibleChanged;
    }   
}
