/*
 * Lists piping system types in the active document or finds one by name, returning it as a wrapped
 * element. Both methods filter by the piping system category and keep only element types, so
 * system instances placed in the model are left out.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.DesignScript.Runtime;

namespace Elements
{
    public class PipingSystemType
    {
        //************************ Constructor ********************************
        // This class cannot be instantiated
        private PipingSystemType()
        {
        }
        
        
        //***************** Name Collector  ************************
        public static List<string> NameCollector()
        {
            List<string> names = new List<string>();
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;
            // Collect piping system types.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // Piping systems in the current project.
            var createdPipingSystemTypes = collector.OfCategory(BuiltInCategory.OST_PipingSystem).WhereElementIsElementType().ToList();
            // Each name is added in collector order; duplicates stay.
            foreach (Autodesk.Revit.DB.Element elem in createdPipingSystemTypes)
            {
                names.Add(elem.Name);
            }
            return names;
        }
        
        
        
        //***************** Find PipingSystemType by name  ************************
        public static Revit.Elements.Element ByName(string name)
        {
            // Null is returned when no type has the given name.
            Revit.Elements.Element result = null;
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            var createdPipingSystemTypes = collector.OfCategory(BuiltInCategory.OST_PipingSystem).WhereElementIsElementType().ToList();
            foreach (Autodesk.Revit.DB.Element elem in createdPipingSystemTypes)
            {
                // The match is exact and case-sensitive, and the loop keeps going after a hit, so
                // the last type with that name in collector order is the one returned.
                if (name == elem.Name)
                {    
                    result = Revit.Elements.ElementWrapper.ToDSType(elem, true);
                }
            }
            return result;
        }
    }
}
