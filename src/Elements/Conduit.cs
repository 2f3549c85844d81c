/*
 * Creates an electrical conduit in the current Revit document, either from two Dynamo points or
 * from the two ends of a curve. Coordinates are taken to be in the project's display length unit
 * and are converted to Revit internal units before the conduit is created. The creation call sits
 * between the Dynamo transaction manager's EnsureInTransaction and TransactionTaskDone. The new
 * element is returned wrapped as a Dynamo element.
 */
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using RevitServices.Persistence;
using Revit.Elements;
using RevitServices.Transactions;
using DSElement = Revit.Elements.Element;
using Level = Revit.Elements.Level;
using Point = Autodesk.DesignScript.Geometry.Point;

namespace Elements
{
    /// <summary>
    ///     Conduit nodes for Revit elements
    /// </summary>
    /// <search>
    ///     Elementos, Manage
    /// </search>
    public class Conduit
    {
        /// <summary>
        /// All members are static, so no instances are needed.
        /// </summary>
        private Conduit()
        {

        }

        /// <summary>
        ///     Create Conduit
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="conduitType"></param>
        /// <param name="level"></param>
        /// <search>
        ///     Conduit, Create, Electric, By
        /// </search>
        public static DSElement ByTwoPoints(Point startPoint, Point endPoint, DSElement conduitType, Level level)
        {
            Autodesk.Revit.DB.Document doc = DocumentManager.Instance.CurrentDBDocument;
            // The integer ids of the wrapped level and conduit type elements are rebuilt as Revit
            // ElementIds for the create call.
            ElementId levelElementId = new ElementId(level.Id);
            ElementId conduitTypeId = new ElementId(conduitType.Id);

            Autodesk.Revit.DB.Units projectUnits = doc.GetUnits();
            // The length display unit set in the project decides how the incoming point values are
            // read. For example, in a millimetre project an X of 1000 becomes about 3.28 internal
            // units (feet).
            Autodesk.Revit.DB.DisplayUnitType displayUnit = projectUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;

            var startPointInternalX = UnitUtils.ConvertToInternalUnits(startPoint.X, displayUnit);
            var startPointInternalY = UnitUtils.ConvertToInternalUnits(startPoint.Y, displayUnit);
            var startPointInternalZ = UnitUtils.ConvertToInternalUnits(startPoint.Z, displayUnit);

            var endPointInternalX = UnitUtils.ConvertToInternalUnits(endPoint.X, displayUnit);
            var endPointInternalY = UnitUtils.ConvertToInternalUnits(endPoint.Y, displayUnit);
            var endPointInternalZ = UnitUtils.ConvertToInternalUnits(endPoint.Z, displayUnit);

            var startXYZ = new XYZ(startPointInternalX, startPointInternalY, startPointInternalZ);
            var endXYZ = new XYZ(endPointInternalX, endPointInternalY, endPointInternalZ);

            // The conduit must be created inside the transaction that this call opens or joins.
            // TransactionTaskDone then ends this node's part of the transaction.
            TransactionManager.Instance.EnsureInTransaction(doc);
            var conduit = Autodesk.Revit.DB.Electrical.Conduit.Create(doc, conduitTypeId, startXYZ, endXYZ, levelElementId);
            TransactionManager.Instance.TransactionTaskDone();

            // Wraps the new Revit conduit so it can be returned to the Dynamo graph.
            var DSconduit = conduit.ToDSType(true);

            return DSconduit;
        }

        /// <summary>
        ///     Create Conduit
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="conduitType"></param>
        /// <param name="level"></param>
        /// <search>
        ///     Conduit, Create, Electric, By
        /// </search>
        public static DSElement ByCurve(Autodesk.DesignScript.Geometry.Curve curve, DSElement conduitType, Level level)
        {
            Autodesk.Revit.DB.Document doc = DocumentManager.Instance.CurrentDBDocument;
            ElementId levelElementId = new ElementId(level.Id);
            ElementId conduitTypeId = new ElementId(conduitType.Id);

            Autodesk.Revit.DB.Units projectUnits = doc.GetUnits();
            Autodesk.Revit.DB.DisplayUnitType displayUnit = projectUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;

            // Only the curve's start and end points are read, so an arc or spline gives a straight
            // conduit along its chord.
            var startPointInternalX = UnitUtils.ConvertToInternalUnits(curve.StartPoint.X, displayUnit);
            var startPointInternalY = UnitUtils.ConvertToInternalUnits(curve.StartPoint.Y, displayUnit);
            var startPointInternalZ = UnitUtils.ConvertToInternalUnits(curve.StartPoint.Z, displayUnit);

            var endPointInternalX = UnitUtils.ConvertToInternalUnits(curve.EndPoint.X, displayUnit);
            var endPointInternalY = UnitUtils.ConvertToInternalUnits(curve.EndPoint.Y, displayUnit);
            var endPointInternalZ = UnitUtils.ConvertToInternalUnits(curve.EndPoint.Z, displayUnit);

            var startXYZ = new XYZ(startPointInternalX, startPointInternalY, startPointInternalZ);
            var endXYZ = new XYZ(endPointInternalX, endPointInternalY, endPointInternalZ);

            TransactionManager.Instance.EnsureInTransaction(doc);
            var conduit = Autodesk.Revit.DB.Electrical.Conduit.Create(doc, conduitTypeId, startXYZ, endXYZ, levelElementId);
            TransactionManager.Instance.TransactionTaskDone();

            var DSconduit = conduit.ToDSType(true);

            return DSconduit;
        }
    }
}
