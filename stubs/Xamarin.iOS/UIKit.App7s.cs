// Stand-in for Xamarin.iOS: the UIKit rotation callback the job detail screen overrides.
// The device is not rotated here: the callback runs only when a caller calls it.
namespace UIKit
{
	public partial class UIViewController
	{
		public virtual void DidRotate(UIInterfaceOrientation fromInterfaceOrientation) { }
	}
}

namespace UIKit
{
	/// <summary>A layout constraint: kept by its view, nothing is laid out.</summary>
	public partial class NSLayoutConstraint : Foundation.NSObject
	{
	}

	public partial class UIView
	{
		private readonly System.Collections.Generic.List<NSLayoutConstraint> _constraints = new System.Collections.Generic.List<NSLayoutConstraint>();

		public NSLayoutConstraint[] Constraints => _constraints.ToArray();

		public void RemoveConstraints(NSLayoutConstraint[] constraints)
		{
			foreach (var constraint in constraints)
				_constraints.Remove(constraint);
		}
	}
}
