using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ValbeVik
{
    public static class StringExtensions
    {
        /// <summary>
        /// Visual Basic's Like with its default binary compare: ? is one character, * any run of
        /// characters, # one digit, [abc] and [!abc] a character in or out of a set. Case counts,
        /// so callers lower-case both sides.
        /// </summary>
        public static bool IsLike(this string text, string pattern)
        {
            return LikeOperator.LikeString(text, pattern, CompareMethod.Binary);
        }
    }
}
