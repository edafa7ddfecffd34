/*
 * Card item that shows a titled collection of pictures with an Add button, keeping the pictures as
 * a list of file paths. The list is copied at construction from the caller's sequence, or from a
 * dictionary's keys. TriggerChangeList hands the list to the ChangeList callback. GetFileName
 * supplies the names of new files, and the rights flags say whether adding and deleting are
 * allowed. The controls come from outlets bound when the view loads, and CardView passes that view
 * to the card host.
 */
using System;
using Foundation;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Util;
using UIKit;
using System.Linq;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.GenericPictureCell
{
  [Register("GenericPictureViewController")]
  public class GenericPictureViewController : UIViewController, ICardItem
  {
    private const string LogSource = "GenericPictureViewController";
    private const string DefaultSavePrefix = "Default";

    private readonly string _savePrefix;
    private readonly string _filePath;
    private readonly int _maxPictures;
    private readonly string _imageDumpDirectory;
    private readonly PictureViewControllerRights _rights;

    private List<string> _pictures;


    public GenericPictureViewController(IEnumerable<string> source, Func<string> actionReceiveFileName, int max,
                                        string imageDumpDirectory, string savePrefix,
                                        PictureViewControllerRights rights = PictureViewControllerRights.All)
    {
      _maxPictures = max;
      _imageDumpDirectory = imageDumpDirectory;
      _rights = rights;
      GetFileName = actionReceiveFileName;
      // A null, empty or whitespace-only prefix falls back to "Default".
      _savePrefix = string.IsNullOrWhiteSpace(savePrefix) ? DefaultSavePrefix : savePrefix;
      // With a null source, _pictures stays null until LoadList is called.
      if (source != null)
        LoadList(source);
    }

    /// <summary>
    /// Only the dictionary's keys become picture paths; the int values are dropped.
    /// </summary>
    public GenericPictureViewController(Dictionary<string, int> source, Func<string> actionReceiveFileName, int max,
                                        string imageDumpDirectory, string savePrefix,
                                        PictureViewControllerRights rights = PictureViewControllerRights.All)
      : this(source.Keys, actionReceiveFileName, max, imageDumpDirectory, savePrefix, rights)
    {
    }


    #region ICardItem

    public UIView CardView
    {
      // Reading the view loads the controller's view if it has not been loaded yet.
      get { return View; }
    }
    public event EventHandler CardItemUpdated; // Send the view or cards has been updated

    #endregion


    public UIViewController Parent { get; set; }

    public Func<string> GetFileName { get; set; }

    public Action<List<string>> ChangeList { get; set; }

    public override void ViewDidLoad()
    {
      // btnAdd is an outlet bound from the nib, so it can only be wired here, once the view has
      // loaded.
      btnAdd.TouchUpInside += (sender, e) => TakePicture();
      base.ViewDidLoad();
    }

    public override void ViewDidAppear(bool animated)
    {
      base.ViewDidAppear(animated);
    }

    private void LoadList(IEnumerable<string> source)
    {
      // The paths are copied into a new list, so later changes to the caller's collection do not
      // reach it.
      _pictures = new List<string>(source ?? new string[0]);
    }


    private void TriggerChangeList()
    {
      // The handler gets the live list itself, not a copy, so changes the handler makes show up in
      // _pictures.
      if (ChangeList != null)
        ChangeList(_pictures);
    }

    public void UpdateView()
    {
      
    }

    private void TakePicture()
    {
      
    }

    private void OnPictureSelected(NSDictionary obj)
    {
    }

    [Outlet]
    UIButton btnAdd { get; set; }

    [Outlet]
    UILabel lblTitle { get; set; }

    [Outlet]
    UICollectionView pictureCollectionView { get; set; }

    void ReleaseDesignerOutlets()
    {
    }

    /// <summary>
    /// Collection source for the pictures; it keeps a reference back to its controller.
    /// </summary>
    internal class MyCollectionViewSource : UICollectionViewSource
    {
      private readonly GenericPictureViewController _controller;

      public MyCollectionViewSource(GenericPictureViewController controller)
      {
        _controller = controller;
      }

      private void HandleDeleteMe(object sender, EventArgs e)
      {
      }
    }

    /// <summary>
    /// Flags: All is Add | Delete (1 | 2 = 3), so check each right with a bit test, not an equality
    /// test.
    /// </summary>
    [Flags]
    public enum PictureViewControllerRights
    {
      None = 0,
      Add = 1,
      Delete = 2,
      All = 3
    }
	}
}
