using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Runtime;
using Autodesk.Revit.DB.Electrical;
using Autodesk.DesignScript.Geometry;
using Autodesk.Revit.DB;
using Revit.Elements;
using RevitServices.Persistence;

namespace Elements
{
    /// <summary>
    ///     Duct types methods for Revit elements
    /// </summary>
    /// <search>
    ///     Manage, Texto, Variables, Naming, Lista, Selección, Cadena
    /// </search>
    public class DuctType
    {
        private DuctType()
        {
        }

        /// <summary>
        ///     Gets the names of duct types
        /// </summary>
        ///         /// <search>
        ///     Manage,Texto,Variables,Naming,Lista,Selección,Cadena,Option
        /// </search>
        public static List<string> NameCollector()
        {
            // Names are kept in collector order, duplicates included.
            var names = new List<string>();

            var doc = DocumentManager.Instance.CurrentDBDocument;
            var filter = new FilteredElementCollector(doc);

            // OfClass restricts the collection to mechanical DuctType elements, so only duct types
            // are listed.
            var collection = filter.OfClass(typeof(Autodesk.Revit.DB.Mechanical.DuctType)).ToList();
            foreach (var element in collection)
            {
                names.Add(element.Name);
            }

            return names;
        }

        /// <summary>
        ///     Gets Duct Type by Name
        /// </summary>
        ///         /// <search>
        ///     Manage,Texto,Variables,Naming,Lista,Selección,Cadena,Option
        /// </search>
        public static Revit.Elements.Element ByName(string name)
        {
            Revit.Elements.Element result = null;

            var doc = DocumentManager.Instance.CurrentDBDocument;
            var filter = new FilteredElementCollector(doc);

            var collection = filter.OfClass(typeof(Autodesk.Revit.DB.Mechanical.DuctType)).ToList();
            // Every element is checked, so with repeated names the last match is returned.
            // Matching is exact and case-sensitive; null is returned when nothing matches.
            foreach (var element in collection)
            {
                if (element.Name == name)
                {
                    result = element.ToDSType(true);
                }
            }

            return result;
        }
    }
}
