// Stand-in for MonoTouch.Dialog: the reflection attributes that mark how a settings object's members appear in a
// generated form.
using System;

namespace MonoTouch.Dialog
{
	/// <summary>The member is edited as a text entry, with an optional placeholder.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false)]
	public partial class EntryAttribute : Attribute
	{
		public EntryAttribute() : this(null) { }
		public EntryAttribute(string placeholder) { Placeholder = placeholder; }
		public string Placeholder { get; }
	}

	/// <summary>The member is left out of the form.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false)]
	public class SkipAttribute : Attribute { }
}
