/*
 * Reads geometry and sub-elements of railings: the railing's own path, its handrails and their
 * paths, and its top rail and that rail's path. Each method casts the wrapped element to a
 * Railing, resolves any rail ids against the active document, and converts Revit curves to
 * DesignScript curves one by one. Path results are flat lists, so curves from different handrails
 * are not grouped per rail.
 */
using System.Collections.Generic;
using Autodesk.DesignScript.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.DesignScript.Runtime;
using Revit.Elements;
using RevitServices.Persistence;
using RevitServices.Transactions;


namespace Elements
{
    public class Railings
    {
        //************************ Constructor ********************************
        // This class cannot be instantiated
        private Railings()
        {
        }

        //***************** Railing path info  ************************
        public static List<Autodesk.DesignScript.Geometry.Curve> GetPath(Revit.Elements.Element railing)
        {
            var revitRailing = railing.InternalElement as Autodesk.Revit.DB.Architecture.Railing;
            var profile = new List<Autodesk.DesignScript.Geometry.Curve>();
            
            // Each curve of the railing's path is converted separately, so the output keeps the
            // path's segment count and order.
            var curveArray = revitRailing.GetPath();
            foreach (Autodesk.Revit.DB.Curve curve in curveArray)
            {
                var convert = Revit.GeometryConversion.RevitToProtoCurve.ToProtoType(curve);
                profile.Add(convert);
            }

            return profile;
        }
        
        //***************** Handrail  ************************
        public static List<Revit.Elements.Element> GetHandRail(Revit.Elements.Element railing)
        {
            var doc = DocumentManager.Instance.CurrentDBDocument;
            var revitRailing = railing.InternalElement as Autodesk.Revit.DB.Architecture.Railing;
            var output = new List<Revit.Elements.Element>();

            // Handrail ids are resolved one at a time; the list holds one wrapped element per id,
            // in the order the railing reports them.
            var handrails = revitRailing.GetHandRails();
            foreach (var item in handrails)
            {
                var handrail = doc.GetElement(item);
                 
                Revit.Elements.Element result = Revit.Elements.ElementWrapper.ToDSType(handrail, true);
                output.Add(result);
            }
            
            return output;
        }
        
        public static List<Autodesk.DesignScript.Geometry.Curve> GetHandRailPath(Revit.Elements.Element railing)
        {
            // The document is needed here because the handrail ids must be turned into elements
            // before their paths can be read.
            var doc = DocumentManager.Instance.CurrentDBDocument;
            var revitRailing = railing.InternalElement as Autodesk.Revit.DB.Architecture.Railing;
            var output = new List<Autodesk.DesignScript.Geometry.Curve>();
            
            var handrails = revitRailing.GetHandRails();
            foreach (var item in handrails)
            {
                // The resolved element is cast to HandRail because that class exposes GetPath.
                var handrail = doc.GetElement(item) as HandRail;
                var curveArray = handrail.GetPath();
                 
                // All segments are appended to one list; for example, two handrails with three
                // segments each give six curves, with no marker of where one rail ends.
                foreach (Autodesk.Revit.DB.Curve curve in curveArray)
                {
                    var convert = Revit.GeometryConversion.RevitToProtoCurve.ToProtoType(curve);
                    output.Add(convert);
                }
            }

            return output;
        }
        
        //***************** Top Rail  ************************
        public static List<Revit.Elements.Element> GetTopRail(Revit.Elements.Element railing)
        {
            var doc = DocumentManager.Instance.CurrentDBDocument;
            var revitRailing = railing.InternalElement as Autodesk.Revit.DB.Architecture.Railing;
            var output = new List<Revit.Elements.Element>();

            // TopRail is a single id rather than a collection, yet the result is returned as a
            // one-item list.
            var topRail = doc.GetElement(revitRailing.TopRail);
            Revit.Elements.Element result = Revit.Elements.ElementWrapper.ToDSType(topRail, true);
            output.Add(result);
            
            return output;
        }
        
        public static List<Autodesk.DesignScript.Geometry.Curve> GetTopRailPath(Revit.Elements.Element railing)
        {
            var doc = DocumentManager.Instance.CurrentDBDocument;
            var revitRailing = railing.InternalElement as Autodesk.Revit.DB.Architecture.Railing;
            var output = new List<Autodesk.DesignScript.Geometry.Curve>();
            
            // The element is cast to TopRail so its path can be read; a railing without a top rail
            // has no path.
            var topRail = doc.GetElement(revitRailing.TopRail) as TopRail;
            var curveArray = topRail?.GetPath() ?? new List<Autodesk.Revit.DB.Curve>();
                 
            // With no top rail the loop runs zero times and an empty list is returned.
            foreach (Autodesk.Revit.DB.Curve curve in curveArray)
            {
                var convert = Revit.GeometryConversion.RevitToProtoCurve.ToProtoType(curve);
                output.Add(convert);
            }
            
            
            return output;
        }
        
    }
}
