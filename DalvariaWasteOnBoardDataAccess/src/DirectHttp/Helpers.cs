#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp
{
    /// <summary>
    /// Shared formatting helpers for the HTTP layer.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// Culture cache, created lazily and kept for the process lifetime.
        /// </summary>
        private static CultureInfo s_cultureInfo = null;

        /// <summary>
        /// The culture the server reads numbers and dates in.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return s_cultureInfo ?? (s_cultureInfo = new CultureInfo("en-US")); }
        }

        /// <summary>
        /// Writes name/value pairs into a request's data. A simple value is written as text under
        /// its name; a model object gives one entry per readable simple member, as "name.Member".
        /// </summary>
        public static void AddValues(IDictionary<string, string> data, params object[] namesAndValues)
        {
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                AddValue(data, (string)namesAndValues[i], namesAndValues[i + 1], null);
        }

        /// <summary>
        /// Members declared by skipType (and its bases) are left out.
        /// </summary>
        public static void AddValue(IDictionary<string, string> data, string name, object value, Type skipType)
        {
            if (value == null)
                return;
            if (IsSimple(value.GetType()))
            {
                data[name] = value is DateTime ? ((DateTime)value).ToString("s", Culture) : Convert.ToString(value, Culture);
                return;
            }
            var prefix = name == null ? "" : name + ".";
            foreach (var member in value.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                var prop = member as PropertyInfo;
                var field = member as FieldInfo;
                var type = prop != null ? prop.PropertyType : field != null ? field.FieldType : null;
                if (type == null || !IsSimple(type) || (skipType != null && member.DeclaringType.IsAssignableFrom(skipType))
                    || (prop != null && (prop.GetGetMethod() == null || prop.GetIndexParameters().Length > 0)))
                    continue;
                object memberValue;
                try
                {
                    memberValue = prop != null ? prop.GetValue(value, null) : field.GetValue(value);
                }
                catch (TargetInvocationException)
                {
                    // A getter that needs state the object doesn't have yet gives nothing to send.
                    continue;
                }
                AddValue(data, prefix + member.Name, memberValue, null);
            }
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
        }
    }
}
