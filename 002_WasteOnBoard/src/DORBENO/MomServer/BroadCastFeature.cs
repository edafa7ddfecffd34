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
      // The sound URL is turned into a NotificationSound value before being applied, so both
      // constructors end up going through UpdateSettings.
      UpdateSettings((NotificationSound)Util.Util.STypeToInt(sound), timerLength);
    }


    public void ShowBroadCast(string message, bool textToSpeech = false)
    {
    }

    public void ShowBroadCast(string title, string message, string ok)
    {
    }

    public void ShowBroadCast(AlertViewModel alertViewModel)
    {
    }

    public Feature Kind
    {
      get { return Feature.BroadCastAlerts; }
    }

    /// <summary>
    /// Title used for a broadcast that arrives without one.
    /// </summary>
    static readonly string DefaultTitle = "Notification";


    public void ShowNotificationRemoveBadge(string title, string message, bool textToSpeech = false)
    {
    }

    public void ShowNotification(string title, string message, Action onclick, bool textToSpeech = false)
    {
    }

    public void ShowNotification(string title, string message, bool textToSpeech = false)
    {
    }

    public void ShowNotification(string title, string line1, string line2, bool textToSpeech = false)
    {
    }

    private void AddNotification(string title, string message, bool allowSpeech = false, Action action = null)
    {
      // The queue is shared between the calls that add and close notices, so every change to it
      // takes _syncroot.
      lock (_syncroot)
      {
        var notification = new Notification()
                             {
                               Title = title, Message = message, NotificationEvent = action, AllowSpeech = allowSpeech
                             };
        _notifications.Add(notification);
      }
    }



    private void OnNotificationClose()
    {
      lock (_syncroot)
      {
      }
    }

    /// <summary>
    /// Takes the oldest queued notice first, so notices are shown in the order they arrived. The
    /// list must not be empty when this is called, or indexing the first element throws.
    /// </summary>
    private void NextNotification()
    {
      var firstNotification = _notifications[0];
      _notifications.RemoveAt(0);
      var topViewController = AppDelegateCommon.SharedInstance.Window.RootViewController;
      // Walks down to the controller that is currently presented, so the notice is shown above any
      // modal screen rather than beneath it.
      while (topViewController.PresentedViewController != null)
      {
        topViewController = topViewController.PresentedViewController;
      }
    }

    public void UpdateSettings(NotificationSound option, int timerLength)
    {
    }

    private readonly List<Notification> _notifications = new List<Notification>();
    private readonly object _syncroot = new object();
    private NSUrl _soundUrl;
    private int _notificationLength;


    /// <summary>
    /// One queued notice; NotificationEvent may be null when a tap on the notice has nothing to do.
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
