// Stand-in for WixSharp.dll: only the two string extensions that Install_UI calls, written from
// their callers (TALRETECSetupProgress and TALRETECCustomize).
namespace WixSharp
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }
    }
}

namespace WixSharp.UI
{
    public static class StringExtensions
    {
        /// <summary>
        /// The whole number that the text holds, or 0 when it holds none.
        /// </summary>
        public static int ToInt(this string text)
        {
            int.TryParse(text, out int value);
            return value;
        }
    }
}
