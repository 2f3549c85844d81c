// Plays Dynamo for Revit's part: fills a stand-in document, hands it over and calls nodes as a graph would.
using System;
using Autodesk.Revit.DB;
using Revit.Elements;
using RevitServices.Persistence;
using DS = Autodesk.DesignScript.Geometry;

// 1. A millimetre document with a level, one named type of each kind and a straight wall.
var doc = new Document(DisplayUnitType.DUT_MILLIMETERS);
// Each Add takes the document's next id, so the level gets id 1, the six types ids 2 to 7 in the
// order added and the wall id 8, which are the ids the program prints. ToDSType turns a DB level
// into a Revit.Elements.Level, so the cast holds.
var level = (Revit.Elements.Level)doc.Add(new Autodesk.Revit.DB.Level { Name = "Level 1" }).ToDSType(true);
doc.Add(new Autodesk.Revit.DB.Electrical.CableTrayType { Name = "Ladder Tray" });
doc.Add(new Autodesk.Revit.DB.Electrical.ConduitType { Name = "Rigid Conduit" });
doc.Add(new Autodesk.Revit.DB.Mechanical.DuctType { Name = "Rectangular Duct" });
doc.Add(new Autodesk.Revit.DB.ElementType { Name = "Supply Air", Category = new Category(BuiltInCategory.OST_DuctSystem, "Duct Systems") });
doc.Add(new Autodesk.Revit.DB.Plumbing.PipeType { Name = "Copper Pipe" });
doc.Add(new Autodesk.Revit.DB.ElementType { Name = "Domestic Cold Water", Category = new Category(BuiltInCategory.OST_PipingSystem, "Piping Systems") });
// Revit coordinates are in feet: the wall runs 20 ft, which is 6096 mm, along x at height 0.
var wallLine = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(20, 0, 0));
var wall = (Revit.Elements.Wall)doc.Add(new Autodesk.Revit.DB.Wall { Name = "Basic Wall", Location = new LocationCurve(wallLine) }).ToDSType(true);

// 2. Hand the document over, as Dynamo for Revit does.
DocumentManager.Instance.CurrentDBDocument = doc;

// 3. Call nodes as a graph would.
Console.WriteLine("Cable tray types:    " + string.Join(", ", Elements.CabletrayType.NameCollector()));
Console.WriteLine("Conduit types:       " + string.Join(", ", Elements.ConduitType.NameCollector()));
Console.WriteLine("Duct types:          " + string.Join(", ", Elements.DuctType.NameCollector()));
Console.WriteLine("Duct system types:   " + string.Join(", ", Elements.DuctSystemType.NameCollector()));
Console.WriteLine("Pipe types:          " + string.Join(", ", Elements.PipeType.NameCollector()));
Console.WriteLine("Piping system types: " + string.Join(", ", Elements.PipingSystemType.NameCollector()));

var trayType = Elements.CabletrayType.ByName("Ladder Tray");
var conduitType = Elements.ConduitType.ByName("Rigid Conduit");
var ductType = Elements.DuctType.ByName("Rectangular Duct");
var ductSystemType = Elements.DuctSystemType.ByName("Supply Air");
var pipeType = Elements.PipeType.ByName("Copper Pipe");
var pipingSystemType = Elements.PipingSystemType.ByName("Domestic Cold Water");
foreach (var type in new[] { trayType, conduitType, ductType, ductSystemType, pipeType, pipingSystemType })
{
    Console.WriteLine($"ByName: id {type.Id}, {type.InternalElement.Name}");
}

// Dynamo points are in the document's display unit, millimetres: the runs sit 3000 mm up and run
// 6000 mm along x.
var start = DS.Point.ByCoordinates(0, 0, 3000);
var end = DS.Point.ByCoordinates(6000, 0, 3000);
var tray = Elements.Cabletray.ByTwoPoints(start, end, trayType, level);
var conduit = Elements.Conduit.ByTwoPoints(start, end, conduitType, level);
// Duct and pipe take the system type before their own type, in the same order as Duct.Create and
// Pipe.Create.
var duct = Elements.Duct.ByTwoPoints(start, end, ductSystemType, ductType, level);
var pipe = Elements.Pipe.ByTwoPoints(start, end, pipingSystemType, pipeType, level);
// The riser goes straight up 3000 mm from the horizontal pipe's end.
var riser = Elements.Pipe.ByCurve(DS.Line.ByStartPointEndPoint(end, DS.Point.ByCoordinates(6000, 0, 6000)), pipingSystemType, pipeType, level);

// A user sizes the new duct and pipes in Revit, in feet: a 600 mm by 300 mm duct and 1 ft pipes.
var revitDuct = (Autodesk.Revit.DB.Mechanical.Duct)duct.InternalElement;
// MEPCurve sizes are in feet: 600 / 304.8 is about 1.969 ft and 300 / 304.8 about 0.984 ft.
revitDuct.Width = 600 / 304.8;
revitDuct.Height = 300 / 304.8;
((Autodesk.Revit.DB.Plumbing.Pipe)pipe.InternalElement).Diameter = 1;
((Autodesk.Revit.DB.Plumbing.Pipe)riser.InternalElement).Diameter = 1;

foreach (var created in new[] { tray, duct })
{
    var size = Elements.Duct.RectangularSize(created);
    Print(created, $"width {size["width"]} m, height {size["height"]} m");
}
foreach (var created in new[] { conduit, pipe, riser })
{
    Print(created, $"diameter {Elements.Duct.DiameterSize(created)} m");
}

// The point is the opening's centre, as the tests check: 3000 mm along the wall and 1500 mm up, so
// the opening spans 500 mm of width and 1000 mm of height on either side of it.
var opening = Elements.WallOpening.ByPointWidthHeight(wall, DS.Point.ByCoordinates(3000, 0, 1500), 1000, 2000);
Console.WriteLine($"Opening in wall {wall.Id}: id {opening.Id}");

void Print(Revit.Elements.Element created, string size)
{
    var curve = Elements.Element.LocationCurve(created);
    // The location curve comes back in the document's display unit, so the printed end points are
    // in millimetres.
    Console.WriteLine($"{Elements.Element.CategoryName(created)} {created.Id}: ({curve.StartPoint.X}, {curve.StartPoint.Y}, {curve.StartPoint.Z}) to ({curve.EndPoint.X}, {curve.EndPoint.Y}, {curve.EndPoint.Z}) mm, {size}");
}
