// Small working replacement for Dynamo's geometry library (ProtoGeometry.dll): points, vectors, the
// XY plane and straight lines, with real vector maths.
using System;

namespace Autodesk.DesignScript.Geometry
{
    public class Point
    {
        private Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point ByCoordinates(double x, double y, double z)
        {
            return new Point(x, y, z);
        }
    }

    public class Vector
    {
        internal Vector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        internal double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public static Vector XAxis()
        {
            return new Vector(1, 0, 0);
        }

        public Vector Cross(Vector other)
        {
            return new Vector(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        // In degrees, from 0 to 180.
        public double AngleBetween(Vector other)
        {
            var cosine = (X * other.X + Y * other.Y + Z * other.Z) / (Length * other.Length);
            return Math.Acos(Math.Clamp(cosine, -1, 1)) * 180 / Math.PI;
        }
    }

    public class Plane
    {
        private Plane(Point origin, Vector normal)
        {
            Origin = origin;
            Normal = normal;
        }

        internal Point Origin { get; }
        internal Vector Normal { get; }

        public static Plane XY()
        {
            return new Plane(Point.ByCoordinates(0, 0, 0), new Vector(0, 0, 1));
        }

        // The foot of the perpendicular from the point to this plane.
        internal Point Project(Point point)
        {
            var unit = Normal.Length;
            var distance = ((point.X - Origin.X) * Normal.X + (point.Y - Origin.Y) * Normal.Y + (point.Z - Origin.Z) * Normal.Z) / (unit * unit);
            return Point.ByCoordinates(point.X - distance * Normal.X, point.Y - distance * Normal.Y, point.Z - distance * Normal.Z);
        }
    }

    public abstract class Curve
    {
        public abstract double Length { get; }

        public Point StartPoint => PointAtParameter(0);

        public Point EndPoint => PointAtParameter(1);

        // t runs from 0 at the start to 1 at the end.
        public abstract Point PointAtParameter(double t);

        public abstract Curve PullOntoPlane(Plane plane);
    }

    public class Line : Curve
    {
        private readonly Point start;
        private readonly Point end;

        private Line(Point start, Point end)
        {
            this.start = start;
            this.end = end;
        }

        public static Line ByStartPointEndPoint(Point startPoint, Point endPoint)
        {
            return new Line(startPoint, endPoint);
        }

        public Vector Direction => new Vector(end.X - start.X, end.Y - start.Y, end.Z - start.Z);

        public override double Length => Direction.Length;

        public override Point PointAtParameter(double t)
        {
            return Point.ByCoordinates(start.X + t * (end.X - start.X), start.Y + t * (end.Y - start.Y), start.Z + t * (end.Z - start.Z));
        }

        public override Curve PullOntoPlane(Plane plane)
        {
            return new Line(plane.Project(start), plane.Project(end));
        }
    }
}
