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
    private Session m_session;
    private readonly EventHandler m_close;

    /// <summary>
    /// The close handler lets the owner react when the form is closed.
    /// </summary>
    public AppFeedbackViewController(EventHandler close, Session session) : this(session)
    {
      m_close = close;
    }

    /// <summary>
    /// canClose defaults to true, so the form can be closed unless the caller says otherwise.
    /// </summary>
    public AppFeedbackViewController(Session session, bool canClose = true)
    {
      m_session = session;
      _canClose = canClose;
      m_model = new AppFeedbackModel { Label = "Tell us what you think of the app: a subject, your words and a rating." };
      m_feedbackCards = new List<UIView>();
    }

    /// <summary>
    /// The form of the app's tab: it sends with the app's session and stays open.
    /// </summary>
    public AppFeedbackViewController() : this(null, false)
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
        m_session = value;
      }
    }

    /// <summary>
    /// The card shows the model each time the form comes on the screen.
    /// </summary>
    public override void ViewDidAppear(bool animated)
    {
      base.ViewDidAppear(animated);
      m_mainCard.UpdateView();
      UpdateView();
    }

    /// <summary>
    /// One card, the feedback form; Submit sends it, Close (when the form may close) leaves it.
    /// </summary>
    public override void ViewDidLoad()
    {
      base.ViewDidLoad();
      m_mainCard = new AppFeedbackCard(m_model);
      m_mainCard.OnValid += OnChangeData;
      AddChildViewController(m_mainCard);
      m_feedbackCards.Add(m_mainCard.View);
      m_feedbackCards.ForEach(card => AddCard(Title, card, true));
      m_mainCard.UpdateView();
      _buttonSubmit = new UIBarButtonItem("Submit", UIBarButtonItemStyle.Done, (sender, e) => ReportFeedback());
      NavigationItem.RightBarButtonItem = _buttonSubmit;
      if (_canClose)
        NavigationItem.LeftBarButtonItem = new UIBarButtonItem("Close", UIBarButtonItemStyle.Plain, (sender, e) => CloseFeedback(false));
    }

    public override void WillAnimateRotation(UIInterfaceOrientation toInterfaceOrientation, double duration)
    {
    }

    /// <summary>
    /// The subject, the description and the rating go to the back office for this device; a form
    /// without a subject is not sent.
    /// </summary>
    private void ReportFeedback()
    {
      m_model.Subject = m_mainCard.RateSubject;
      m_model.Message = m_mainCard.RateDescription;
      m_model.Rating = (FeedbackRating)m_mainCard.Rating;
      var session = m_session ?? AppDelegateCommon.SharedInstance.Session;
      if (!m_model.IsValid || session == null)
      {
        AppDelegateCommon.SharedInstance.ShowAlert(Title, "Please enter a subject.", AlertViewModel.DefaultOkText);
        return;
      }
      var comment = string.IsNullOrEmpty(m_model.Message) ? m_model.Subject : m_model.Subject + ": " + m_model.Message;
      var deviceId = Dalvaria.WasteOnBoard.Model.Config.ConfigManager.Instance.Configs.DeviceId;
      var rating = m_model.Rating;
      _buttonSubmit.Enabled = false;
      System.Threading.Tasks.Task.Run(() => session.SendFeedbackApp(deviceId, comment, rating)).ContinueWith(sent => InvokeOnMainThread(() =>
      {
        _buttonSubmit.Enabled = true;
        if (sent.IsFaulted)
        {
          AppDelegateCommon.SharedInstance.ShowAlert(Title, "The feedback could not be sent: " + sent.Exception.GetBaseException().Message, AlertViewModel.DefaultOkText);
          return;
        }
        AppDelegateCommon.SharedInstance.ShowAlert(Title, "Thank you for your feedback.", AlertViewModel.DefaultOkText);
        CloseFeedback(true);
      }));
    }

    /// <summary>
    /// The form leaves the screen it was shown on, and the owner hears of it.
    /// </summary>
    private void CloseForm()
    {
      m_close?.Invoke(this, EventArgs.Empty);
      if (PresentingViewController != null)
        DismissViewController(true, null);
    }

    private void Reset()
    {
      m_mainCard.Reset();
      m_mainCard.UpdateView();
    }

    /// <summary>
    /// After a sending (direct) the form is emptied; a form that may close closes.
    /// </summary>
    private void CloseFeedback(bool direct)
    {
      if (direct)
        Reset();
      if (_canClose)
        CloseForm();
    }

    private void UpdateView()
    {
      _buttonSubmit.Enabled = (m_session ?? AppDelegateCommon.SharedInstance.Session) != null;
    }

    /// <summary>
    /// A rating chosen on the card is the model's.
    /// </summary>
    private void OnChangeData(object sender, bool e)
    {
      if (e)
        m_model.Rating = (FeedbackRating)m_mainCard.Rating;
    }

    public void Clear()
    {
      Reset();
    }
  }
}
