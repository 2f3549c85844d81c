/*
 * Checks the node classes in Elements against the in-memory Revit document. Each test opens a
 * fresh document through Host.Open, adds elements built with lengths in feet, calls a node and
 * compares what comes back in the document's display unit. The default document reads lengths in
 * millimetres, as 10 ft coming back as 3048 shows, and the last test opens one in metres. Feet
 * builds flat lines for locations and paths, and AssertLine checks both ends of a returned line at
 * zero height. SingleOpening finds the one opening a wall node made and checks its host.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Revit.Elements;
using Xunit;
using DB = Autodesk.Revit.DB;
using DS = Autodesk.DesignScript.Geometry;

namespace Tests
{
    public class ElementTests
    {
        /// <summary>
        /// Coordinates are in feet, Revit's internal unit, and the line lies at height 0.
        /// </summary>
        private static Line Feet(double x1, double y1, double x2, double y2)
        {
            return Line.CreateBound(new XYZ(x1, y1, 0), new XYZ(x2, y2, 0));
        }

        /// <summary>
        /// Both ends must lie at height 0, as every line Feet builds does.
        /// </summary>
        private static void AssertLine(double x1, double y1, double x2, double y2, DS.Curve curve)
        {
            Host.AssertPoint(x1, y1, 0, curve.StartPoint);
            Host.AssertPoint(x2, y2, 0, curve.EndPoint);
        }

        [Fact]
        public void ElementNodesReadTypeCategoryPinAndLocationInTheDocumentsUnit()
        {
            var doc = Host.Open();
            // The type is a plain element; the instance refers to it only through TypeId.
            var type = doc.Add(new DB.Element { Name = "Type" });
            var element = doc.Add(new DB.Element
            {
                TypeId = type.Id,
                Category = new Category(BuiltInCategory.OST_Walls, "Walls"),
                Pinned = true,
                Location = new LocationCurve(Feet(0, 0, 10, 0))
            }).ToDSType(true);

            Assert.Same(type, Elements.Element.Type(element).InternalElement);
            Assert.Equal("Walls", Elements.Element.CategoryName(element));
            Assert.True(Elements.Element.Pinned(element));
            // 10 ft times 304.8 gives 3048 mm for the end point.
            AssertLine(0, 0, 3048, 0, Elements.Element.LocationCurve(element));
        }

        [Fact]
        public void ParameterNodesListInstanceThenTypeParametersAlignedByIndex()
        {
            var doc = Host.Open();
            var type = doc.Add(new DB.Element());
            type.Parameters.Add(new Parameter("Width", "600 mm"));
            var instance = doc.Add(new DB.Element { TypeId = type.Id });
            instance.Parameters.Add(new Parameter("Mark", "A1"));
            // A null value string stays null and keeps its place in the value list.
            instance.Parameters.Add(new Parameter("Comments", null));
            var element = instance.ToDSType(true);

            // Instance parameters come first, in the order added, then the type's, so a name and a
            // value at the same index belong together.
            Assert.Equal(new[] { "Mark", "Comments", "Width" }, Elements.Element.GetParameterNames(element));
            Assert.Equal(new[] { "A1", null, "600 mm" }, Elements.Element.GetParameterValues(element));

            // This element's TypeId stays InvalidElementId, so it has no type and only its own
            // parameter is listed.
            var room = doc.Add(new DB.Element());
            room.Parameters.Add(new Parameter("Area", "10 m²"));
            Assert.Equal(new[] { "Area" }, Elements.Element.GetParameterNames(room.ToDSType(true)));
            Assert.Equal(new[] { "10 m²" }, Elements.Element.GetParameterValues(room.ToDSType(true)));
        }

        [Fact]
        public void MaterialCollectorReportsEachMaterialInSquareAndCubicMetres()
        {
            var doc = Host.Open();
            var concrete = doc.Add(new DB.Element { Name = "Concrete" });
            var steel = doc.Add(new DB.Element { Name = "Steel" });
            var element = doc.Add(new DB.Element());
            element.MaterialAreas[concrete.Id] = 10;
            element.MaterialVolumes[concrete.Id] = 100;
            // Steel has an area of 0 and no volume entry, and GetMaterialVolume reads the missing
            // entry as 0.
            element.MaterialAreas[steel.Id] = 0;

            var result = Elements.Element.MaterialCollector(element.ToDSType(true));

            // The materials come back as wrappers around the same element objects, and Name lines
            // up with them by index.
            Assert.Equal(new[] { concrete, steel }, ((List<Revit.Elements.Element>)result["Material"]).Select(m => m.InternalElement));
            Assert.Equal(new[] { "Concrete", "Steel" }, result["Name"]);
            // 10 ft² times 0.3048² is 0.929 m², and 100 ft³ times 0.3048³ is 2.832 m³; the
            // expected values are these rounded to two places.
            Assert.Equal(new[] { 0.93, 0 }, result["Area m2"]);
            Assert.Equal(new[] { 2.83, 0 }, result["Volume m3"]);
        }

        [Fact]
        public void ElementWithoutTypeHasNullTypeAndPaintMaterialSwitchesToPaintedMaterials()
        {
            var doc = Host.Open();
            var paint = doc.Add(new DB.Element { Name = "Paint" });
            var own = doc.Add(new DB.Element { Name = "Own" });
            var element = doc.Add(new DB.Element());
            element.MaterialAreas[own.Id] = 1;
            element.PaintedMaterialAreas[paint.Id] = 10;

            // The element keeps InvalidElementId as its TypeId, which names no element in the
            // document, and Type gives null for it.
            Assert.Null(Elements.Element.Type(element.ToDSType(true)));
            // With the paint flag set, only the painted materials are listed, so Own is left out;
            // Paint's 10 ft² gives 0.93 m².
            var result = Elements.Element.MaterialCollector(element.ToDSType(true), true);
            Assert.Equal(new[] { "Paint" }, result["Name"]);
            Assert.Equal(new[] { 0.93 }, result["Area m2"]);
        }

        [Fact]
        public void FamilyInstanceNodesReadFacingAndHandFlips()
        {
            var doc = Host.Open();
            // ToDSType wraps a DB.FamilyInstance in Revit.Elements.FamilyInstance, so the cast
            // holds; HandFlipped keeps its default of false.
            var instance = (Revit.Elements.FamilyInstance)doc.Add(new DB.FamilyInstance { FacingFlipped = true }).ToDSType(true);
            Assert.True(Elements.FamilyInstance.FacingFlipped(instance));
            Assert.False(Elements.FamilyInstance.HandFlipped(instance));
        }

        [Fact]
        public void RailingNodesReadPathsAndRailsInTheDocumentsUnit()
        {
            var doc = Host.Open();
            // The first hand rail has two curves and the second has one, so the joined hand rail
            // path holds three curves in rail order.
            var first = doc.Add(new HandRail { Path = new List<DB.Curve> { Feet(0, 0, 10, 0), Feet(10, 0, 10, 10) } });
            var second = doc.Add(new HandRail { Path = new List<DB.Curve> { Feet(0, 1, 10, 1) } });
            var top = doc.Add(new TopRail { Path = new List<DB.Curve> { Feet(0, 2, 10, 2) } });
            var railing = doc.Add(new Railing
            {
                Path = new List<DB.Curve> { Feet(0, 0, 20, 0) },
                HandRails = new List<ElementId> { first.Id, second.Id },
                TopRail = top.Id
            }).ToDSType(true);

            // 20 ft is 6096 mm.
            AssertLine(0, 0, 6096, 0, Assert.Single(Elements.Railings.GetPath(railing)));
            Assert.Equal(new DB.Element[] { first, second }, Elements.Railings.GetHandRail(railing).Select(r => r.InternalElement));
            var handRailPath = Elements.Railings.GetHandRailPath(railing);
            Assert.Equal(3, handRailPath.Count);
            // Index 1 is the first rail's second curve, from (10, 0) to (10, 10) ft, which is
            // (3048, 0) to (3048, 3048) mm.
            AssertLine(3048, 0, 3048, 3048, handRailPath[1]);
            // Index 2 is the second rail, at y = 1 ft, which is 304.8 mm.
            AssertLine(0, 304.8, 3048, 304.8, handRailPath[2]);
            Assert.Same(top, Assert.Single(Elements.Railings.GetTopRail(railing)).InternalElement);
            // The top rail lies at y = 2 ft, which is 609.6 mm.
            AssertLine(0, 609.6, 3048, 609.6, Assert.Single(Elements.Railings.GetTopRailPath(railing)));
        }

        private static Revit.Elements.Wall Wall(DB.Document doc, double x, double y)
        {
            // The wall runs from the origin to (x, y) in feet, at height 0.
            return (Revit.Elements.Wall)doc.Add(new DB.Wall { Location = new LocationCurve(Feet(0, 0, x, y)) }).ToDSType(true);
        }

        private static Opening SingleOpening(DB.Document doc, Revit.Elements.Wall wall)
        {
            // The document must hold exactly one opening, and its host must be the wall passed in.
            var opening = Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(Opening)).Cast<Opening>());
            Assert.Same(wall.InternalElement, opening.Host);
            return opening;
        }

        [Fact]
        public void WallOpeningByStartPointEndPointCutsBetweenTheCornersInFeet()
        {
            var doc = Host.Open();
            var wall = Wall(doc, 20, 0);
            // 304.8 mm is 1 ft, 914.4 mm is 3 ft and 2133.6 mm is 7 ft, so the corners are kept as
            // given, converted to feet.
            Elements.WallOpening.ByStartPointEndPoint(wall, DS.Point.ByCoordinates(304.8, 0, 0), DS.Point.ByCoordinates(914.4, 0, 2133.6));

            var corners = SingleOpening(doc, wall).BoundaryRect;
            Host.AssertPoint(1, 0, 0, corners[0]);
            Host.AssertPoint(3, 0, 7, corners[1]);
        }

        [Fact]
        public void WallOpeningByPointWidthHeightCentresTheOpeningAlongTheWall()
        {
            var doc = Host.Open();
            var wall = Wall(doc, 20, 0);
            // The point is the centre: 3048 mm is 10 ft along the wall and 1524 mm is 5 ft up,
            // with 609.6 mm (2 ft) of width and 1219.2 mm (4 ft) of height.
            var result = Elements.WallOpening.ByPointWidthHeight(wall, DS.Point.ByCoordinates(3048, 0, 1524), 609.6, 1219.2);

            var opening = SingleOpening(doc, wall);
            Assert.Same(opening, result.InternalElement);
            // Half the width and half the height on either side of the centre give the upper
            // corner first, at 10 + 1 = 11 ft and 5 + 2 = 7 ft, and the lower one second, at 9 ft
            // and 3 ft.
            Host.AssertPoint(11, 0, 7, opening.BoundaryRect[0]);
            Host.AssertPoint(9, 0, 3, opening.BoundaryRect[1]);
        }

        [Fact]
        public void WallOpeningByPointWidthHeightRunsTheWidthAlongAWallAlongY()
        {
            var doc = Host.Open();
            // With the wall along Y, the width is measured along Y and x stays 0.
            var wall = Wall(doc, 0, 20);
            Elements.WallOpening.ByPointWidthHeight(wall, DS.Point.ByCoordinates(0, 3048, 1524), 609.6, 1219.2);

            var corners = SingleOpening(doc, wall).BoundaryRect;
            Host.AssertPoint(0, 11, 7, corners[0]);
            Host.AssertPoint(0, 9, 3, corners[1]);
        }

        [Fact]
        public void OpeningNodesReadPointsInTheDocumentsUnit()
        {
            // In metres, 304.8 m is 1000 ft, 914.4 m is 3000 ft and 2133.6 m is 7000 ft, so the
            // second corner is (3000, 0, 7000) ft; the wall is made 20000 ft long to hold it.
            var doc = Host.Open(DisplayUnitType.DUT_METERS);
            var wall = Wall(doc, 20000, 0);
            Elements.WallOpening.ByStartPointEndPoint(wall, DS.Point.ByCoordinates(304.8, 0, 0), DS.Point.ByCoordinates(914.4, 0, 2133.6));
            Host.AssertPoint(3000, 0, 7000, SingleOpening(doc, wall).BoundaryRect[1]);

            // This is a fresh document, so SingleOpening sees only the opening made next.
            doc = Host.Open(DisplayUnitType.DUT_METERS);
            wall = Wall(doc, 20000, 0);
            Elements.WallOpening.ByPointWidthHeight(wall, DS.Point.ByCoordinates(3048, 0, 1524), 609.6, 1219.2);
            // 3048 m is 10000 ft and half of the 609.6 m width is 1000 ft, giving 11000 ft; 1524 m
            // plus half of 1219.2 m is 5000 + 2000 = 7000 ft.
            Host.AssertPoint(11000, 0, 7000, SingleOpening(doc, wall).BoundaryRect[0]);
        }
    }
}
