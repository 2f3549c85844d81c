/*
 * Cuts rectangular openings into walls, either from two corner points or from a centre point with
 * a width and height. Both methods convert input from the document's length display unit to
 * internal feet and call NewOpening inside the shared transaction. The centre-point method first
 * builds a local frame aligned with the wall, so the given width runs along the wall and the
 * height runs vertically.
 */
using System;
using Autodesk.DesignScript.Geometry;
using Autodesk.Revit.DB;

namespace Elements
{
    public class WallOpening
    {
        //************************ Constructor ********************************
        // This class cannot be instantiated
        private WallOpening()
        {
        }
        
        //*************** Wall Opening By Wall Start and End Points  ***********
        public static void ByStartPointEndPoint(Revit.Elements.Wall wall, Autodesk.DesignScript.Geometry.Point startPoint, Autodesk.DesignScript.Geometry.Point endPoint)
        {
            var revitWall = wall.InternalElement as Wall;
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;

            var docUnits = doc.GetUnits();
            var revitDisplayUnit = docUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;
            // The two points are passed on as opposite corners of the opening; they are not
            // projected onto the wall first.
            var startPointX = UnitUtils.ConvertToInternalUnits(startPoint.X, revitDisplayUnit);
            var startPointY = UnitUtils.ConvertToInternalUnits(startPoint.Y, revitDisplayUnit);
            var startPointZ = UnitUtils.ConvertToInternalUnits(startPoint.Z, revitDisplayUnit);
            var endPointX = UnitUtils.ConvertToInternalUnits(endPoint.X, revitDisplayUnit);
            var endPointY = UnitUtils.ConvertToInternalUnits(endPoint.Y, revitDisplayUnit);
            var endPointZ = UnitUtils.ConvertToInternalUnits(endPoint.Z, revitDisplayUnit);
            var revitStartPoint = new XYZ(startPointX, startPointY, startPointZ);
            var revitEndPoint = new XYZ(endPointX, endPointY, endPointZ);

            // The created opening is not kept or returned, so callers get no handle to it.
            RevitServices.Transactions.TransactionManager.Instance.EnsureInTransaction(doc);
            doc.Create.NewOpening(revitWall, revitStartPoint, revitEndPoint);
            RevitServices.Transactions.TransactionManager.Instance.TransactionTaskDone();
           
        }
        
   
        //*************** Wall Opening By Wall Center Point, width and Height  ***********
        public static Revit.Elements.Element ByPointWidthHeight(Revit.Elements.Wall wall, Autodesk.DesignScript.Geometry.Point point, double width, double height)
        {
            var revitWall = wall.InternalElement as Wall;
            var doc = RevitServices.Persistence.DocumentManager.Instance.CurrentDBDocument;

            var docUnits = doc.GetUnits();
            var revitDisplayUnit = docUnits.GetFormatOptions(UnitType.UT_Length).DisplayUnits;
            var pointX = UnitUtils.ConvertToInternalUnits(point.X, revitDisplayUnit);
            var pointY = UnitUtils.ConvertToInternalUnits(point.Y, revitDisplayUnit);
            var pointZ = UnitUtils.ConvertToInternalUnits(point.Z, revitDisplayUnit);
            // Width and height are lengths too, so they go through the same display-unit
            // conversion as the coordinates.
            var widthScale = UnitUtils.ConvertToInternalUnits(width, revitDisplayUnit);
            var heightScale = UnitUtils.ConvertToInternalUnits(height, revitDisplayUnit);


            var locationCurve = revitWall.Location as LocationCurve;
            var curve = locationCurve.Curve;
            // Normalized parameters 0 and 1 give the ends of the wall's location curve; for a
            // curved wall, the direction taken is that of the chord between them.
            var p1 = curve.Evaluate(0, true);
            var p2 = curve.Evaluate(1, true);
            
            var line = Autodesk.Revit.DB.Line.CreateBound(p1, p2);
            var normLine = line.Direction.Normalize();
            var normZ = XYZ.BasisZ;
            // Crossing the wall direction with the vertical gives a horizontal axis perpendicular
            // to the wall; for example, a wall along +X gives -Y.
            var normX = normLine.CrossProduct(normZ).Normalize();
            
            var start = new XYZ(pointX, pointY, pointZ);
            // The frame puts local X along the wall, local Y through its thickness and local Z up,
            // with its origin at the given centre point.
            var transformProject = Transform.Identity;
            transformProject.Origin = start;
            transformProject.BasisX = normLine;
            transformProject.BasisY = normX;
            transformProject.BasisZ = normZ;
            
            // Opposite corners sit half the width along the wall and half the height vertically
            // from the centre; with millimetres displayed, 1000 by 2000 gives offsets of about
            // 1.640 ft and 3.281 ft.
            var v1 = new XYZ(widthScale/2, 0, heightScale/2);
            var v2 = new XYZ(-widthScale/2, 0, -heightScale/2);
            var v11 = transformProject.OfPoint(v1);
            var v12 = transformProject.OfPoint(v2);

            // Create new opening
            RevitServices.Transactions.TransactionManager.Instance.EnsureInTransaction(doc);
            var revitOpening = doc.Create.NewOpening(revitWall, v11, v12);
            RevitServices.Transactions.TransactionManager.Instance.TransactionTaskDone();
            
            var result = Revit.Elements.ElementWrapper.ToDSType(revitOpening, true);
            return result;
        }
        
    }
}
