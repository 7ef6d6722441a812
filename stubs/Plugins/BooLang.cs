// Stand-in for the Boo.Lang runtime that UnityScript code compiled against (the decompiled scripts
// call it): Boo.Lang.Hash and the RuntimeServices helpers they use.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
    [Serializable]
    public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // UnityScript's ==: same object, or equal values (numbers compared by value across types).
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (lhs == null) return rhs.Equals(null);
            if (rhs == null) return lhs.Equals(null);
            if (IsNumber(lhs) && IsNumber(rhs))
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            return lhs.Equals(rhs);
        }

        static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short
            || o is byte || o is decimal || o is uint || o is ulong || o is ushort || o is sbyte;

        // A value as the given type: itself if it already is one, else converted, else InvalidCastException.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (value is IConvertible && (toType.IsPrimitive || toType == typeof(string) || toType == typeof(decimal)))
                return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
        }

        public static int UnboxInt32(object value) => value is int i ? i : ((IConvertible)value).ToInt32(CultureInfo.InvariantCulture);
        public static float UnboxSingle(object value) => value is float f ? f : ((IConvertible)value).ToSingle(CultureInfo.InvariantCulture);

        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}
