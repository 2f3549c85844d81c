using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using RevitServices.Persistence;
using DSElement = Revit.Elements.Element;

namespace Geometry
{
    public class Curve
    {
        private Curve() { }

        public static List<Point> PointsDivideByMaxDistance(Autodesk.DesignScript.Geometry.Curve curve, double maxDistance)
        {
            var pts = new List<Point>();

            var curveLength = curve.Length;

            var lengthRatio = curveLength / maxDistance;

            var flooredFactor = Math.Floor(lengthRatio);

            // The extra segment keeps the spacing at or below maxDistance. For example, a length
            // of 10 with a maximum of 3 floors to 3, giving 4 segments of 2.5 and 5 points.
            var segmentCount = Convert.ToInt32(flooredFactor + 1);
            // The range yields segmentCount + 1 values from 0 to segmentCount, so both curve ends
            // are included.
            var range = Enumerable.Range(0, segmentCount + 1);

            foreach (var i in range)
            {
                var division = Convert.ToDouble(i) / segmentCount; // decimal division t
                // Points are spaced evenly in parameter, which matches even length only where the
                // curve's parameterisation is uniform.
                var pt = curve.PointAtParameter(division); // divide 0.0 to 1.0
                pts.Add(pt);
            }

            return pts;
        }

        public static List<Point> PointsDivideByMinDistance(Autodesk.DesignScript.Geometry.Curve curve, double minDistance)
        {
            var pts = new List<Point>();

            var curveLength = curve.Length;

            var lengthRatio = curveLength / minDistance;

            var flooredFactor = Math.Floor(lengthRatio);

            // Without the +1, spacing stays at or above minDistance. For example, a length of 10
            // with a minimum of 3 gives 3 segments of 3.33. A length below minDistance floors to
            // 0 and is kept as one segment, so only the curve's ends are given.
            var segmentCount = Convert.ToInt32(Math.Max(flooredFactor, 1));
            var range = Enumerable.Range(0, segmentCount + 1);

            foreach (var i in range)
            {
                var division = Convert.ToDouble(i) / segmentCount; // decimal division t
                var pt = curve.PointAtParameter(division); // divide 0.0 to 1.0
                pts.Add(pt);
            }

            return pts;
        }


        public static double AngleWithXaxis(Autodesk.DesignScript.Geometry.Curve curve)
        {
            double result;

            var xyPlane = Plane.XY();

            // Height is discarded, and only the chord from start to end is measured.
            var pulled = curve.PullOntoPlane(xyPlane);

            var p1 = pulled.StartPoint;
            var p2 = pulled.EndPoint;

            var line = Line.ByStartPointEndPoint(p1, p2);
            var vector = line.Direction;

            var vx = Vector.XAxis();

            var cross = vector.Cross(vx);

            var direction = cross.Z;

            var angle = vector.AngleBetween(vx);

            // AngleBetween is in degrees, from 0 to 180. The sign of the cross product's Z picks
            // the side. Results: the +X direction gives 90, +Y gives 0, -Y gives 180, and -X gives
            // -90.
            if (direction > 0)
            {
                result = angle + 90;
            }   else
            {
                result = 90 - angle;
            }

            return result;
        }
    }
}
