// Stand-in for Xamarin.iOS: UIKit layout: constraints, anchors and stack views. They keep what is set; nothing is laid out.
using System;
using System.Collections.Generic;

namespace UIKit
{
	public enum NSLayoutAttribute { NoAttribute, Left, Right, Top, Bottom, Leading, Trailing, Width, Height, CenterX, CenterY }

	/// <summary>A layout constraint: kept by its view, nothing is laid out.</summary>
	public partial class NSLayoutConstraint : Foundation.NSObject
	{
	}

	// The layout anchors the household job header asks for: a constraint made from an anchor keeps its constant and is
	// not active until activated; nothing is laid out.
	public partial class NSLayoutConstraint
	{
		public nfloat Constant { get; set; }
		public bool Active { get; set; }
	}

	public partial class NSLayoutConstraint
	{
		public Foundation.NSObject FirstItem { get; private set; }
		public NSLayoutAttribute FirstAttribute { get; private set; }
		public NSLayoutRelation Relation { get; private set; }
		public Foundation.NSObject SecondItem { get; private set; }
		public NSLayoutAttribute SecondAttribute { get; private set; }
		public nfloat Multiplier { get; private set; }

		/// <summary>view1.attribute1 relation multiplier * view2.attribute2 + constant; not active until activated.</summary>
		public static NSLayoutConstraint Create(Foundation.NSObject view1, NSLayoutAttribute attribute1, NSLayoutRelation relation,
			Foundation.NSObject view2, NSLayoutAttribute attribute2, nfloat multiplier, nfloat constant)
		{
			return new NSLayoutConstraint { FirstItem = view1, FirstAttribute = attribute1, Relation = relation,
				SecondItem = view2, SecondAttribute = attribute2, Multiplier = multiplier, Constant = constant };
		}
	}

	public partial class NSLayoutDimension : Foundation.NSObject
	{
		public NSLayoutConstraint ConstraintEqualTo(nfloat constant) => new NSLayoutConstraint { Constant = constant };
	}

	public enum NSLayoutRelation { LessThanOrEqual = -1, Equal, GreaterThanOrEqual }

	public partial class UIStackView : UIView
	{
		readonly List<UIView> arranged = new List<UIView>();
		readonly Dictionary<UIView, nfloat> spacing = new Dictionary<UIView, nfloat>();


		public void AddArrangedSubview(UIView view)
		{
			arranged.Add(view);
			AddSubview(view);
		}

		/// <summary>The space after the arranged view.</summary>
		public void SetCustomSpacing(nfloat spacing, UIView arrangedSubview) => this.spacing[arrangedSubview] = spacing;

	}

	[Flags] public enum UIRectEdge : ulong { None = 0, Top = 1, Left = 2, Bottom = 4, Right = 8, All = 15 }
}
