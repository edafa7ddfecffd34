// Stand-in for Xamarin.iOS: CoreAnimation's layers and animations. Nothing is drawn: layers keep what is set.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace CoreAnimation
{
	/// <summary>A view's layer: keeps what is set.</summary>
	public partial class CALayer : NSObject
	{
		public nfloat CornerRadius { get; set; }
		public nfloat BorderWidth { get; set; }
		public CGColor BorderColor { get; set; }
		public CGColor BackgroundColor { get; set; }
		public bool MasksToBounds { get; set; }
		public CGRect Frame { get; set; }
	}

	public partial class CALayer
	{
		readonly Dictionary<string, CAAnimation> animations = new Dictionary<string, CAAnimation>();

		public nfloat ShadowRadius { get; set; } = 3;
		public CGColor ShadowColor { get; set; }
		public CGSize ShadowOffset { get; set; } = new CGSize(0, -3);
		public CGPath ShadowPath { get; set; }
		public float ShadowOpacity { get; set; }

		/// <summary>
		/// The animation object itself is stored, so later changes to it show through here, unlike
		/// Core Animation, which copies the animation when it is added.
		/// </summary>
		public void AddAnimation(CAAnimation animation, string key) => animations[key ?? Guid.NewGuid().ToString()] = animation;
		public void RemoveAllAnimations() => animations.Clear();
	}

	public partial class CAAnimation : NSObject
	{
		public double Duration { get; set; }
		public float RepeatCount { get; set; }
		public bool AutoReverses { get; set; }
	}

	public partial class CABasicAnimation : CAAnimation
	{
		public static CABasicAnimation FromKeyPath(string path) => new CABasicAnimation { KeyPath = path };
		public string KeyPath { get; set; }
		public NSObject From { get; set; }
		public NSObject To { get; set; }
	}
}
