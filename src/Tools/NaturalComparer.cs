/*
 * Compares strings in natural order: digit runs compare by numeric value, other characters one by
 * one after upper-casing, so "file2" sorts before "file10". Null sorts before any string and two
 * nulls are equal.
 */
namespace Welletec.Pilot.SDK.Controls3.Tools
{
    internal class NaturalComparer
    {
        /// <summary>
        /// Reads the digit run starting at index into result and returns the index just past it,
        /// e.g. "ab123c" from 2 gives 123 and returns 5.
        /// </summary>
        static int ExtractNumber(string str, int index, out long result)
        {
            result = 0;
            var i = index;
            while (i < str.Length)
            {
                if (!char.IsDigit(str[i])) break;
                result = result * 10 + (str[i] - '0');
                i++;
            }
            return i;
        }

        public static int Compare(string? str1, string? str2)
        {
            if (str1 == null && str2 == null) return 0;
            if (str1 == null) return -1;
            if (str2 == null) return 1;

            int index1 = 0, index2 = 0;

            while (index1 < str1.Length && index2 < str2.Length)
            {
                if (char.IsDigit(str1[index1]) && char.IsDigit(str2[index2]))
                {
                    // Both characters are digits, extract the numbers and compare them
                    long number1;
                    index1 = ExtractNumber(str1, index1, out number1);
                    
                    long number2;
                    index2 = ExtractNumber(str2, index2, out number2);

                    int numberCompare = number1.CompareTo(number2);
                    if (numberCompare != 0) return numberCompare;
                    // if numbers have the same value, count lesser when it starts with 0 (2 = 02)
                    numberCompare = index2.CompareTo(index1);
                    if (numberCompare != 0) return numberCompare;
                }
                else
                {
                    // One or both characters are not digits, compare them directly
                    var char1 = char.ToUpper(str1[index1]);
                    var char2 = char.ToUpper(str2[index2]);
                    // Compares upper-cased chars by code, so "a" and "A" tie here.
                    int charCompare = char1.CompareTo(char2);
                    if (charCompare != 0) return charCompare;
                    index1++;
                    index2++;
                }
            }

            // Check if any string still has remaining characters
            if (index1 < str1.Length) return 1;
            if (index2 < str2.Length) return -1;

            return 0;
        }
    }
}
