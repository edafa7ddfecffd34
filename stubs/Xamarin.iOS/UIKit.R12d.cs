// Stand-in for UIKit (Xamarin.iOS): the members the job detail's time spent section calls.
namespace UIKit
{
	public partial class UIButton
	{
		/// <summary>The font of the title label.</summary>
		public UIFont Font
		{
			get { return TitleLabel.Font; }
			set { TitleLabel.Font = value; }
		}
	}
}
