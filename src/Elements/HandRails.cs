/*
 * Reads the handrails attached to a railing, either as a list of their names or as wrapped
 * elements. Both helpers cast the wrapped element to a Railing, ask it for its handrail ids and
 * resolve each id against the active document, keeping the order the railing reports.
 */
using System.Collections.Generic;
using Autodesk.DesignScript.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace Elements
{
    public class HandRails
    {
        //************************ Constructor ********************************
        // This class cannot be instantiated
        private HandRails()
        {
        }

        //***************** Handrail ************************
        private static List<string> GetHandRailName(Revit.Elements.Element railing)
        {
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;
            var revitRailing = railing.InternalElement as Autodesk.Revit.DB.Architecture.Railing;
            var result = new List<string>();
            
            // GetHandRails returns ids, not elements, so each one is resolved through the document
            // before its name can be read.
            var handrails = revitRailing.GetHandRails();
            foreach (var item in handrails)
            {
                var handrailName = doc.GetElement(item).Name;
                
                result.Add(handrailName);
            }
            
            return result;
        }
        
        private static List<Revit.Elements.Element> GetHandRails(Revit.Elements.Element railing)
        {
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;
            var revitRailing = railing.InternalElement as Autodesk.Revit.DB.Architecture.Railing;
            var output = new List<Revit.Elements.Element>();
            
            var handrails = revitRailing.GetHandRails();
            foreach (var item in handrails)
            {
                var handrail = doc.GetElement(item);
                
                // Each resolved handrail is wrapped so it can be handed back as a DesignScript
                // element; the output has one entry per handrail id.
                Revit.Elements.Element result = Revit.Elements.ElementWrapper.ToDSType(handrail, true);
                output.Add(result);
            }
            
            return output;
        }
    }
}
