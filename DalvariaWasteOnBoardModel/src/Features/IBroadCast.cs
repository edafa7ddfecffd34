/*
 * Feature contract for showing broadcast alerts and notifications, with a textToSpeech flag that
 * defaults to false on each overload taking it, and for updating the notification sound and timer
 * length.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.Features
{
	public interface IBroadCast : IFeature
	{
		void ShowBroadCast(string title, string message, string ok);
		void ShowBroadCast(AlertViewModel alertViewModel);
		void ShowBroadCast(string message,
											 bool textToSpeech = false);

		void ShowNotification(string title, string message, bool textToSpeech = false);
		void ShowNotification(string title, string message, Action onclick, bool textToSpeech = false);
		void ShowNotification(string title, string line1, string line2, bool textToSpeech = false);

		void UpdateSettings(Config.NotificationSound option, int timerLength);
	}
}
