// Stand-in for MonoTouch.Dialog: the element base and the walk over a root's sections and a section's
// elements that the DORBENO job state filter dialog (002) makes. Elements keep their values and sections.
using System.Collections;
using System.Collections.Generic;

namespace MonoTouch.Dialog
{
	public partial class Element
	{
		public Element(string caption) { Caption = caption; }
		public string Caption { get; set; }
	}

	public partial class Section : IEnumerable<Element>
	{
		readonly List<Element> elements = new List<Element>();

		public void Add(Element element) => elements.Add(element);
		public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class RootElement : IEnumerable<Section>
	{
		public IEnumerator<Section> GetEnumerator() => Sections.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
