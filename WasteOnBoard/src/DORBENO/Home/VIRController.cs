using System;
using System.Globalization;
using System.Linq;
using UIKit;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.DORBENO
{
	/// <summary>
	/// A card screen that asks one value; Done closes it and hands the value on.
	/// </summary>
	public class MyBaseControllerViewController<T> : UICardsDetailViewController
	{
		readonly Action<T> _onCompleted;
		readonly UITextField _valueField = new UITextField ();

		/// <summary>
		/// controllerType is the kind of entry the caller shows the screen for.
		/// </summary>
		public MyBaseControllerViewController (int controllerType, Action<T> onCompleted) : base (DefaultCardSpace, typeof (T).Name + "Entry")
		{
			ControllerType = controllerType;
			_onCompleted = onCompleted;
		}

		public int ControllerType { get; private set; }

		/// <summary>
		/// The entered value; an empty or unreadable entry gives the type's default.
		/// </summary>
		public T Value
		{
			get
			{
				try
				{
					return string.IsNullOrWhiteSpace (_valueField.Text) ? default (T) : (T)Convert.ChangeType (_valueField.Text.Trim (), typeof (T), CultureInfo.InvariantCulture);
				}
				catch (FormatException)
				{
					return default (T);
				}
			}
			set { _valueField.Text = Convert.ToString (value, CultureInfo.InvariantCulture); }
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			AddCard (_valueField);
			NavigationItem.RightBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Done, (sender, e) => Complete ());
		}

		public virtual void Complete ()
		{
			if (PresentingViewController != null)
				DismissViewController (true, null);
			_onCompleted (Value);
		}
	}

	/// <summary>
	/// The vehicle inspection of a route or of the session's jobs: the odometer reading is asked,
	/// the session's inspection report is stamped with it, then the caller goes on with it.
	/// </summary>
	public class VIRController
	{
		const int OdometerEntry = 1;
		readonly Action<int> _onCompleted;
		readonly DateTime _started = DateTime.Now;

		public VIRController (object inspected, Action<int> onCompleted)
		{
			Inspected = inspected;
			_onCompleted = onCompleted;
		}

		/// <summary>The route or the jobs inspected.</summary>
		public object Inspected { get; private set; }

		public void ContinueLogoutWithVIR (UIView view)
		{
			AppDelegateCommon.SharedInstance.ShowAlert (new UINavigationController (AskOdometer ()));
		}

		/// <summary>
		/// Shows the given report screen, or without one the odometer entry.
		/// </summary>
		public void ShowReportController (UIViewController host, UIViewController reportController = null)
		{
			host.PresentViewController (new UINavigationController (reportController ?? AskOdometer ()), true, null);
		}

		UIViewController AskOdometer ()
		{
			var session = AppDelegateCommon.SharedInstance.Session;
			var entry = new MyBaseControllerViewController<int> (OdometerEntry, odometer =>
			{
				if (session.VirReport != null)
					session.ReportVIR (session.VirReport.ToList (), _started, DateTime.Now, odometer);
				_onCompleted (odometer);
			});
			entry.Value = session.CurrentOdoMeter;
			return entry;
		}
	}
}
