// Stand-in for the Boo.Lang runtime that UnityScript code compiled against (StoreKit calls it):
// the RuntimeServices helpers it uses.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static float UnboxSingle(object value) => value is float f ? f : ((IConvertible)value).ToSingle(CultureInfo.InvariantCulture);

        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
