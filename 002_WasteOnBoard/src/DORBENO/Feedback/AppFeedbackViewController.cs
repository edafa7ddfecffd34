using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using WasteOnBoard.UIViewControllers;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Feedback;

namespace WasteOnBoard.DORBENO.Feedback
{
  /// <summary>
  /// Registered as "FeedBackController", a name that differs from the class name, for native
  /// lookup.
  /// </summary>
  [Foundation.Register("FeedBackController")]
  public class AppFeedbackViewController : UICardsDetailViewController
  {
    private const int FontSizeTitleBar = 12;

    private readonly List<UIView> m_feedbackCards;
    private AppFeedbackModel m_model;

    private bool _canClose;
    private UIBarButtonItem _buttonSubmit;
    /// <summary>
    /// The close handler is meant to let the owner react when the form is closed.
    /// </summary>
    public AppFeedbackViewController(EventHandler close, Session session)
    {
      
    }

    /// <summary>
    /// canClose defaults to true, so the form can be closed unless the caller says otherwise.
    /// </summary>
    public AppFeedbackViewController(Session session, bool canClose = true)
    {
      
    }

    public AppFeedbackViewController()
    {
      
    }


    void ReleaseDesignerOutlets()
    {
    }

    // Form
    private AppFeedbackCard m_mainCard { get; set; }

    /// <summary>
    /// Write-only; the session can be set after construction, for example when the parameterless
    /// constructor was used.
    /// </summary>
    public Session Session
    {
      set
      {
      }
    }
    
    public override void ViewDidAppear(bool animated)
    {
      
    }

    public override void ViewDidLoad()
    {
      
    }

    public override void WillAnimateRotation(UIInterfaceOrientation toInterfaceOrientation, double duration)
    {
    }

    private void ReportFeedback()
    {
    }

    private void CloseForm()
    {
     
    }

    private void Reset()
    {
    }

    private void CloseFeedback(bool direct)
    {
    
    }
    private void UpdateView()
    {
      
    }

    private void OnChangeData(object sender, bool e)
    {
    }

    public void Clear()
    {
    }
  }
}
