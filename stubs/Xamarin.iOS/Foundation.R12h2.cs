// Stands in for Foundation's key-value coding (NSObject.SetValueForKeyPath): a key path such as
// "contentInset.top" names the object's properties, first letter upper-cased, and the value is
// written through them (a struct on the way is written back).
using System;
using System.Reflection;

namespace Foundation
{
	public partial class NSObject
	{
		public void SetValueForKeyPath(NSObject value, NSString keyPath)
		{
			SetValueForKeyPath(this, keyPath.ToString().Split('.'), 0, value);
		}

		static object SetValueForKeyPath(object target, string[] keys, int index, NSObject value)
		{
			var key = char.ToUpperInvariant(keys[index][0]) + keys[index].Substring(1);
			var type = target.GetType();
			var property = type.GetProperty(key, BindingFlags.Public | BindingFlags.Instance);
			var field = property == null ? type.GetField(key, BindingFlags.Public | BindingFlags.Instance) : null;
			if (property == null && field == null)
				throw new ArgumentException("No key " + keys[index] + " on " + type.Name);
			var memberType = property != null ? property.PropertyType : field.FieldType;
			object newValue;
			if (index == keys.Length - 1)
				newValue = !(value is NSNumber number) || memberType == typeof(NSNumber) ? value
					: memberType == typeof(nfloat) ? new nfloat(number.DoubleValue) : Convert.ChangeType(number.DoubleValue, memberType);
			else
				newValue = SetValueForKeyPath(property != null ? property.GetValue(target) : field.GetValue(target), keys, index + 1, value);
			if (property != null) property.SetValue(target, newValue); else field.SetValue(target, newValue);
			return target;
		}
	}
}
