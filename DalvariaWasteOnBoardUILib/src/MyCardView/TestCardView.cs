/*
 * Minimal ICardItem view that returns itself as its card view and does nothing in UpdateView.
 */
using System;
using CoreGraphics;
using UIKit;
using Foundation;
using System.Timers;
using ObjCRuntime;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	public class TestCardView : UIView, ICardItem
	{
		/// <summary>
		/// Private, so only code inside this class can create instances.
		/// </summary>
		private TestCardView() 
		{
		}

		#region ICardItem implementation

		public event EventHandler CardItemUpdated;
		private void OnCardItemUpdated()
		{
			var eh = this.CardItemUpdated;
			if (eh != null)
				eh(this, EventArgs.Empty);
		}

		public UIView CardView
		{
			get { return this; }
		}


		public void UpdateView()
		{
		}

		#endregion
	}
}
