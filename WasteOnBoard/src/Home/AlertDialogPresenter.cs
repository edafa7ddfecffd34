using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using UIKit;

namespace WasteOnBoard.Home
{
	/// <summary>
	/// The home screen's confirmations, messages and choices, shown through the app's alerts
	/// (AppDelegateCommon).
	/// </summary>
	static class AlertDialogPresenter
	{
		public static void ShowMessage(string title, string message)
		{
			AppDelegateCommon.SharedInstance.ShowAlert(title, message, AlertViewModel.DefaultOkText);
		}

		/// <summary>
		/// The message with two buttons; the title of the one tapped goes to decided.
		/// </summary>
		public static void ShowMessage(string message, string button, string otherButton, Action<string> decided)
		{
			ChooseSingle(null, message, new[] { button, otherButton }, decided);
		}

		public static void Confirm(string title, string message, Action confirmed, Action cancelled = null, string confirmText = null, string cancelText = null)
		{
			var avm = new AlertViewModel(new AlertButton { Title = cancelText ?? AlertViewModel.DefaultCancelText, Sequence = AlertViewModel.ButtonIndexCancel, ButtonClick = cancelled });
			avm.Title = title;
			avm.Message = message;
			avm.Buttons = new List<AlertButton> { new AlertButton { Title = confirmText ?? AlertViewModel.DefaultOkText, Sequence = AlertViewModel.ButtonIndexCancel + 1, ButtonClick = confirmed } };
			AppDelegateCommon.SharedInstance.ShowAlert(avm);
		}

		/// <summary>
		/// One button per choice, in order; the choice tapped goes to chosen.
		/// </summary>
		public static void ChooseSingle(string title, string message, string[] choices, Action<string> chosen)
		{
			var avm = new AlertViewModel((AlertButton) null);
			avm.Title = title;
			avm.Message = message;
			avm.Buttons = new List<AlertButton>();
			for (int i = 0; i < choices.Length; i++) {
				var choice = choices[i];
				avm.Buttons.Add(new AlertButton { Title = choice, Sequence = i, ButtonClick = () => chosen(choice) });
			}
			AppDelegateCommon.SharedInstance.ShowAlert(avm);
		}
	}

	/// <summary>
	/// A log off sheet: its action button runs the action, cancel runs the cancel; the title of
	/// each button tapped also goes to optionChosen.
	/// </summary>
	class ActionSheetDelegate
	{
		readonly string m_title;
		readonly Action<string> m_optionChosen;
		readonly Action m_action;
		readonly Action m_cancel;

		public ActionSheetDelegate(string title, Action<string> optionChosen, Action action, Action cancel = null)
		{
			m_title = title;
			m_optionChosen = optionChosen;
			m_action = action;
			m_cancel = cancel;
		}

		public void RunAction()
		{
			m_action?.Invoke();
		}

		public void ShowItInCurrentView(UIView view)
		{
			var avm = new AlertViewModel(new AlertButton { Title = AlertViewModel.DefaultCancelText, Sequence = AlertViewModel.ButtonIndexCancel, ButtonClick = () => Chosen(AlertViewModel.DefaultCancelText, m_cancel) });
			avm.Title = m_title;
			avm.Buttons = new List<AlertButton> { new AlertButton { Title = "Log off", Sequence = AlertViewModel.ButtonIndexCancel + 1, ButtonClick = () => Chosen("Log off", m_action) } };
			AppDelegateCommon.SharedInstance.ShowAlertSheet(avm, view);
		}

		void Chosen(string option, Action then)
		{
			m_optionChosen?.Invoke(option);
			then?.Invoke();
		}
	}
}
