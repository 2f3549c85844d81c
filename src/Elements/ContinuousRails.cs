/*
 * Private helper that takes a Dynamo railing, asks Revit for the ids of its hand rails, and
 * returns each of them wrapped as a Dynamo element. It has no public member, so it is reachable
 * only from inside the class.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using RevitServices.Persistence;
using Revit.Elements;
using DSElement = Revit.Elements.Element;

namespace Elements
{
    /// <summary>
    ///     Railing methods for Revit elements
    /// </summary>
    /// <search>
    ///     Elementos
    /// </search>
    public class ContinuousRails
    {
        private ContinuousRails()
        {
        }



        private static List<DSElement> GetContinuousRail(Revit.Elements.Element railing)
        {
             //Dynamo variables
            var doc = DocumentManager.Instance.CurrentDBDocument;

            // The input must wrap a Revit Railing. For any other element the cast yields null.
            var revitRailing = railing.InternalElement as Autodesk.Revit.DB.Architecture.Railing;

            var eidlist = revitRailing.GetHandRails();

            var dselist = new List<DSElement>();

            foreach (var eid in eidlist)
            {
                // Each hand rail id is looked up in the current document before wrapping, and the
                // list keeps the order that GetHandRails returns.
                var el = doc.GetElement(eid);
                var DSel = el.ToDSType(true);
                dselist.Add(DSel);
            }

            return dselist;
            
        }
    }
}
