using Autodesk.Revit.DB;
using RevitServices.Persistence;
using Xunit;

// Every test hands its own document to the one DocumentManager, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Does the host's part: a new document in the given length unit, handed to DocumentManager.
    internal static class Host
    {
        public static Document Open(DisplayUnitType lengthUnit = DisplayUnitType.DUT_MILLIMETERS)
        {
            var doc = new Document(lengthUnit);
            DocumentManager.Instance.CurrentDBDocument = doc;
            return doc;
        }

        public static void AssertPoint(double x, double y, double z, XYZ point)
        {
            Assert.Equal(x, point.X, 4);
            Assert.Equal(y, point.Y, 4);
            Assert.Equal(z, point.Z, 4);
        }

        public static void AssertPoint(double x, double y, double z, Autodesk.DesignScript.Geometry.Point point)
        {
            AssertPoint(x, y, z, new XYZ(point.X, point.Y, point.Z));
        }
    }
}
