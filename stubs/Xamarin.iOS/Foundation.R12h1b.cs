// Stands in for Foundation's NSObject.PerformSelector: calls the method exported under the selector's name.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ObjCRuntime;

namespace Foundation
{
	public partial class NSObject
	{
		public virtual void PerformSelector(Selector selector, NSObject withObject, double afterDelay)
		{
			var method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.GetCustomAttributes(typeof(ExportAttribute), true).Cast<ExportAttribute>().Any(a => a.Selector == selector.Name));
			if (method == null)
				throw new InvalidOperationException(GetType().Name + " does not respond to " + selector.Name);
			Action call = () => method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { withObject });
			if (afterDelay <= 0)
				call();
			else
				Task.Delay(TimeSpan.FromSeconds(afterDelay)).ContinueWith(_ => InvokeOnMainThread(call));
		}
	}
}
