/*
 * Checks the MEP nodes against a document: the create nodes for cable trays, conduits, ducts and
 * pipes, the type-lookup nodes and the size nodes. Each test opens a fresh document through Host,
 * adds what it needs, calls the nodes with wrapped inputs and reads the results back from the
 * document. The run tests share one 3048 mm line at 3000 mm height and check its ends in feet
 * through AssertRun. The type tests share the Kinds table, so one loop covers all six type nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Revit.Elements;
using Xunit;
using DB = Autodesk.Revit.DB;
using DS = Autodesk.DesignScript.Geometry;

namespace Tests
{
    public class MepTests
    {
        /// <summary>
        /// In a millimetre document this becomes (0,0,9.8425) ft, since 3000 / 304.8 = 9.8425.
        /// </summary>
        private static readonly DS.Point Start = DS.Point.ByCoordinates(0, 0, 3000);
        /// <summary>
        /// 3048 mm is exactly 10 ft, which gives the expected end point in AssertRun.
        /// </summary>
        private static readonly DS.Point End = DS.Point.ByCoordinates(3048, 0, 3000);
        /// <summary>
        /// Spans the same points as Start and End, so ByCurve must give the same run as
        /// ByTwoPoints.
        /// </summary>
        private static readonly DS.Curve Run = DS.Line.ByStartPointEndPoint(Start, End);

        // The host's level, a type and a system type, wrapped as Dynamo hands them to the nodes.
        private static (Revit.Elements.Level Level, Revit.Elements.Element Type, Revit.Elements.Element SystemType) Inputs(DB.Document doc, DB.Element type)
        {
            var level = (Revit.Elements.Level)doc.Add(new DB.Level { Name = "Level 1" }).ToDSType(true);
            var systemType = doc.Add(new DB.Element { Name = "System" }).ToDSType(true);
            // The type is added to the document here, so callers only construct it. The system
            // type is a plain element, and only the duct and pipe tests use it.
            return (level, doc.Add(type).ToDSType(true), systemType);
        }

        // A new element of class T in the document, of the type and level given, from (0,0,9.8425) to (10,0,9.8425) ft.
        private static T AssertRun<T>(DB.Document doc, Revit.Elements.Element created, Revit.Elements.Element type, Revit.Elements.Level level)
            where T : MEPCurve
        {
            // The run is looked up by the wrapper's id, so the checks read what the document
            // holds. IsType fails if the node made another class or the id finds nothing.
            var run = Assert.IsType<T>(doc.GetElement(new ElementId(created.Id)));
            Assert.Equal(new ElementId(type.Id), run.GetTypeId());
            Assert.Equal(new ElementId(level.Id), run.LevelId);
            var line = ((LocationCurve)run.Location).Curve;
            // Normalized parameters 0 and 1 give the line's start and end. The four-place
            // tolerance in Host.AssertPoint absorbs 3000 / 304.8 = 9.842519...
            Host.AssertPoint(0, 0, 9.8425, line.Evaluate(0, true));
            Host.AssertPoint(10, 0, 9.8425, line.Evaluate(1, true));
            return run;
        }

        [Fact]
        public void CabletrayByTwoPointsAndByCurveAddTraysInInternalUnits()
        {
            var doc = Host.Open();
            var (level, type, _) = Inputs(doc, new CableTrayType());
            // ByTwoPoints and ByCurve share one expectation, so any difference in how they convert
            // units fails here.
            AssertRun<CableTray>(doc, Elements.Cabletray.ByTwoPoints(Start, End, type, level), type, level);
            AssertRun<CableTray>(doc, Elements.Cabletray.ByCurve(Run, type, level), type, level);
        }

        [Fact]
        public void ConduitByTwoPointsAndByCurveAddConduitsInInternalUnits()
        {
            var doc = Host.Open();
            var (level, type, _) = Inputs(doc, new ConduitType());
            AssertRun<DB.Electrical.Conduit>(doc, Elements.Conduit.ByTwoPoints(Start, End, type, level), type, level);
            AssertRun<DB.Electrical.Conduit>(doc, Elements.Conduit.ByCurve(Run, type, level), type, level);
        }

        [Fact]
        public void DuctByTwoPointsAndByCurveAddDuctsOfTheSystemTypeInInternalUnits()
        {
            var doc = Host.Open();
            var (level, type, system) = Inputs(doc, new DuctType());
            // The duct nodes take the system type before the element type.
            var byPoints = AssertRun<DB.Mechanical.Duct>(doc, Elements.Duct.ByTwoPoints(Start, End, system, type, level), type, level);
            var byCurve = AssertRun<DB.Mechanical.Duct>(doc, Elements.Duct.ByCurve(Run, system, type, level), type, level);
            // Checks that the system type lands in SystemTypeId on both ducts, not only on the one
            // made from points.
            Assert.All(new[] { byPoints, byCurve }, duct => Assert.Equal(new ElementId(system.Id), duct.SystemTypeId));
        }

        [Fact]
        public void PipeByTwoPointsAndByCurveAddPipesOfTheSystemTypeInInternalUnits()
        {
            var doc = Host.Open();
            var (level, type, system) = Inputs(doc, new PipeType());
            var byPoints = AssertRun<DB.Plumbing.Pipe>(doc, Elements.Pipe.ByTwoPoints(Start, End, system, type, level), type, level);
            var byCurve = AssertRun<DB.Plumbing.Pipe>(doc, Elements.Pipe.ByCurve(Run, system, type, level), type, level);
            Assert.All(new[] { byPoints, byCurve }, pipe => Assert.Equal(new ElementId(system.Id), pipe.SystemTypeId));
        }

        [Fact]
        public void CreateNodesReadPointsInTheDocumentsUnit()
        {
            // In a metre document the same inputs are read as metres. End's x becomes 3048 /
            // 0.3048 = 10000 ft, and the height becomes 3000 / 0.3048 = 9842.5197 ft.
            var doc = Host.Open(DisplayUnitType.DUT_METERS);
            // A plain element serves as the type because only the geometry is checked.
            var (level, type, system) = Inputs(doc, new DB.Element());
            var created = new[]
            {
                Elements.Cabletray.ByTwoPoints(Start, End, type, level),
                Elements.Conduit.ByTwoPoints(Start, End, type, level),
                Elements.Duct.ByTwoPoints(Start, End, system, type, level),
                Elements.Pipe.ByTwoPoints(Start, End, system, type, level)
            };
            foreach (var element in created)
            {
                var line = ((LocationCurve)element.InternalElement.Location).Curve;
                // Only the end point is checked; its x of 10000 rather than 10 shows the node used
                // the document's unit.
                Host.AssertPoint(10000, 0, 9842.5197, line.Evaluate(1, true));
            }
        }

        // Each type node with a maker of an element of its kind.
        private static readonly (Func<DB.Element> Make, Func<List<string>> Names, Func<string, Revit.Elements.Element> ByName)[] Kinds =
        {
            (() => new CableTrayType(), Elements.CabletrayType.NameCollector, Elements.CabletrayType.ByName),
            (() => new ConduitType(), Elements.ConduitType.NameCollector, Elements.ConduitType.ByName),
            (() => new DuctType(), Elements.DuctType.NameCollector, Elements.DuctType.ByName),
            (() => new DB.ElementType { Category = new Category(BuiltInCategory.OST_DuctSystem, "Duct Systems") }, Elements.DuctSystemType.NameCollector, Elements.DuctSystemType.ByName),
            (() => new PipeType(), Elements.PipeType.NameCollector, Elements.PipeType.ByName),
            (() => new DB.ElementType { Category = new Category(BuiltInCategory.OST_PipingSystem, "Piping Systems") }, Elements.PipingSystemType.NameCollector, Elements.PipingSystemType.ByName)
        };

        private static DB.Element Add(DB.Document doc, DB.Element element, string name)
        {
            // The name is set before the element is added, and the element doc.Add returns is what
            // the tests compare by reference.
            element.Name = name;
            return doc.Add(element);
        }

        [Fact]
        public void TypeNodesListTheirKindInDocumentOrderAndFindOneByName()
        {
            var doc = Host.Open();
            // A plain element named Other, which no type node may list.
            doc.Add(new DB.Element { Name = "Other" });
            // For each kind k this adds B{k} and then A{k}, so found[k][1] is the A element.
            // Adding B first lets the Names check tell document order from alphabetical order.
            var found = Kinds.Select((kind, k) => new[] { Add(doc, kind.Make(), "B" + k), Add(doc, kind.Make(), "A" + k) }).ToList();
            for (var k = 0; k < Kinds.Length; k++)
            {
                // An instance in the type's category, such as a duct system, is not a type.
                Add(doc, new DB.Element { Category = Kinds[k].Make().Category }, "A" + k);
                // All six kinds share one document, so a list holding only its own two names shows
                // that each node keeps to its kind. It also skips the plain element Other and the
                // same-category instance added just above.
                Assert.Equal(new[] { "B" + k, "A" + k }, Kinds[k].Names());
                // Assert.Same needs the node to wrap the stored type named A{k}, not the
                // same-named instance added just before.
                Assert.Same(found[k][1], Kinds[k].ByName("A" + k).InternalElement);
            }
        }

        [Fact]
        public void TypeByNameGivesNullForAnUnknownNameAndTheLastOfTwoNamesakes()
        {
            var doc = Host.Open();
            foreach (var kind in Kinds)
            {
                Add(doc, kind.Make(), "Same");
                // ByName must return this later namesake. Elements named Same from earlier kinds
                // are already in the document, so the lookup must also stay within its own kind.
                var last = Add(doc, kind.Make(), "Same");
                Assert.Null(kind.ByName("Unknown"));
                Assert.Same(last, kind.ByName("Same").InternalElement);
            }
        }

        [Fact]
        public void SizeNodesReportTraysDuctsPipesAndConduitsInMetres()
        {
            var doc = Host.Open();
            // Sizes are set in feet: 600 / 304.8 ft is 600 mm, which the node reports as 0.6.
            var tray = doc.Add(new CableTray { Width = 600 / 304.8, Height = 300 / 304.8 }).ToDSType(true);
            var duct = doc.Add(new DB.Mechanical.Duct { Width = 600 / 304.8, Height = 300 / 304.8 }).ToDSType(true);
            foreach (var element in new[] { tray, duct })
            {
                // RectangularSize is reached through Duct but must read cable trays too. It
                // returns a dictionary keyed width and height.
                var size = Elements.Duct.RectangularSize(element);
                Assert.Equal(0.6, size["width"]);
                Assert.Equal(0.3, size["height"]);
            }
            // A diameter of 1 ft, which is 0.3048 m, is expected as exactly 0.3 for pipes, ducts
            // and conduits alike.
            var round = new DB.Element[] { new DB.Plumbing.Pipe { Diameter = 1 }, new DB.Mechanical.Duct { Diameter = 1 }, new DB.Electrical.Conduit { Diameter = 1 } };
            Assert.All(round, element => Assert.Equal(0.3, Elements.Duct.DiameterSize(doc.Add(element).ToDSType(true))));
        }

        [Fact]
        public void SizeNodesGiveZeroForOtherElements()
        {
            var doc = Host.Open();
            // A pipe counts as not rectangular even when given a width and height, so both keys
            // are 0.
            var size = Elements.Duct.RectangularSize(doc.Add(new DB.Plumbing.Pipe { Width = 1, Height = 1 }).ToDSType(true));
            Assert.Equal(0, size["width"]);
            Assert.Equal(0, size["height"]);
            // Likewise a cable tray's diameter is not read, so the result is 0.
            Assert.Equal(0, Elements.Duct.DiameterSize(doc.Add(new CableTray { Diameter = 1 }).ToDSType(true)));
        }
    }
}
