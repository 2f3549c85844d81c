/*
 * Looks up cable tray types in the active document, either listing every type's name or returning
 * the type whose name matches a given string. Both methods collect elements of class CableTrayType
 * and walk them in collector order.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.DesignScript.Runtime;


namespace Elements
{
    public class CabletrayType
    {
        //************************ Constructor ********************************
        // This class cannot be instantiated
        private CabletrayType()
        {
        }
    
    
        //***************** Name Collector  ************************
        public static List<string> NameCollector()
        {
            List<string> names = new List<string>();
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;
            // Collect cabletray types.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // Cabletray types created in current project which allow users to specify
            // and place new cabletrays.
            var createdCabletrayTypes = collector.OfClass(typeof(Autodesk.Revit.DB.Electrical.CableTrayType)).ToList();
            // Names are added in collector order; duplicate names are kept, not merged.
            foreach (Autodesk.Revit.DB.Element elem in createdCabletrayTypes)
            {
                names.Add(elem.Name);
            }
            return names;
        }


        //***************** Find CabletrayType by name  ************************
        public static Revit.Elements.Element ByName(string name)
        {
            // Stays null when no type matches, so the caller receives null for an unknown name.
            Revit.Elements.Element result = null;
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            var createdCabletrayTypes = collector.OfClass(typeof(Autodesk.Revit.DB.Electrical.CableTrayType)).ToList();
            foreach (Autodesk.Revit.DB.Element elem in createdCabletrayTypes)
            {
                // Comparison is exact and case-sensitive, and the loop does not stop at a match,
                // so if two types share a name the one visited last is returned.
                if (name == elem.Name)
                {    
                    result = Revit.Elements.ElementWrapper.ToDSType(elem, true);
                }
            }
            return result;
        }
    }
}
