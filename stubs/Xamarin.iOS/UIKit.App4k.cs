// Stands in for the UIKit members the job list, tip/fuel record and tip-site screens call (iOS SDK).
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UITableViewCell
	{
		public UIEdgeInsets SeparatorInset { get; set; }
	}
}
