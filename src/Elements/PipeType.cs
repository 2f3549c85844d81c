/*
 * Finds plumbing pipe types in the current Revit document. It can list every type's name, or
 * return the type whose name matches, wrapped as a Dynamo element. Each method builds its own
 * collector over the document on every call, so the two share no state.
 */
using System.Collections.Generic;
using System.Linq;

using Revit.Elements;
using Revit.GeometryConversion;
using RevitServices.Persistence;
using RevitServices.Transactions;

using Autodesk.Revit.DB;

namespace Elements
{
    public class PipeType
    {

        /// <summary>
        /// The private constructor means no instances can be made, since the class has only static
        /// methods.
        /// </summary>
        private PipeType() { }

        

        public static List<string> NameCollector()
        {
            List<string> nameList = new List<string>();


            var doc = DocumentManager.Instance.CurrentDBDocument;

            FilteredElementCollector collector = new FilteredElementCollector(doc);

            List<Autodesk.Revit.DB.Element> list = collector.OfClass(typeof(Autodesk.Revit.DB.Plumbing.PipeType)).ToList();

            foreach (Autodesk.Revit.DB.Element e in list)
            {
                nameList.Add(e.Name);
            }

            return nameList;
        }

        /// <summary>
        /// The loop does not stop at the first match, so if several types share the name, the last
        /// one found is returned. If none match, the result is null.
        /// </summary>
        public static Revit.Elements.Element ByName(string name)
        {
            Revit.Elements.Element element = null;

            var doc = DocumentManager.Instance.CurrentDBDocument;

            FilteredElementCollector collector = new FilteredElementCollector(doc);

            List<Autodesk.Revit.DB.Element> list = collector.OfClass(typeof(Autodesk.Revit.DB.Plumbing.PipeType)).ToList();

            foreach (Autodesk.Revit.DB.Element e in list)
            {
                if (e.Name == name)
                {
                    element = e.ToDSType(true);
                }
            }

            return element;
        }


    }
}
