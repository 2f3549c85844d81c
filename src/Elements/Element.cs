/*
 * Static helpers that read facts from a wrapped Revit element: its type element, category name,
 * owner view, pin state, location curve, materials with metric area and volume, and parameter
 * names and values. GetParameterNames and GetParameterValues walk the instance parameters first
 * and then the type's parameters. The lookups use the current Dynamo document, and none of them
 * changes the model.
 */
using System;
using System.Collections.Generic;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using Autodesk.Revit.DB;
using DS = Autodesk.DesignScript.Geometry;
using Revit.Elements;
using Revit.GeometryConversion;
using RevitServices.Persistence;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace Elements
{
    /// <summary>
    ///     Analisys methods for Revit elements
    /// </summary>
    /// <search>
    ///     Análisis
    /// </search>
    public class Element
    {
        private Element()
        {
        }

        /// <summary>
        ///     Type
        /// </summary>
        /// <param name="element"></param>
        /// <search>
        ///     Análisis,Repeated
        /// </search>
        public static Revit.Elements.Element Type(Revit.Elements.Element element)
        {
            //Dynamo variables
            var doc = DocumentManager.Instance.CurrentDBDocument;

            var internalElement = element.InternalElement;

            // GetTypeId gives the element's type id, which is resolved to the type element in the
            // current document.
            var outElement = doc.GetElement(internalElement.GetTypeId());

            return outElement.ToDSType(true);
        }

        /// <summary>
        ///     CategoryName
        /// </summary>
        /// <param name="element"></param>
        /// <search>
        ///     Análisis,Repeated,Speed
        /// </search>
        public static string CategoryName(Revit.Elements.Element element)
        {
            var internalElement = element.InternalElement;

            return internalElement.Category.Name;
        }

        /// <summary>
        ///     OwnerView
        /// </summary>
        /// <param name="element"></param>
        /// <search>
        ///     Análisis,Repeated
        /// </search>
        private static ElementId OwnerViewID(Revit.Elements.Element element)
        {
            var internalElement = element.InternalElement;

            // For elements that are not view-specific, Revit returns InvalidElementId here.
            return internalElement.OwnerViewId;
        }

        /// <summary>
        ///     MaterialCollector
        /// </summary>
        /// <param name="element"></param>
        /// <param name="paintMaterial"></param>
        /// <search>
        ///     Materiales,Visualización
        /// </search>
        /// 
        [MultiReturn(new[] { "Material", "Name", "Area m2", "Volume m3" })]
        public static Dictionary<string,object> MaterialCollector(Revit.Elements.Element element, bool paintMaterial = false)
        {
            // The four lists run in parallel, with one entry per material id at the same index.
            var materials = new Dictionary<string, object>();

            List<Revit.Elements.Element> dsmat = new List<Revit.Elements.Element>();
            List<string> stringNames = new List<string>();
            List<double> areaMeters = new List<double>();
            List<double> volumeMeters = new List<double>();

            var internalElement = element.InternalElement;

            // With paintMaterial true, only painted materials are returned. With false, the
            // element's non-paint materials are returned.
            var materialIds = internalElement.GetMaterialIds(paintMaterial);

            var doc = DocumentManager.Instance.CurrentDBDocument;

            foreach (var mateId in materialIds)
            {
                var mat = doc.GetElement(mateId);
                Revit.Elements.Element thismat = mat.ToDSType(true);
                dsmat.Add(thismat);

                var name = doc.GetElement(mateId).Name;
                stringNames.Add(name);

                // Revit reports area in square feet and volume in cubic feet. Multiplying by
                // 0.3048 squared or cubed gives metric values, rounded to 2 decimals. For example,
                // 100 sq ft gives 9.290304, rounded to 9.29, and 10 cu ft gives about 0.2832,
                // rounded to 0.28. The volume call takes no paint flag.
                double area = Math.Round(internalElement.GetMaterialArea(mateId, paintMaterial) * 0.3048 * 0.3048, 2);
                double volume = Math.Round(internalElement.GetMaterialVolume(mateId) * 0.3048 * 0.3048 * 0.3048, 2);

                areaMeters.Add(area);
                volumeMeters.Add(volume);

            }//foreach

            materials.Add("Material", dsmat);
            materials.Add("Name", stringNames);
            materials.Add("Area m2", areaMeters);
            materials.Add("Volume m3", volumeMeters);

            return materials;
        }

        /// <summary>
        ///     Pinned
        /// </summary>
        /// <param name="element"></param>
        /// <search>
        ///     Clash,Issue,úI,Editar
        /// </search>
        public static bool Pinned(Revit.Elements.Element element)
        {
            //Dynamo variables
            var internalElement = element.InternalElement;

            return internalElement.Pinned;
        }

        /// <summary>
        ///     LocationCurve
        /// </summary>
        /// <param name="element"></param>
        /// <search>
        ///     Issue,úI,Editar
        /// </search>
        public static DS.Curve LocationCurve(Revit.Elements.Element element)
        {
            var internalElement = element.InternalElement;

            // The cast gives null for elements placed by a point rather than a curve, so the input
            // must be a curve-located element such as a wall.
            var location = internalElement.Location as LocationCurve;

            var revitCurve = location.Curve;
            // Converts the Revit curve into Dynamo geometry.
            var curve = revitCurve.ToProtoType();

            return curve;
        }

        /// <summary>
        ///     Get Instance Parameter Names
        /// </summary>
        /// <param name="element"></param>
        /// <search>
        ///     Análisis,Repeated,Speed
        /// </search>
        public static List<string> GetParameterNames(Revit.Elements.Element element)
        {
            List<string> names = new List<string>();

            Autodesk.Revit.DB.Document doc = DocumentManager.Instance.CurrentDBDocument;

            Autodesk.Revit.DB.Element internalElement = element.InternalElement;

            // Instance parameter names come first, followed by the type's parameter names.
            foreach (Parameter prm in internalElement.Parameters)
            {
                string paramName = prm.Definition.Name;

                names.Add(paramName);
            }

            // An element with no type, such as a room, gives null here and has no type names.
            Autodesk.Revit.DB.Element type = doc.GetElement(internalElement.GetTypeId());

            // The type's parameters are added only when the element has a type.
            if (type != null)
            {
                foreach (Parameter prm in type.Parameters)
                {
                    string paramName = prm.Definition.Name;
                    names.Add(paramName);
                }
            }

            return names;
        }

        /// <summary>
        ///     Get Instance Parameter values
        /// </summary>
        /// <param name="element"></param>
        /// <search>
        ///     Análisis,Repeated,Speed
        /// </search>
        public static List<string> GetParameterValues(Revit.Elements.Element element)
        {
            List<string> values = new List<string>();

            Autodesk.Revit.DB.Document doc = DocumentManager.Instance.CurrentDBDocument;
            Autodesk.Revit.DB.Element internalElement = element.InternalElement;

            foreach (Parameter prm in internalElement.Parameters)
            {
                // AsValueString gives the value as a display string formatted by Revit. Its order
                // matches the names from GetParameterNames, since the same two loops run in the
                // same sequence.
                string paramValue = prm.AsValueString();
                values.Add(paramValue);
            }

            Autodesk.Revit.DB.Element type = doc.GetElement(internalElement.GetTypeId());

            if (type != null)
            {
                foreach (Parameter prm in type.Parameters)
                {
                    string paramValue = prm.AsValueString();
                    values.Add(paramValue);
                }
            }
            return values;
        }
    }
}
