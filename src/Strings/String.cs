/*
 * Converts a list of objects into newline-separated text using each object's ToString, and reads a
 * text file into a list of its lines.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using RevitServices.Persistence;
using DSElement = Revit.Elements.Element;
using Autodesk.Revit.DB;

namespace Strings
{
    public class String
    {
        private String() { }

        public static string listToStringLines(List<object> elements)
        {
            StringBuilder sb = new StringBuilder();

            foreach (object element in elements)
            {
                string myString = element.ToString();
                // AppendLine puts a line break after every item, including the last one. A null
                // item throws on ToString.
                sb.AppendLine(myString);
            }

            return sb.ToString();
        }

        public static List<string> textLinesFromFile(string path)
        {
            List<string> myStrings = new List<string>();

            // The whole file is read into memory at once, and line breaks are not kept in the
            // strings.
            string[] lines = File.ReadAllLines(path);

            foreach (string line in lines)
            {
                myStrings.Add(line);
            }

            return myStrings;
        }
    }
}
