// Stand-in for the Boo.Lang runtime that UnityScript code compiled against (StoreKit calls it):
// the RuntimeServices string helper its purchase handler uses.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
