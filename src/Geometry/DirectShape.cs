/*
 * Creates a Revit DirectShape element in the given category, names it and gives it the supplied
 * geometry objects. The method opens no transaction itself, so Revit requires that the caller
 * already has one open.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using RevitServices.Persistence;

namespace Geometry
{
    class DirectShape
    {
        private DirectShape() { }

        public static Autodesk.Revit.DB.DirectShape ByGeometry(string name, List<GeometryObject> geometry, ElementId categoryId)
        {
            //Dynamo variables
            Document doc = DocumentManager.Instance.CurrentDBDocument;

            Autodesk.Revit.DB.DirectShape directShape = Autodesk.Revit.DB.DirectShape.CreateElement(doc, categoryId);
            directShape.SetName(name);
            directShape.SetShape(geometry);

            return directShape;
        }
    }
}
