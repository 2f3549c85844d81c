using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using DS = Autodesk.DesignScript.Geometry;
using Revit.Elements;
using Revit.GeometryConversion;
using RevitServices.Persistence;

namespace Elements
{
    /// <summary>
    ///     Familyinstance specific methods
    /// </summary>
    /// <search>
    ///     Revit, Revit API, Analysis
    /// </search>

    public class FamilyInstance
    {
        private FamilyInstance()
        {
        }

        /// <summary>
        ///     Get FacinFlipped Revit URX only
        /// </summary>
        /// <param name="familyInstance"></param>
        ///  <search>
        ///     Manage,Model,Family,Family Instance,Revit API
        /// </search>
        public static bool FacingFlipped(Revit.Elements.FamilyInstance familyInstance)
        {
            var inElement = familyInstance.InternalElement;

            // The wrapped element must be a Revit FamilyInstance; otherwise the cast gives null
            // and reading FacingFlipped throws.
            var element = (inElement as Autodesk.Revit.DB.FamilyInstance);

            return element.FacingFlipped;
        }

        /// <summary>
        ///     Get HandFlipped Revit URX only
        /// </summary>
        /// <param name="familyInstance"></param>
        ///  <search>
        ///     Manage,Model,Family,Family Instance,Revit API
        /// </search>
        public static bool HandFlipped(Revit.Elements.FamilyInstance familyInstance)
        {
            var inElement = familyInstance.InternalElement;

            // The same precondition applies: a non-FamilyInstance gives null, and reading
            // HandFlipped throws.
            var element = (inElement as Autodesk.Revit.DB.FamilyInstance);

            return element.HandFlipped;
        }
    }
}
