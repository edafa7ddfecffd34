// Stand-in for Xamarin.iOS: an NSArray enumerates its items, as the waste disposal list's table source reads it.
using System.Collections;
using System.Collections.Generic;

namespace Foundation
{
	public partial class NSArray : IEnumerable<NSObject>
	{
		public IEnumerator<NSObject> GetEnumerator() => items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
