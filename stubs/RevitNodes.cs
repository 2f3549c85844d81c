// Stand-in for Dynamo for Revit's element wrappers and geometry conversion (RevitNodes.dll).
using Autodesk.Revit.DB;
using RevitServices.Persistence;

namespace Revit.Elements
{
    public class Element
    {
        internal Element(Autodesk.Revit.DB.Element internalElement)
        {
            InternalElement = internalElement;
        }

        public Autodesk.Revit.DB.Element InternalElement { get; }

        public int Id => InternalElement.Id.IntegerValue;
    }

    public class Level : Element
    {
        internal Level(Autodesk.Revit.DB.Level level) : base(level)
        {
        }
    }

    public class Wall : Element
    {
        internal Wall(Autodesk.Revit.DB.Wall wall) : base(wall)
        {
        }
    }

    public class FamilyInstance : Element
    {
        internal FamilyInstance(Autodesk.Revit.DB.FamilyInstance familyInstance) : base(familyInstance)
        {
        }
    }

    public static class ElementWrapper
    {
        // Wraps a Revit element in the matching Dynamo class; null stays null.
        public static Element ToDSType(this Autodesk.Revit.DB.Element element, bool isRevitOwned)
        {
            // isRevitOwned is ignored here; in Dynamo for Revit it marks whether Revit or Dynamo
            // owns the element.
            switch (element)
            {
                case null: return null;
                case Autodesk.Revit.DB.Level level: return new Level(level);
                case Autodesk.Revit.DB.Wall wall: return new Wall(wall);
                case Autodesk.Revit.DB.FamilyInstance familyInstance: return new FamilyInstance(familyInstance);
                default: return new Element(element);
            }
        }
    }
}

namespace Revit.GeometryConversion
{
    public static class RevitToProtoCurve
    {
        // A Revit line in feet becomes a Dynamo line in the current document's length display unit.
        public static Autodesk.DesignScript.Geometry.Curve ToProtoType(this Autodesk.Revit.DB.Curve curve)
        {
            var unit = DocumentManager.Instance.CurrentDBDocument.GetUnits().GetFormatOptions(UnitType.UT_Length).DisplayUnits;
            // Only the end points are read, so any curve comes back straight; Dynamo for Revit
            // keeps arcs and other curve kinds.
            return Autodesk.DesignScript.Geometry.Line.ByStartPointEndPoint(ToProtoPoint(curve.Evaluate(0, true), unit), ToProtoPoint(curve.Evaluate(1, true), unit));
        }

        private static Autodesk.DesignScript.Geometry.Point ToProtoPoint(XYZ point, DisplayUnitType unit)
        {
            return Autodesk.DesignScript.Geometry.Point.ByCoordinates(UnitUtils.ConvertFromInternalUnits(point.X, unit),
                UnitUtils.ConvertFromInternalUnits(point.Y, unit), UnitUtils.ConvertFromInternalUnits(point.Z, unit));
        }
    }
}
