/*
 * Shows broadcasts and notices from the server side as alerts, one at a time. Queued notices wait
 * in a list under a lock, and _showing records whether one is on the screen. The first notice is
 * shown on the main thread over the topmost presented controller. Closing it, by the OK button or
 * by the optional timer, runs its action and then shows the next one, until the queue is empty.
 * The overloads that take an OK text or an AlertViewModel skip the queue and go straight to the
 * app delegate.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Features;

namespace WasteOnBoard.DORBENO.MomServer
{

  public class BroadCastFeature : IBroadCast
  {
    public BroadCastFeature()
    {
    }

    public BroadCastFeature(NSUrl sound, int timerLength)
    {
      // The sound URL is turned into a NotificationSound through its integer form, then applied
      // with the timer length.
      UpdateSettings((NotificationSound)Util.Util.STypeToInt(sound), timerLength);
    }


    public void ShowBroadCast(string message, bool textToSpeech = false)
    {
      // Goes through the queue with the default title "Notification".
      AddNotification(DefaultTitle, message, textToSpeech);
    }

    /// <summary>
    /// An alert of its own with the given button, beside the queued notices.
    /// </summary>
    public void ShowBroadCast(string title, string message, string ok)
    {
      // A null title becomes "Notification".
      AppDelegateCommon.SharedInstance.ShowAlert(title ?? DefaultTitle, message, ok);
    }

    public void ShowBroadCast(AlertViewModel alertViewModel)
    {
      AppDelegateCommon.SharedInstance.ShowAlert(alertViewModel);
    }

    public Feature Kind
    {
      get { return Feature.BroadCastAlerts; }
    }

    static readonly string DefaultTitle = "Notification";


    public void ShowNotificationRemoveBadge(string title, string message, bool textToSpeech = false)
    {
      // The badge is cleared before the notice is queued.
      AppDelegateCommon.SharedInstance.UpdateApplicationBadge(0);
      ShowNotification(title, message, textToSpeech);
    }

    /// <summary>
    /// The action runs when the driver closes the notice.
    /// </summary>
    public void ShowNotification(string title, string message, Action onclick, bool textToSpeech = false)
    {
      AddNotification(title ?? DefaultTitle, message, textToSpeech, onclick);
    }

    public void ShowNotification(string title, string message, bool textToSpeech = false)
    {
      AddNotification(title ?? DefaultTitle, message, textToSpeech);
    }

    public void ShowNotification(string title, string line1, string line2, bool textToSpeech = false)
    {
      // The two lines are joined with the platform newline into one message.
      AddNotification(title ?? DefaultTitle, line1 + Environment.NewLine + line2, textToSpeech);
    }

    private void AddNotification(string title, string message, bool allowSpeech = false, Action action = null)
    {
      // The queue and _showing are read and changed together under the lock, because notices may
      // be added from any thread.
      lock (_syncroot)
      {
        var notification = new Notification()
                             {
                               Title = title, Message = message, NotificationEvent = action, AllowSpeech = allowSpeech
                             };
        _notifications.Add(notification);
        // Notices are shown one at a time, the next when the one on the screen is closed.
        if (_notifications.Count > 1 || _showing)
          return;
        // Set inside the lock, so a caller arriving before the dispatched call runs sees a notice
        // as showing and only queues its own.
        _showing = true;
      }
      // The alert is presented on the main thread, and the dispatch happens outside the lock.
      AppDelegateCommon.SharedInstance.BeginInvokeOnMainThread(NextNotification);
    }

    /// <summary>
    /// True from the moment a notice is dispatched until a close finds the queue empty.
    /// </summary>
    private bool _showing;



    private void OnNotificationClose()
    {
      lock (_syncroot)
      {
        // With the queue empty the flag drops to false, so the next AddNotification starts showing
        // again.
        _showing = _notifications.Count > 0;
        if (!_showing)
          return;
      }
      NextNotification();
    }

    private void NextNotification()
    {
      // First in, first out: the oldest queued notice is shown next.
      var firstNotification = _notifications[0];
      _notifications.RemoveAt(0);
      var topViewController = AppDelegateCommon.SharedInstance.Window.RootViewController;
      // The alert is presented from the topmost presented controller, because a controller that is
      // already presenting cannot present another.
      while (topViewController.PresentedViewController != null)
      {
        topViewController = topViewController.PresentedViewController;
      }
      var alert = UIAlertController.Create(firstNotification.Title, firstNotification.Message, UIAlertControllerStyle.Alert);
      // The closed flag makes close run once, whether the OK button or the timer ends the notice.
      var closed = false;
      Action close = () =>
      {
        if (closed)
          return;
        closed = true;
        // The notice's action runs before the next notice is shown.
        firstNotification.NotificationEvent?.Invoke();
        OnNotificationClose();
      };
      alert.AddAction(UIAlertAction.Create(AlertViewModel.DefaultOkText, UIAlertActionStyle.Default, action => close()));
      topViewController.PresentViewController(alert, true, null);
      // With a notification length set, the notice closes by itself after that many seconds.
      if (_notificationLength > 0)
        NSTimer.CreateRepeatingScheduledTimer(_notificationLength, timer =>
        {
          timer.Invalidate();
          if (!closed)
            alert.DismissViewController(true, close);
        });
    }

    /// <summary>
    /// The sound of a notice is the file named after the option (none for None); the length is the
    /// seconds a notice stays (0: until the driver closes it).
    /// </summary>
    public void UpdateSettings(NotificationSound option, int timerLength)
    {
      // Any option other than None names a file from the option's name plus ".caf". A length of 0
      // or below turns off the auto-close in NextNotification.
      _soundUrl = option == NotificationSound.None ? null : NSUrl.FromFilename(option + ".caf");
      _notificationLength = timerLength;
    }

    /// <summary>
    /// Pending notices, oldest first; guarded by _syncroot together with _showing.
    /// </summary>
    private readonly List<Notification> _notifications = new List<Notification>();
    private readonly object _syncroot = new object();
    private NSUrl _soundUrl;
    private int _notificationLength;


    /// <summary>
    /// One queued notice. NotificationEvent may be null, and the call to it is null-conditional.
    /// </summary>
    private class Notification
    {
      public string Title { get; set; }

      public string Message { get; set; }

      public Action NotificationEvent { get; set; }

      public bool AllowSpeech { get; set; }
    }
  }
}
