// Stand-in for the UnityScript runtime's built-in functions (UnityScript.Lang), as the scripts
// converted from UnityScript call them.
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
    }
}
