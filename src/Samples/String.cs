/*
 * Static wrappers over common .NET string operations: length, case change, number parsing,
 * splitting, joining and taking a substring.
 */
using System;
using System.Collections.Generic;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using RevitServices.Persistence;
using Autodesk.Revit.DB;
using DSElement = Revit.Elements.Element;

namespace Samples
{
    class String
    {
        private String() { }

        public static int StringLength(string str)
        {
            return str.Length;
        }

        public static string ToUpper(string str)
        {
            return str.ToUpper();
        }

        public static string ToLower(string str)
        {
            return str.ToLower();
        }

        public static double ToNumber(string str)
        {
            // Parsing uses the current culture, so whether "1,5" means one and a half depends on
            // it. A null string gives 0, and non-numeric text throws FormatException.
            return Convert.ToDouble(str);
        }

        public static List<string> SplitString(string str, string delimiter)
        {
            string[] delimiters = { delimiter };

            // Empty pieces are dropped, so "a,,b" split on "," gives ["a", "b"].
            string[] splittedStrings = str.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            var result = new List<string>();

            foreach (string splittedString in splittedStrings)
                result.Add(splittedString);

            return result;
        }

        public static string JoinStrings(List<string> str, string delimiter)
        {
            string result = "";
            // An empty list returns an empty string without touching str[0].
            if (str.Count == 0)
                return result;

            var i = 0;
            // A delimiter follows every item except the last. The loop leaves i at Count - 1 for
            // the last item, so ["a", "b", "c"] joined with "-" gives "a-b-c".
            for (; i < str.Count - 1; i++)
            {
                result = result + str[i] + delimiter;
            }

            result += str[i];

            return result;
        }

        public static string JoinStrings(List<string> str)
        {
            return JoinStrings(str, "");
        }

        public static string SubString(string str, int start, int length)
        {
            // Throws ArgumentOutOfRangeException when start + length goes past the end of the
            // string.
            return str.Substring(start, length);
        }
    }
}
