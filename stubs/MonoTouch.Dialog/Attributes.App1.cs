// Stand-in for MonoTouch.Dialog: the reflection attributes the app's bin content form uses (002): the caption a member
// is shown under and the keyboard its entry asks for.
using System;
using UIKit;

namespace MonoTouch.Dialog
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false)]
	public class CaptionAttribute : Attribute
	{
		public CaptionAttribute(string caption) { Caption = caption; }
		public string Caption { get; }
	}

	public partial class EntryAttribute
	{
		public UIKeyboardType KeyboardType { get; set; }
	}
}
