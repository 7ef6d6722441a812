// Stand-in for the UnityScript.Lang runtime (UnityScript's built-in functions) that the decompiled
// scripts call: parseInt of a number (truncates) or of a string (parses it).
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(double value) => (int)value;
        public static int parseInt(string value) => int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
}
