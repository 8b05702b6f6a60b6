using System;

namespace InfoPathFormInsideViewer.Helper
{
    public class StringHelper
    {
        private StringHelper()
        {
        }

        /// <summary>
        /// Returns the index of the last occurrence of value that starts at or before startIndex,
        /// or -1 when there is none.
        /// </summary>
        public static int ReverseIndexOf(string text, string value, int startIndex)
        {
            return text.LastIndexOf(value, startIndex, StringComparison.Ordinal);
        }

        /// <summary>
        /// True when the name contains the keyword; case is ignored unless isCaseSensitive.
        /// </summary>
        public static bool BlurCompare(string keyword, string name, bool isCaseSensitive)
        {
            StringComparison comparison = isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return name.IndexOf(keyword, comparison) != -1;
        }
    }
}
