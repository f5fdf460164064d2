using System.Globalization;

namespace FreeTextBoxControls.Support.Sgml {
    /// <summary>
    /// Utility methods not provided by .NET framework
    /// </summary>
    static class StringUtilities {
        /// <summary>
        /// Invariant culture keeps results the same on every server locale; two nulls compare
        /// equal, and null against any string is false.
        /// </summary>
        public static bool EqualsIgnoreCase(string a, string b) {
            return string.Compare(a, b, true, CultureInfo.InvariantCulture) == 0;
        }
    }
}
