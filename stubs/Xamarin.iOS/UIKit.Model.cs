// Stand-in for Xamarin.iOS: the UIKit members the model (004) calls. Nothing is drawn.
namespace UIKit
{
	/// <summary>A search field: keeps its placeholder and text.</summary>
	public partial class UISearchBar : UIView
	{
		public string Placeholder { get; set; }
		public string Text { get; set; }
	}
}
