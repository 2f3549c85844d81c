/*
 * Creates ducts from points or a curve and reads cross-section sizes from existing MEP curve
 * elements. The two factories share one pipeline. They take ids from the system type, duct type
 * and level, convert coordinates from the document's length display unit to internal feet, create
 * the duct inside the shared transaction and wrap it as a DesignScript element. The size queries
 * work the other way. They read internal feet from the element and return metres rounded to two
 * decimals with a fixed 0.3048 factor, whatever the document's display unit. Elements of an
 * unsupported kind yield zeros instead of an error.
 */
using System;
using System.Collections.Generic;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace Elements
{
    public class Duct
    {
        //************************ Constructor ********************************
        // This class cannot be instantiated
        private Duct()
        {
        }
        
        //********** Create Duct By Points ******************
        public static Revit.Elements.Element ByTwoPoints(Autodesk.DesignScript.Geometry.Point startPoint,
            Autodesk.DesignScript.Geometry.Point endPoint, Revit.Elements.Element ductSystemType, Revit.Elements.Element ductType,
            Revit.Elements.Level level)
        {
            // Import Part
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;
            // Duct.Create takes the system type, the duct type and the level as separate ids, so
            // all three are rebuilt from the wrappers.
            var levelId = new ElementId(level.Id);
            var ductSystemTypeId = new ElementId(ductSystemType.Id);
            var ductTypeId = new ElementId(ductType.Id);

            // Logic Part
            var docUnits = doc.GetUnits();
            // Coordinates are taken as being in the document's displayed length unit; with metres
            // displayed, a point at X = 3 becomes about 9.843 internal feet.
            var revitDisplayUnit = docUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;
            var startPointX = UnitUtils.ConvertToInternalUnits(startPoint.X, revitDisplayUnit);
            var startPointY = UnitUtils.ConvertToInternalUnits(startPoint.Y, revitDisplayUnit);
            var startPointZ = UnitUtils.ConvertToInternalUnits(startPoint.Z, revitDisplayUnit);
            var endPointX = UnitUtils.ConvertToInternalUnits(endPoint.X, revitDisplayUnit);
            var endPointY = UnitUtils.ConvertToInternalUnits(endPoint.Y, revitDisplayUnit);
            var endPointZ = UnitUtils.ConvertToInternalUnits(endPoint.Z, revitDisplayUnit);
            var StartXYZ = new XYZ(startPointX, startPointY, startPointZ);
            var EndXYZ = new XYZ(endPointX, endPointY, endPointZ);

            // Try Part
            RevitServices.Transactions.TransactionManager.Instance.EnsureInTransaction(doc);
            // Argument order differs from CableTray.Create: system type and duct type come first,
            // then the level, then the two endpoints.
            var duct = Autodesk.Revit.DB.Mechanical.Duct.Create(doc, ductSystemTypeId, ductTypeId, levelId, StartXYZ, EndXYZ);
            RevitServices.Transactions.TransactionManager.Instance.TransactionTaskDone();
            // return
            var output = Revit.Elements.ElementWrapper.ToDSType(duct, true);
            return output;
        }

        //********** Create Duct By Curve ******************
        public static Revit.Elements.Element ByCurve(Autodesk.DesignScript.Geometry.Curve curve,
            Revit.Elements.Element ductSystemType, Revit.Elements.Element ductType, Revit.Elements.Level level)
        {
            // Import Part
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;
            var levelId = new ElementId(level.Id);
            var ductSystemTypeId = new ElementId(ductSystemType.Id);
            var ductTypeId = new ElementId(ductType.Id);
            
            // Logic Part
            var docUnits = doc.GetUnits();
            var revitDisplayUnit = docUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;
            // Only the curve's endpoints are used, so a curved input yields a straight duct
            // between them.
            var startPointX = UnitUtils.ConvertToInternalUnits(curve.StartPoint.X, revitDisplayUnit);
            var startPointY = UnitUtils.ConvertToInternalUnits(curve.StartPoint.Y, revitDisplayUnit);
            var startPointZ = UnitUtils.ConvertToInternalUnits(curve.StartPoint.Z, revitDisplayUnit);
            var endPointX = UnitUtils.ConvertToInternalUnits(curve.EndPoint.X, revitDisplayUnit);
            var endPointY = UnitUtils.ConvertToInternalUnits(curve.EndPoint.Y, revitDisplayUnit);
            var endPointZ = UnitUtils.ConvertToInternalUnits(curve.EndPoint.Z, revitDisplayUnit);
            var StartXYZ = new XYZ(startPointX, startPointY, startPointZ);
            var EndXYZ = new XYZ(endPointX, endPointY, endPointZ);

            // Try Part
            RevitServices.Transactions.TransactionManager.Instance.EnsureInTransaction(doc);
            // Created under the same transaction bracketing as ByTwoPoints.
            var duct = Autodesk.Revit.DB.Mechanical.Duct.Create(doc, ductSystemTypeId, ductTypeId, levelId, StartXYZ, EndXYZ);
            RevitServices.Transactions.TransactionManager.Instance.TransactionTaskDone();
            // return
            var output = Revit.Elements.ElementWrapper.ToDSType(duct, true);
            return output;
        }

        
        //************************ Get Rectangular Size  *********************************
        [MultiReturn(new[] {"width", "height"})]
        public static Dictionary<string, double> RectangularSize(Revit.Elements.Element element)
        {
            // Both casts are tried up front; at most one can succeed, because a cable tray and a
            // duct are different element classes.
            var revitElement = element.InternalElement;
            var cabletray = revitElement as Autodesk.Revit.DB.Electrical.CableTray;
            var duct = revitElement as Autodesk.Revit.DB.Mechanical.Duct;
            var output = new Dictionary<string, double>();

            // The dictionary always holds exactly the keys width and height, matching the
            // MultiReturn names so each value becomes a separate named output.
            if (cabletray is object)
            {
                // The value is converted from feet to metres and rounded to 2 decimals. For
                // example, 2.0 ft gives 0.6096 m, rounded to 0.61.
                var width = Math.Round(cabletray.Width * 0.3048, 2);
                var height = Math.Round(cabletray.Height * 0.3048, 2);

                output.Add("width", width);
                output.Add("height", height);
                return output;
            }
            else if (duct is object)
            {
                // The duct branch uses the same 0.3048 factor and rounding as the tray branch.
                var width = Math.Round(duct.Width * 0.3048, 2);
                var height = Math.Round(duct.Height * 0.3048, 2);

                output.Add("width", width);
                output.Add("height", height);
                return output;
            }
            else
            {
                // Any element that is neither a cable tray nor a duct, such as a pipe, gets a
                // width and height of 0 rather than an exception.
                output.Add("width", 0);
                output.Add("height", 0);
                return output;
            }
        }

        //************************ Get Diameter Size  *********************************
        public static double DiameterSize(Revit.Elements.Element element)
        {
            // Three casts are attempted; the first non-null one, in the order pipe, duct, conduit,
            // decides the result.
            var revitElement = element.InternalElement;
            var pipe = revitElement as Autodesk.Revit.DB.Plumbing.Pipe;
            var duct = revitElement as Autodesk.Revit.DB.Mechanical.Duct;
            var conduit = revitElement as Autodesk.Revit.DB.Electrical.Conduit;

            if (pipe is object)
            {
                // The value is converted from feet to metres and rounded to 2 decimals. For
                // example, 0.5 ft gives 0.1524 m, rounded to 0.15.
                var diameter = Math.Round(pipe.Diameter * 0.3048, 2);
                return diameter;
            }
            else if (duct is object)
            {
                // The duct's Diameter is converted like the pipe's; for example, 1.0 ft gives
                // 0.3048 m, rounded to 0.3.
                var diameter = Math.Round(duct.Diameter * 0.3048, 2);
                return diameter;
            }
            else if (conduit is object)
            {
                // Conduit diameter uses the same factor; 0.25 ft becomes 0.0762 m and rounds to
                // 0.08.
                var diameter = Math.Round(conduit.Diameter * 0.3048, 2);
                return diameter;
            }
            else
            {
                // Elements of any other kind, including cable trays, return 0.
                return 0;
            }

        }
        
    }
}
