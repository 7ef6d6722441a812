// Stand-in for the UnityScript.Lang runtime (UnityScript's built-in functions) that GameFunctions
// calls: parseInt of a number (truncates).
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(double value) => (int)value;
    }
}
