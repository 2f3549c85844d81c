// Stand-in for Revit's API (RevitAPI.dll). Revit is a CAD system and is not rebuilt here: this is a
// plain in-memory document holding the elements a host puts in, with the members the nodes call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        OST_Walls = -2000011,
        OST_DuctSystem = -2000012,
        OST_PipingSystem = -2000013,
        OST_CableTray = -2000014,
        OST_Conduit = -2000015,
        OST_DuctCurves = -2000016,
        OST_PipeCurves = -2000017
    }

    public enum BuiltInParameter
    {
        FUNCTION_PARAM = -1001
    }

    public enum UnitType
    {
        UT_Length
    }

    public enum DisplayUnitType
    {
        DUT_MILLIMETERS,
        DUT_CENTIMETERS,
        DUT_METERS,
        DUT_DECIMAL_FEET,
        DUT_DECIMAL_INCHES
    }

    public class ElementId
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1);

        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public ElementId(BuiltInCategory category) : this((int)category)
        {
        }

        public ElementId(BuiltInParameter parameter) : this((int)parameter)
        {
        }

        public int IntegerValue { get; }

        public override bool Equals(object obj)
        {
            return obj is ElementId other && other.IntegerValue == IntegerValue;
        }

        public override int GetHashCode()
        {
            return IntegerValue;
        }
    }

    public class FormatOptions
    {
        public DisplayUnitType DisplayUnits { get; set; }
    }

    public class Units
    {
        private readonly FormatOptions lengthOptions = new FormatOptions();

        public Units(DisplayUnitType lengthUnit)
        {
            lengthOptions.DisplayUnits = lengthUnit;
        }

        /// <summary>
        /// Any unit type gets the length options here, as only those are kept; Revit keeps separate
        /// format options for each unit type.
        /// </summary>
        public FormatOptions GetFormatOptions(UnitType unitType)
        {
            return lengthOptions;
        }
    }

    public static class UnitUtils
    {
        // Revit's internal length unit is the foot; these are the display units per foot.
        private static double PerFoot(DisplayUnitType unit)
        {
            switch (unit)
            {
                case DisplayUnitType.DUT_MILLIMETERS: return 304.8;
                case DisplayUnitType.DUT_CENTIMETERS: return 30.48;
                case DisplayUnitType.DUT_METERS: return 0.3048;
                case DisplayUnitType.DUT_DECIMAL_INCHES: return 12;
                default: return 1;
            }
        }

        public static double ConvertToInternalUnits(double value, DisplayUnitType unit)
        {
            return value / PerFoot(unit);
        }

        public static double ConvertFromInternalUnits(double value, DisplayUnitType unit)
        {
            return value * PerFoot(unit);
        }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static XYZ BasisZ => new XYZ(0, 0, 1);

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public XYZ Normalize()
        {
            var length = Math.Sqrt(X * X + Y * Y + Z * Z);
            return new XYZ(X / length, Y / length, Z / length);
        }

        public XYZ CrossProduct(XYZ other)
        {
            return new XYZ(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        // this + factor * other
        internal XYZ AddScaled(XYZ other, double factor)
        {
            return new XYZ(X + factor * other.X, Y + factor * other.Y, Z + factor * other.Z);
        }
    }

    public class Transform
    {
        public static Transform Identity => new Transform();

        public XYZ Origin { get; set; } = new XYZ(0, 0, 0);
        public XYZ BasisX { get; set; } = new XYZ(1, 0, 0);
        public XYZ BasisY { get; set; } = new XYZ(0, 1, 0);
        public XYZ BasisZ { get; set; } = new XYZ(0, 0, 1);

        public XYZ OfPoint(XYZ point)
        {
            return Origin.AddScaled(BasisX, point.X).AddScaled(BasisY, point.Y).AddScaled(BasisZ, point.Z);
        }
    }

    public class GeometryObject
    {
    }

    public abstract class Curve : GeometryObject
    {
        public abstract XYZ Evaluate(double parameter, bool normalized);
    }

    public class Line : Curve
    {
        private readonly XYZ start;
        private readonly XYZ end;

        private Line(XYZ start, XYZ end)
        {
            this.start = start;
            this.end = end;
        }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            return new Line(endpoint1, endpoint2);
        }

        public XYZ Direction => end.AddScaled(start, -1).Normalize();

        // A normalized parameter runs from 0 at the start to 1 at the end; a raw one is a length.
        public override XYZ Evaluate(double parameter, bool normalized)
        {
            return normalized ? start.AddScaled(end.AddScaled(start, -1), parameter) : start.AddScaled(Direction, parameter);
        }
    }

    public class Location
    {
    }

    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve)
        {
            Curve = curve;
        }

        public Curve Curve { get; set; }
    }

    public class Category
    {
        public Category(BuiltInCategory builtInCategory, string name)
        {
            BuiltInCategory = builtInCategory;
            Name = name;
        }

        public BuiltInCategory BuiltInCategory { get; }
        public string Name { get; }
    }

    public class Definition
    {
        public string Name { get; set; }
    }

    public class Parameter
    {
        private readonly string valueString;

        public Parameter(string name, string valueString)
        {
            Definition = new Definition { Name = name };
            this.valueString = valueString;
        }

        public Definition Definition { get; }

        public string AsValueString()
        {
            return valueString;
        }
    }

    public class ParameterSet : List<Parameter>
    {
    }

    public class Element
    {
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string Name { get; set; }
        public Category Category { get; set; }
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public bool Pinned { get; set; }
        public Location Location { get; set; }
        public ParameterSet Parameters { get; } = new ParameterSet();

        // Material id to its area in ft², for the element's own and for its painted materials,
        // and material id to its volume in ft³.
        public Dictionary<ElementId, double> MaterialAreas { get; } = new Dictionary<ElementId, double>();
        public Dictionary<ElementId, double> PaintedMaterialAreas { get; } = new Dictionary<ElementId, double>();
        public Dictionary<ElementId, double> MaterialVolumes { get; } = new Dictionary<ElementId, double>();

        public ElementId GetTypeId()
        {
            return TypeId;
        }

        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            return (returnPaintMaterials ? PaintedMaterialAreas : MaterialAreas).Keys.ToList();
        }

        public double GetMaterialArea(ElementId materialId, bool usePaintMaterial)
        {
            return (usePaintMaterial ? PaintedMaterialAreas : MaterialAreas).GetValueOrDefault(materialId);
        }

        public double GetMaterialVolume(ElementId materialId)
        {
            return MaterialVolumes.GetValueOrDefault(materialId);
        }
    }

    // A type, such as a duct or piping system type, as against an instance of its category.
    public class ElementType : Element
    {
    }

    public class Level : Element
    {
    }

    public class Wall : Element
    {
    }

    public class FamilyInstance : Element
    {
        public bool FacingFlipped { get; set; }
        public bool HandFlipped { get; set; }
    }

    public class ViewSchedule : Element
    {
    }

    public class Opening : Element
    {
        public Element Host { get; internal set; }
        public IList<XYZ> BoundaryRect { get; internal set; }
    }

    // A straight MEP run (cable tray, conduit, duct or pipe); sizes are in feet.
    public class MEPCurve : Element
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public double Diameter { get; set; }
        public ElementId LevelId { get; internal set; }
        public ElementId SystemTypeId { get; internal set; } = ElementId.InvalidElementId;

        /// <summary>
        /// No id is checked here: a type, level or system type id that names no element, or an
        /// element of the wrong kind, is stored as given, whereas Revit's Create methods throw for
        /// invalid ids.
        /// </summary>
        internal static T Place<T>(T run, Document document, ElementId typeId, ElementId levelId, XYZ start, XYZ end, Category category,
            ElementId systemTypeId = null) where T : MEPCurve
        {
            run.TypeId = typeId;
            run.LevelId = levelId;
            run.SystemTypeId = systemTypeId ?? ElementId.InvalidElementId;
            run.Category = category;
            run.Location = new LocationCurve(Line.CreateBound(start, end));
            return document.Add(run);
        }
    }

    public class Document
    {
        private readonly Dictionary<ElementId, Element> elements = new Dictionary<ElementId, Element>();
        private readonly Units units;
        private int lastId;

        /// <summary>
        /// Revit gives a document no public constructor and no Add method: documents are opened by
        /// the application and elements are made through Create methods. Here the host builds
        /// elements and adds them itself.
        /// </summary>
        public Document(DisplayUnitType lengthUnit)
        {
            units = new Units(lengthUnit);
            Create = new Autodesk.Revit.Creation.Document(this);
        }

        public Autodesk.Revit.Creation.Document Create { get; }

        internal IEnumerable<Element> Elements => elements.Values;

        // Adds an element the host built and gives it the document's next id.
        public T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(++lastId);
            elements.Add(element.Id, element);
            return element;
        }

        public Element GetElement(ElementId id)
        {
            return elements.GetValueOrDefault(id);
        }

        public Units GetUnits()
        {
            return units;
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        /// <summary>
        /// Enumerating a collector with no filter applied works here and yields every element;
        /// Revit throws in that case.
        /// </summary>
        public FilteredElementCollector(Document document)
        {
            elements = document.Elements;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            elements = elements.Where(type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            elements = elements.Where(e => e.Category != null && e.Category.BuiltInCategory == category);
            return this;
        }

        public FilteredElementCollector WhereElementIsElementType()
        {
            elements = elements.Where(e => e is ElementType);
            return this;
        }

        public IEnumerator<Element> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    // The in-memory document applies every change at once, so a transaction only marks a span.
    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name)
        {
        }

        /// <summary>
        /// Start and Commit do nothing, and a change made outside them still applies; Revit throws
        /// when a document is modified with no transaction open.
        /// </summary>
        public void Start()
        {
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    public class FilterElement : Element
    {
    }

    public class FilterRule
    {
    }

    public static class ParameterFilterRuleFactory
    {
        /// <summary>
        /// The parameter and value are ignored and the rule is empty; Revit builds a rule that
        /// tests that parameter for that value.
        /// </summary>
        public static FilterRule CreateEqualsRule(ElementId parameter, int value)
        {
            return new FilterRule();
        }
    }

    // A named view filter; this stand-in keeps no rules, as nothing reads them back.
    public class ParameterFilterElement : FilterElement
    {
        // As in Revit, a filter's name must be unique in the document.
        public static ParameterFilterElement Create(Document document, string name, ICollection<ElementId> categories)
        {
            // The categories are ignored here; Revit records them as the categories the filter
            // applies to.
            if (document.Elements.Any(e => e is ParameterFilterElement && e.Name == name))
            {
                throw new ArgumentException("The name " + name + " is already in use.", nameof(name));
            }
            return document.Add(new ParameterFilterElement { Name = name });
        }

        public void SetRules(IList<FilterRule> rules)
        {
        }
    }

    // A shape element of a category; this stand-in keeps no geometry, as nothing reads it back.
    public class DirectShape : Element
    {
        public static DirectShape CreateElement(Document document, ElementId categoryId)
        {
            var category = (BuiltInCategory)categoryId.IntegerValue;
            return document.Add(new DirectShape { Category = new Category(category, category.ToString()) });
        }

        public void SetName(string name)
        {
            Name = name;
        }

        public void SetShape(IList<GeometryObject> shape)
        {
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public class Document
    {
        private readonly Autodesk.Revit.DB.Document document;

        internal Document(Autodesk.Revit.DB.Document document)
        {
            this.document = document;
        }

        // A rectangular opening in the wall, between two opposite corners in feet.
        public Opening NewOpening(Wall wall, XYZ pntStart, XYZ pntEnd)
        {
            // Nothing is cut from the wall here; only the host and the two corners are kept, in
            // the order given. Revit cuts the rectangle through the wall.
            return document.Add(new Opening { Host = wall, BoundaryRect = new List<XYZ> { pntStart, pntEnd } });
        }
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public class CableTrayType : Element
    {
    }

    public class ConduitType : Element
    {
    }

    public class CableTray : MEPCurve
    {
        public static CableTray Create(Document document, ElementId cableTrayType, XYZ startPoint, XYZ endPoint, ElementId levelId)
        {
            return Place(new CableTray(), document, cableTrayType, levelId, startPoint, endPoint, new Category(BuiltInCategory.OST_CableTray, "Cable Trays"));
        }
    }

    public class Conduit : MEPCurve
    {
        public static Conduit Create(Document document, ElementId conduitType, XYZ startPoint, XYZ endPoint, ElementId levelId)
        {
            return Place(new Conduit(), document, conduitType, levelId, startPoint, endPoint, new Category(BuiltInCategory.OST_Conduit, "Conduits"));
        }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class DuctType : Element
    {
    }

    public class Duct : MEPCurve
    {
        public static Duct Create(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
        {
            return Place(new Duct(), document, ductTypeId, levelId, startPoint, endPoint, new Category(BuiltInCategory.OST_DuctCurves, "Ducts"), systemTypeId);
        }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class PipeType : Element
    {
    }

    public class Pipe : MEPCurve
    {
        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
        {
            return Place(new Pipe(), document, pipeTypeId, levelId, startPoint, endPoint, new Category(BuiltInCategory.OST_PipeCurves, "Pipes"), systemTypeId);
        }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    // A rail that runs along a path; the host sets its path curves.
    public class ContinuousRail : Element
    {
        public IList<Curve> Path { get; set; } = new List<Curve>();

        public IList<Curve> GetPath()
        {
            return Path;
        }
    }

    public class HandRail : ContinuousRail
    {
    }

    public class TopRail : ContinuousRail
    {
        public IList<ElementId> Supports { get; set; } = new List<ElementId>();

        public IList<ElementId> GetSupports()
        {
            return Supports;
        }
    }

    public class Railing : Element
    {
        public IList<Curve> Path { get; set; } = new List<Curve>();
        public IList<ElementId> HandRails { get; set; } = new List<ElementId>();
        public ElementId TopRail { get; set; } = ElementId.InvalidElementId;

        public IList<Curve> GetPath()
        {
            return Path;
        }

        public IList<ElementId> GetHandRails()
        {
            return HandRails;
        }
    }
}
