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
    ///     Conduit types methods for Revit elements
    /// </summary>
    /// <search>
    ///     Manage, Texto, Variables, Naming, Lista, Selección, Cadena
    /// </search>
    public class ConduitType
    {
        private ConduitType()
        {
        }

        /// <summary>
        ///     Gets the names of conduit types
        /// </summary>
        ///         /// <search>
        ///     Manage,Texto,Variables,Naming,Lista,Selección,Cadena,Option
        /// </search>
        public static List<string> NameCollector()
        {
            // Names are kept in collector order, and repeated names are not removed.
            var names = new List<string>();

            var doc = DocumentManager.Instance.CurrentDBDocument;
            var filter = new FilteredElementCollector(doc);

            // OfClass limits the collection to electrical ConduitType elements.
            var collection = filter.OfClass(typeof(Autodesk.Revit.DB.Electrical.ConduitType)).ToList();
            foreach (var element in collection)
            {
                names.Add(element.Name);
            }

            return names;
        }

        /// <summary>
        ///     Gets Conduit Type by Name
        /// </summary>
        ///         /// <search>
        ///     Manage,Texto,Variables,Naming,Lista,Selección,Cadena,Option
        /// </search>
        public static Revit.Elements.Element ByName(string name)
        {
            // Stays null unless a matching name is found.
            Revit.Elements.Element result = null;

            var doc = DocumentManager.Instance.CurrentDBDocument;
            var filter = new FilteredElementCollector(doc);

            var collection = filter.OfClass(typeof(Autodesk.Revit.DB.Electrical.ConduitType)).ToList();
            // All types are scanned, so if names repeat, the last match is returned. The
            // comparison is case-sensitive, and null comes back when nothing matches.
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
