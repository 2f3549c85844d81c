/*
 * Resolves a Dynamo railing to its Revit top rail, then turns each of that rail's supports into a
 * Dynamo element.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using RevitServices.Persistence;
using Autodesk.Revit.DB.Architecture;
using Revit.Elements;



namespace Elements
{
    public class TopRails
    {

        private TopRails() { }

        // Get TopRails Supporting Points
        private static List<Revit.Elements.Element> GetSupports(Revit.Elements.Element railing)
        {
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            // A non-railing element becomes null here, so the top rail lookup on the next line
            // throws.
            Railing rail = (railing.InternalElement) as Railing;
            TopRail topRail = doc.GetElement(rail.TopRail) as TopRail;

            List<Revit.Elements.Element> supports = new List<Revit.Elements.Element>();
            // The output keeps the order the top rail gives its support ids. If the rail has no
            // supports, the list is empty.
            foreach (ElementId e in topRail.GetSupports())
            {
                Autodesk.Revit.DB.Element support = doc.GetElement(e);
                Revit.Elements.Element dsSupport = support.ToDSType(true);
                supports.Add(dsSupport);
            }
            return supports;
        }
    }
}
