/*
 * Creates cable trays in the active document from DesignScript input and returns them wrapped as
 * DesignScript elements. Both factory methods follow the same sequence. They resolve the level and
 * type ids, convert each coordinate from the document's length display unit to internal units,
 * create the tray inside the shared transaction, then wrap the result. ByCurve reads only the
 * curve's endpoints, so it produces the same straight tray that ByTwoPoints would for those two
 * points.
 */
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using Autodesk.Revit.DB;
using Revit.Elements;
using RevitServices.Persistence;
using RevitServices.Transactions;

namespace Elements
{
    public class Cabletray
    {
        //************************ Constructor ********************************
        // This class cannot be instantiated
        private Cabletray()
        {
        }


        //***************** Create Cabletray By Points  ************************
        public static Revit.Elements.Element ByTwoPoints(Autodesk.DesignScript.Geometry.Point startPoint,
            Autodesk.DesignScript.Geometry.Point endPoint, Revit.Elements.Element cabletrayType,
            Revit.Elements.Level level)
        {
            // Import Part
            var doc = DocumentManager.Instance.CurrentDBDocument;
            // The wrapper ids are turned back into API ElementIds because CableTray.Create takes
            // ids, not wrapper elements.
            var levelId = new ElementId(level.Id);
            var cabletrayTypeId = new ElementId(cabletrayType.Id);

            // Logic Part
            var docUnits = doc.GetUnits();
            // Input coordinates are read as being in the unit the document displays lengths in;
            // for example, with millimetres displayed, an X of 1000 becomes about 3.281 internal
            // feet.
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
            TransactionManager.Instance.EnsureInTransaction(doc);
            // Creation sits between EnsureInTransaction and TransactionTaskDone because the API
            // accepts document changes only while a transaction is open.
            var cabletray = Autodesk.Revit.DB.Electrical.CableTray.Create(doc, cabletrayTypeId, StartXYZ, EndXYZ, levelId);
            TransactionManager.Instance.TransactionTaskDone();
            // return
            var output = Revit.Elements.ElementWrapper.ToDSType(cabletray, true);
            return output;
        }


        //***************** Create Cabletray By Curve  ************************
        public static Revit.Elements.Element ByCurve(Autodesk.DesignScript.Geometry.Curve curve, Revit.Elements.Element cabletrayType,
            Revit.Elements.Level level)
        {
            // Import Part
            var doc = DocumentManager.Instance.CurrentDBDocument;
            var levelId = new ElementId(level.Id);
            var cabletrayTypeId = new ElementId(cabletrayType.Id);

            // Logic Part
            var docUnits = doc.GetUnits();
            var revitDisplayUnit = docUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;
            // Only StartPoint and EndPoint are used, so an arc or spline becomes a straight tray
            // along its chord; a quarter arc, for example, yields a tray between its two ends.
            var startPointX = UnitUtils.ConvertToInternalUnits(curve.StartPoint.X, revitDisplayUnit);
            var startPointY = UnitUtils.ConvertToInternalUnits(curve.StartPoint.Y, revitDisplayUnit);
            var startPointZ = UnitUtils.ConvertToInternalUnits(curve.StartPoint.Z, revitDisplayUnit);
            var endPointX = UnitUtils.ConvertToInternalUnits(curve.EndPoint.X, revitDisplayUnit);
            var endPointY = UnitUtils.ConvertToInternalUnits(curve.EndPoint.Y, revitDisplayUnit);
            var endPointZ = UnitUtils.ConvertToInternalUnits(curve.EndPoint.Z, revitDisplayUnit);
            var StartXYZ = new XYZ(startPointX, startPointY, startPointZ);
            var EndXYZ = new XYZ(endPointX, endPointY, endPointZ);

            // Try Part
            TransactionManager.Instance.EnsureInTransaction(doc);
            // Same transaction bracketing as in ByTwoPoints; the tray is created in the currently
            // active document.
            var cabletray = Autodesk.Revit.DB.Electrical.CableTray.Create(doc, cabletrayTypeId, StartXYZ, EndXYZ, levelId);
            TransactionManager.Instance.TransactionTaskDone();
            // return
            var output = Revit.Elements.ElementWrapper.ToDSType(cabletray, true);
            return output;
        }

    }
}
