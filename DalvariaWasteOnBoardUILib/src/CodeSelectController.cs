/*
 * Screen for entering a custom code, loaded from one of two nibs depending on whether the
 * predefined table is shown. Whenever the view loads or appears, UpdateView clears the entry box
 * and deselects the table row. It then sets the check mark and done button from the box's text.
 * The save and cancel handlers pop the controller from its navigation stack before raising Saved
 * or Cancelled.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.UILib
{
  [Register("CodeSelectController")]
  public partial class CodeSelectController: UIViewController
  {
    public string DoneBtnLabel;
    UIBarButtonItem m_btnDone;

    TableViewSource m_tableViewSource;

    /// <summary>
    /// showTableView picks the nib name and also fixes ShowTableView for the controller's lifetime.
    /// </summary>
    public CodeSelectController(bool showTableView)
      : base(showTableView ? "CodeSelectController_TableView" : "CodeSelectController_NoTableView_Landscape", null)
    {
      ShowTableView = showTableView;
    }
    
    bool ShowTableView { get; set; }

    #region UIViewController Callbacks

    public override void ViewDidAppear(bool animated)
    {
      // UpdateView clears the entry box, so any typed text is lost each time the view appears.
      base.ViewDidAppear(animated);
      if (IsViewLoaded)
        UpdateView();
    }
    
    public override void ViewDidLoad()
    {
      base.ViewDidLoad();
      
      if (tableView != null)
        tableView.SeparatorColor = UIColor.Clear;

      if (IsViewLoaded)
        UpdateView();
      
      // The section titles are applied only here, so they must be set before the view loads.
      labCustom.Text = TitleForCustomSection;
      labPredefined.Text = TitleForPredefinedSection;
      
      btnCopyToCustom.Clicked += HandleCopyToCustomClicked;
    }

    void HandleCopyToCustomClicked (object sender, EventArgs e)
    {
    }
    #endregion
    
    /// <summary>
    /// Moves the frame by x and y and keeps its size.
    /// </summary>
    void OffsetView(UIView view, nfloat x, nfloat y)
    {
      view.Frame = view.Frame = new CGRect(view.Frame.Left + x, view.Frame.Top + y, view.Frame.Width, view.Frame.Height); 
    }

    #region UI controls update

    /// <summary>
    /// Non-empty text shows the OFF check mark image and enables the done button; empty text shows
    /// the ON image and disables it. The null check lets this run when no done button is set.
    /// </summary>
    void UpdateButtonStatus()
    {
      if (txtCustome.Text.Length > 0)
      {
        imgCheckmark.Image = UIImage.FromFile("Images/checkMarkOFF.png");
        if (m_btnDone != null)
          m_btnDone.Enabled = true;
      }
      else
      {
        imgCheckmark.Image = UIImage.FromFile("Images/checkMarkON.png");
        if (m_btnDone != null)
          m_btnDone.Enabled = false;
      }
    }

    #endregion

    #region Event

    public event EventHandler Saved;
    public event EventHandler Cancelled;

    #endregion

    #region UI controls event handlers
    
    void HandleBtnSaveClicked(object sender, EventArgs e)
    {
      // The pop starts before Saved is raised, so handlers run while the controller is leaving.
      if (NavigationController != null)
        NavigationController.PopViewControllerAnimated(true);
      if (Saved != null)
        Saved(this, new EventArgs());
    }

    void HandleBtnCancelClicked(object sender, EventArgs e)
    {            
      if (NavigationController != null)
        NavigationController.PopViewControllerAnimated(true);

      if (Cancelled != null)
        Cancelled(this, EventArgs.Empty);
    }
    #endregion

    #region Properties

    public string TitleForCustomSection { get; set; }

    public string TitleForPredefinedSection { get; set; }

    /// <summary>
    /// The answer entered in the custom box.
    /// </summary>
    public string Answer
    {
      get { return txtCustome.Text; }
    }

    public List<Model.Code> PredefinedItems
    {
      set 
      {
        if (IsViewLoaded)
          UpdateView();
      }
    }

    public Model.Code SelectedItem
    {
      set
      {
        if (value != null)
          if (IsViewLoaded && ShowTableView)
            m_tableViewSource.SelectedRow = 0;
      }
    }

    #endregion Properties

    /// <summary>
    /// The chained assignment needs TableHeaderView and TableFooterView to be non-null.
    /// </summary>
    public void HideTable(bool hide)
    {
      tableView.Hidden = tableView.TableHeaderView.Hidden = tableView.TableFooterView.Hidden = hide;
      labPredefined.Hidden = hide;
      btnCopyToCustom.Enabled = !hide;
    }
    
    /// <summary>
    /// Needs the outlets to be loaded. The check mark is hidden whenever the table is shown.
    /// </summary>
    void UpdateView()
    {
      //Reset table view
      if (ShowTableView && tableView != null && tableView.IndexPathForSelectedRow != null)
        tableView.DeselectRow(tableView.IndexPathForSelectedRow, false);
      
      //Reset custom entry box
      txtCustome.Text = "";
      
      //Check mark visibility depends on ShowTableView;
      imgCheckmark.Hidden = ShowTableView;
      
      //Update check mark status
      UpdateButtonStatus();
    }

    void HandleSourceSelectedRowChanged(object sender, EventArgs e)
    {
      UpdateButtonStatus();
    }

    class TableViewSource: UITableViewSource
    {
      public TableViewSource()
        : base()
      {
      }

      public event EventHandler SelectedRowChanged;
      /// <summary>
      /// -1 means no row is selected.
      /// </summary>
      public int SelectedRow { 
        get {
          return m_selectedIndexPath == null ? -1 : (int)m_selectedIndexPath.Row;
        }
        internal set {
          // Setting always uses the Predifined section and raises SelectedRowChanged, even when
          // the row is unchanged.
          m_selectedIndexPath = Foundation.NSIndexPath.FromRowSection(value, (int)TableSectionType.Predifined);
          if (SelectedRowChanged != null)
            SelectedRowChanged(this, EventArgs.Empty);}
      }
    
      /// <summary>
      /// Clears the selection without raising SelectedRowChanged.
      /// </summary>
      public void DisSelectAnyRow()
      {
        m_selectedIndexPath = null;        
      }

      NSIndexPath m_selectedIndexPath = null;

      public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
      {
        // The earlier row is deselected first so only one row looks selected. SelectedRow then
        // replaces the stored path with one in the Predifined section.
        if (m_selectedIndexPath != null)
          tableView.DeselectRow(m_selectedIndexPath, true);
        m_selectedIndexPath = indexPath;
        SelectedRow = (int)indexPath.Row;
      }
    }
  }
}
