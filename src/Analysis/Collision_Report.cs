/*
 * Reads a clash report text file and turns each line that names two element ids into a pair of
 * elements from the open Revit document. Every matching line adds one entry to each of two lists,
 * so index i in "Element 1" and index i in "Element 2" come from the same line. Lines are first
 * matched on the lowercase marker " : id ". Only when no line matches that way is the file scanned
 * again with the uppercase marker " : ID ".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using RevitServices.Persistence;
using Autodesk.Revit.DB;
using Revit.Elements;
using Revit.GeometryConversion;
using DSElement = Revit.Elements.Element;
using Element = Autodesk.Revit.DB.Element;


namespace Analysis
{
    public class Collision_Report
    {
        private Collision_Report() { }
        //method that takes a path to a txt file and reads it as:
        //Severity: Medium : id 634970 Annotations : id 25924
        //Severity: Medium : id 634898 Annotations : id 25403
        //Severity: Medium : id 634895 Annotations : id 25403
        //returns the elements corresponding to the ids as first and second
                [MultiReturn(new[] { "Element 1", "Element 2", })]
        public static Dictionary<string, object> getElements(string path)
        {
            Document doc = DocumentManager.Instance.CurrentDBDocument;

            Dictionary<string, object> result = new Dictionary<string, object>();


            // These two lists stay the same length. An id that is not in the document adds a null
            // entry, so the pairs stay aligned.
            List<DSElement> Element1 = new List<DSElement>();
            List<DSElement> Element2 = new List<DSElement>();

            string[] fileLines = System.IO.File.ReadAllLines(path);

            foreach (string line in fileLines)
            {
                int lowercaseMarkerPosition = line.IndexOf(" : id ");
                // A line qualifies only if the marker appears at least twice and the first one is
                // not at position 0. Lines with one id or none are skipped.
                if (lowercaseMarkerPosition > 0 && line.LastIndexOf(" : id ") > lowercaseMarkerPosition)
                {
                    // For "Severity: Medium : id 634970 Annotations : id 25924", parts[1] is
                    // "634970 Annotations" and parts[2] is "25924". The first space-separated
                    // token of each part is taken as the id.
                    string[] parts = Regex.Split(line, " : id ");
                    string[] id1Tokens = Regex.Split(parts[1], " ");
                    string[] id2Tokens = Regex.Split(parts[2], " ");

                    // A token that is not an integer throws FormatException here, and that stops
                    // reading the whole file.
                    int id1 = Convert.ToInt32(id1Tokens[0]);
                    int id2 = Convert.ToInt32(id2Tokens[0]);

                    ElementId eid1 = new ElementId(id1);
                    ElementId eid2 = new ElementId(id2);

                    Element el1 = doc.GetElement(eid1);
                    Element el2 = doc.GetElement(eid2);

                    // The null-conditional leaves the entry null when the id has no element in the
                    // document.
                    DSElement DSelement1 = el1?.ToDSType(true);
                    DSElement DSelement2 = el2?.ToDSType(true);

                    Element1.Add(DSelement1);
                    Element2.Add(DSelement2);
                }//if
            }

            // This runs only when the first pass found nothing, so in a file that mixes both
            // marker cases only the lowercase lines are read.
            if (Element1.Count == 0)
            {
                foreach (string line in fileLines)
                {
                    int uppercaseMarkerPosition = line.IndexOf(" : ID ");
                    if (uppercaseMarkerPosition > 0 && line.LastIndexOf(" : ID ") > uppercaseMarkerPosition)
                    {
                        string[] parts = Regex.Split(line, " : ID ");
                        string[] id1Tokens = Regex.Split(parts[1], " ");
                        string[] id2Tokens = Regex.Split(parts[2], " ");

                        int id1 = Convert.ToInt32(id1Tokens[0]);
                        int id2 = Convert.ToInt32(id2Tokens[0]);

                        ElementId eid1 = new ElementId(id1);
                        ElementId eid2 = new ElementId(id2);

                        Element el1 = doc.GetElement(eid1);
                        Element el2 = doc.GetElement(eid2);

                        DSElement DSelement1 = el1?.ToDSType(true);
                        DSElement DSelement2= el2?.ToDSType(true);

                        Element1.Add(DSelement1);
                        Element2.Add(DSelement2);
                    }//if
                }
            }

            result.Add("Element 1", Element1);
            result.Add("Element 2", Element2);

            return result;
        }
    }
}
