using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Runtime;
using Autodesk.Revit.DB.Electrical;
using Autodesk.DesignScript.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Revit.Elements;
using RevitServices.Persistence;

namespace Elements
{
    /// <summary>
    ///     Duct system types methods for Revit elements
    /// </summary>
    /// <search>
    ///     Manage, Texto, Variables, Naming, Lista, Selección, Cadena
    /// </search>
    public class DuctSystemType
    {
        private DuctSystemType()
        {
        }

        /// <summary>
        ///     Gets the names of duct system types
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

            // The duct system category holds both system types and system instances; only the
            // types are kept.
            var collection = filter.OfCategory(BuiltInCategory.OST_DuctSystem).WhereElementIsElementType().ToList();
            foreach (var element in collection)
            {
                names.Add(element.Name);
            }

            return names;
        }

        /// <summary>
        ///     Gets Duct System Type by Name
        /// </summary>
        ///         /// <search>
        ///     Manage,Texto,Variables,Naming,Lista,Selección,Cadena,Option
        /// </search>
        public static Revit.Elements.Element ByName(string name)
        {
            Revit.Elements.Element result = null;

            var doc = DocumentManager.Instance.CurrentDBDocument;
            var filter = new FilteredElementCollector(doc);

            var collection = filter.OfCategory(BuiltInCategory.OST_DuctSystem).WhereElementIsElementType().ToList();
            // The loop does not stop on a match, so with duplicate names the last one wins. The
            // comparison is case-sensitive, and no match returns null.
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
