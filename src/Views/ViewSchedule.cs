/*
 * Collects every ViewSchedule in the current Revit document through a private helper. GetNames
 * lists their names, and GetByName returns the first schedule whose name matches. Each public call
 * collects again from the document, so the results reflect the model at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RevitServices.Persistence;
using Revit.Elements;
using Autodesk.DesignScript.Geometry;
using DSElement = Revit.Elements.Element;

namespace Views
{
    /// <summary>
    /// View schedule methods
    /// </summary>
    /// <search>
    ///     Elementos, Manage, Seleccion,Selection, PickObject, Pick, Elegir, Seleccionar,
    /// </search>
    /// 

    public class ViewSchedule
    {
        private ViewSchedule()
        {
        }


        /// <summary>
        /// Builds a new list on every call, so no state is shared between calls.
        /// </summary>
        static List<Autodesk.Revit.DB.ViewSchedule> GetViewSchedules()
        {
            List<Autodesk.Revit.DB.ViewSchedule> viewSchedules = new List<Autodesk.Revit.DB.ViewSchedule>();
            Autodesk.Revit.DB.Document doc = DocumentManager.Instance.CurrentDBDocument;
            FilteredElementCollector viewScheduleCollector = new FilteredElementCollector(doc);
            List<Autodesk.Revit.DB.Element> allViewSchedules = viewScheduleCollector.OfClass(typeof(Autodesk.Revit.DB.ViewSchedule)).ToList();
            foreach (Autodesk.Revit.DB.Element element in allViewSchedules)
            {
                // The collector is already limited to ViewSchedule, so this cast does not produce
                // null.
                Autodesk.Revit.DB.ViewSchedule viewSchedule = element as Autodesk.Revit.DB.ViewSchedule;
                viewSchedules.Add(viewSchedule);
            }
            return viewSchedules;
        }

        /// <summary>
        /// Gets the names of view schedules
        /// </summary>
        /// <search>
        ///     Elementos, Manage, Seleccion,Selection, PickObject, Pick, Elegir, Seleccionar
        /// </search>
        public static List<string> GetNames()
        {
            List<string> viewScheduleNames = new List<string>();

            foreach (Autodesk.Revit.DB.ViewSchedule viewSchedule in GetViewSchedules())
            {
                viewScheduleNames.Add(viewSchedule.Name);                
            }

            return viewScheduleNames;
        }

        /// <summary>
        /// Returns the first schedule whose name matches exactly, with case counted, wrapped as a
        /// Dynamo element. It returns null when none matches.
        /// </summary>
        public static Revit.Elements.Element GetByName(string name)
        {
            Revit.Elements.Element result = null;

            foreach (Autodesk.Revit.DB.ViewSchedule viewSchedule in GetViewSchedules())
            {
                // The loop returns as soon as it finds a match, so later schedules with the same
                // name are never reached.
                if (viewSchedule.Name == name)
                {
                    var DSviewSchedule = viewSchedule.ToDSType(true);
                    return DSviewSchedule;
                }
            }

            return result;
        }
    }
}
