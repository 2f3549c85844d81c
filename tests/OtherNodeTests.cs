/*
 * Checks the non-MEP nodes: reading a clash report into two lists of elements, dividing a curve by
 * spacing, a line's plan angle, two string nodes and the schedule-view lookups. The helpers build
 * a line from six coordinates and write lines to a fresh temporary file. They also unwrap a node's
 * list of wrapped elements, so results can be compared with the document elements the test added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using DB = Autodesk.Revit.DB;
using DS = Autodesk.DesignScript.Geometry;

namespace Tests
{
    public class OtherNodeTests
    {
        private static DS.Line Line(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            return DS.Line.ByStartPointEndPoint(DS.Point.ByCoordinates(x1, y1, z1), DS.Point.ByCoordinates(x2, y2, z2));
        }

        private static string TempFile(params string[] lines)
        {
            // GetTempFileName creates an empty file with a unique name, and WriteAllLines then
            // overwrites it.
            var path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        private static IEnumerable<DB.Element> Unwrap(object wrapped)
        {
            // Casts the result entry to a list of wrapped elements; an entry of another type
            // throws.
            return ((List<Revit.Elements.Element>)wrapped).Select(e => e.InternalElement);
        }

        [Fact]
        public void CollisionReportGivesTheElementsOfEachLine()
        {
            var doc = Host.Open();
            var a = doc.Add(new DB.Element());
            var b = doc.Add(new DB.Element());
            var c = doc.Add(new DB.Element());
            // The header line holds no id. Each clash line gives one element to each list, in file
            // order.
            var path = TempFile("Clash report",
                $"Severity: Medium : id {a.Id.IntegerValue} Annotations : id {b.Id.IntegerValue}",
                $"Severity: High : id {c.Id.IntegerValue} Annotations : id {a.Id.IntegerValue}");

            var result = Analysis.Collision_Report.getElements(path);

            // Element 1 holds each line's first id and Element 2 its second, so a appears in both
            // lists.
            Assert.Equal(new[] { a, c }, Unwrap(result["Element 1"]));
            Assert.Equal(new[] { b, a }, Unwrap(result["Element 2"]));
        }

        [Fact]
        public void CollisionReportReadsTheUppercaseFormOnlyWithoutLowercaseLines()
        {
            var doc = Host.Open();
            var a = doc.Add(new DB.Element());
            var b = doc.Add(new DB.Element());
            var upper = $"Severity: Medium : ID {b.Id.IntegerValue} Annotations : ID {a.Id.IntegerValue}";
            var lower = $"Severity: Medium : id {a.Id.IntegerValue} Annotations : id {b.Id.IntegerValue}";

            var uppercaseOnly = Analysis.Collision_Report.getElements(TempFile("Clash report", upper));
            // With no lowercase line in the file, the uppercase ID form is read.
            Assert.Equal(new[] { b }, Unwrap(uppercaseOnly["Element 1"]));
            Assert.Equal(new[] { a }, Unwrap(uppercaseOnly["Element 2"]));

            // Once a lowercase line is present, the uppercase line before it is skipped. Each list
            // then holds only the lowercase line's element.
            var mixed = Analysis.Collision_Report.getElements(TempFile(upper, lower));
            Assert.Equal(new[] { a }, Unwrap(mixed["Element 1"]));
            Assert.Equal(new[] { b }, Unwrap(mixed["Element 2"]));
        }

        [Fact]
        public void CurveDivisionKeepsSpacingWithinTheMaximumOrAboveTheMinimum()
        {
            var line = Line(0, 0, 0, 10, 0, 0);
            // On a line of length 10, a maximum spacing of 3 needs 4 segments of 2.5, and a
            // minimum of 3 allows 3 segments of 3.333. A minimum of 12 exceeds the length, leaving
            // only the two ends.
            Assert.Equal(new[] { 0, 2.5, 5, 7.5, 10 }, Geometry.Curve.PointsDivideByMaxDistance(line, 3).Select(p => Math.Round(p.X, 6)));
            Assert.Equal(new[] { 0, 3.333333, 6.666667, 10 }, Geometry.Curve.PointsDivideByMinDistance(line, 3).Select(p => Math.Round(p.X, 6)));
            Assert.Equal(new double[] { 0, 10 }, Geometry.Curve.PointsDivideByMinDistance(line, 12).Select(p => p.X));
        }

        [Fact]
        public void AngleWithXaxisMeasuresThePlanDirection()
        {
            // The angle is taken from +Y: +X gives 90, -Y gives 180 and -X gives -90.
            Assert.Equal(90, Geometry.Curve.AngleWithXaxis(Line(0, 0, 0, 1, 0, 0)), 6);
            Assert.Equal(0, Geometry.Curve.AngleWithXaxis(Line(0, 0, 0, 0, 1, 0)), 6);
            Assert.Equal(180, Geometry.Curve.AngleWithXaxis(Line(0, 0, 0, 0, -1, 0)), 6);
            Assert.Equal(-90, Geometry.Curve.AngleWithXaxis(Line(0, 0, 0, -1, 0, 0)), 6);
        }

        [Fact]
        public void AngleWithXaxisOfARisingLineIsThatOfItsPlan()
        {
            // The rise of 5 in z does not change the result; only the x and y change count.
            Assert.Equal(Geometry.Curve.AngleWithXaxis(Line(0, 0, 0, 1, 1, 0)), Geometry.Curve.AngleWithXaxis(Line(0, 0, 0, 1, 1, 5)), 6);
        }

        [Fact]
        public void StringNodesJoinItemsIntoLinesAndReadAFilesLines()
        {
            var nl = Environment.NewLine;
            // Each item is followed by a newline, the last one included, and numbers are written
            // as text.
            Assert.Equal($"1{nl}a{nl}", Strings.String.listToStringLines(new List<object> { 1, "a" }));
            Assert.Equal(new[] { "first", "second" }, Strings.String.textLinesFromFile(TempFile("first", "second")));
        }

        [Fact]
        public void ViewScheduleNodesListSchedulesAndFindOneByName()
        {
            var doc = Host.Open();
            doc.Add(new DB.Element { Name = "Not a schedule" });
            doc.Add(new DB.ViewSchedule { Name = "Doors" });
            var windows = doc.Add(new DB.ViewSchedule { Name = "Windows" });

            // Only schedule views are listed, in the order they were added.
            Assert.Equal(new[] { "Doors", "Windows" }, Views.ViewSchedule.GetNames());
            Assert.Same(windows, Views.ViewSchedule.GetByName("Windows").InternalElement);
        }

        [Fact]
        public void ViewScheduleByNameGivesNullForAnUnknownNameAndTheFirstOfTwoNamesakes()
        {
            var doc = Host.Open();
            var first = doc.Add(new DB.ViewSchedule { Name = "Doors" });
            // A second schedule with the same name. Unlike the type nodes, GetByName returns the
            // first one.
            doc.Add(new DB.ViewSchedule { Name = "Doors" });

            Assert.Null(Views.ViewSchedule.GetByName("Windows"));
            Assert.Same(first, Views.ViewSchedule.GetByName("Doors").InternalElement);
        }
    }
}
