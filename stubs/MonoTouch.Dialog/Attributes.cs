// Stand-in for MonoTouch.Dialog: the reflection attributes that mark how a settings object's members appear in a
// generated form (the caption a member is shown under, the keyboard its entry asks for, members skipped).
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

	/// <summary>The member is edited as a text entry, with an optional placeholder.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false)]
	public partial class EntryAttribute : Attribute
	{
		public EntryAttribute() : this(null) { }
		public EntryAttribute(string placeholder) { Placeholder = placeholder; }
		public string Placeholder { get; }
	}

	public partial class EntryAttribute
	{
		public UIKeyboardType KeyboardType { get; set; }
	}

	/// <summary>The member is left out of the form.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false)]
	public class SkipAttribute : Attribute { }
}
