/*
 * Creates pipes in the active document from two points or from a curve's endpoints and returns
 * them as wrapped elements. Each method resolves the piping system type, pipe type and level to
 * ids and converts coordinates from the document's length display unit to internal feet. It then
 * creates the pipe inside the shared transaction and wraps the result. The two methods differ only
 * in where the endpoints come from.
 */
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

namespace Elements
{
    public class Pipe
    {
        //************************ Constructor ********************************
        // This class cannot be instantiated
        private Pipe()
        {
        }
        
        //********** Create Pipe By Points ******************
        public static Revit.Elements.Element ByTwoPoints(Autodesk.DesignScript.Geometry.Point startPoint,
            Autodesk.DesignScript.Geometry.Point endPoint, Revit.Elements.Element pipingSystemType, Revit.Elements.Element pipeType,
            Revit.Elements.Level level)
        {
            // Import Part
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;
            // Ids are rebuilt from the wrapper's integer Id because Pipe.Create takes ElementIds
            // rather than wrapper objects.
            var levelId = new ElementId(level.Id);
            var pipingSystemTypeId = new ElementId(pipingSystemType.Id);
            var pipeTypeId = new ElementId(pipeType.Id);

            // Logic Part
            var docUnits = doc.GetUnits();
            // Values are treated as being in the displayed length unit; with millimetres
            // displayed, a start X of 304.8 becomes exactly 1.0 internal foot.
            var revitDisplayUnit = docUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;
            var startPointX = UnitUtils.ConvertToInternalUnits(startPoint.X, revitDisplayUnit);
            var startPointY = UnitUtils.ConvertToInternalUnits(startPoint.Y, revitDisplayUnit);
            var startPointZ = UnitUtils.ConvertToInternalUnits(startPoint.Z, revitDisplayUnit);
            var endPointX = UnitUtils.ConvertToInternalUnits(endPoint.X, revitDisplayUnit);
            var endPointY = UnitUtils.ConvertToInternalUnits(endPoint.Y, revitDisplayUnit);
            var endPointZ = UnitUtils.ConvertToInternalUnits(endPoint.Z, revitDisplayUnit);
            // Both points are built only after all six coordinates are in internal units, so start
            // and end share the same conversion.
            var StartXYZ = new XYZ(startPointX, startPointY, startPointZ);
            var EndXYZ = new XYZ(endPointX, endPointY, endPointZ);

            // Try Part
            RevitServices.Transactions.TransactionManager.Instance.EnsureInTransaction(doc);
            // Document changes are accepted only while a transaction is open, so creation sits
            // between EnsureInTransaction and TransactionTaskDone.
            var pipe = Autodesk.Revit.DB.Plumbing.Pipe.Create(doc, pipingSystemTypeId, pipeTypeId, levelId, StartXYZ, EndXYZ);
            RevitServices.Transactions.TransactionManager.Instance.TransactionTaskDone();
            // return
            var output = Revit.Elements.ElementWrapper.ToDSType(pipe, true);
            return output;
        }

        //********** Create Pipe By Curve ******************
        public static Revit.Elements.Element ByCurve(Autodesk.DesignScript.Geometry.Curve curve,
            Revit.Elements.Element pipingSystemType, Revit.Elements.Element pipeType, Revit.Elements.Level level)
        {
            // Import Part
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;
            var levelId = new ElementId(level.Id);
            var pipingSystemTypeId = new ElementId(pipingSystemType.Id);
            var pipeTypeId = new ElementId(pipeType.Id);
            
            // Logic Part
            var docUnits = doc.GetUnits();
            var revitDisplayUnit = docUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;
            // Only the endpoints are read, so an arc input produces a straight pipe along its
            // chord rather than a bent run.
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
            // Same argument order as in ByTwoPoints: system type, pipe type, level, start, end.
            var pipe = Autodesk.Revit.DB.Plumbing.Pipe.Create(doc, pipingSystemTypeId, pipeTypeId, levelId,StartXYZ, EndXYZ);
            RevitServices.Transactions.TransactionManager.Instance.TransactionTaskDone();
            // return
            var output = Revit.Elements.ElementWrapper.ToDSType(pipe, true);
            return output;
        }
        
        
    }
}
