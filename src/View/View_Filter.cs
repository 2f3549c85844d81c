/*
 * Creates or reuses a parameter filter named "Example view filter" for walls and sets its single
 * rule to FUNCTION_PARAM equal to 1, inside its own Revit transaction. OwnerViewId reads the owner
 * view id of a filter element passed in from Dynamo.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using RevitServices.Persistence;
using DSElement = Revit.Elements.Element;
using Autodesk.Revit.DB;

namespace View
{
    class View_Filter
    {
        private View_Filter() { }

        public static void By() 
        {
            //Dynamo variables
            Document doc = DocumentManager.Instance.CurrentDBDocument;

            //Create list of categories
            List<ElementId> listCategoryId = new List<ElementId>();
            listCategoryId.Add(new ElementId(BuiltInCategory.OST_Walls));


            // Without Commit, disposing the transaction rolls back the filter changes.
            using (Transaction tx = new Transaction(doc, "Add view filter"))
            {
                tx.Start();

                // The filter is looked up by exact name first, so running this again reuses it
                // instead of creating a second one.
                ParameterFilterElement filterElement = new FilteredElementCollector(doc).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>()
                    .FirstOrDefault(f => f.Name == "Example view filter") ?? ParameterFilterElement.Create(doc, "Example view filter", listCategoryId);

                List<FilterRule> filterRules = new List<FilterRule>();

                ElementId functionParamId = new ElementId(BuiltInParameter.FUNCTION_PARAM);

                filterRules.Add(ParameterFilterRuleFactory.CreateEqualsRule(functionParamId, 1));

                // The previous rules of the filter are replaced by this single rule.
                filterElement.SetRules(filterRules);

                tx.Commit();
            }
        }

        public static ElementId OwnerViewId(DSElement filterElement)
        {
            // The input must wrap a FilterElement, otherwise the cast yields null.
            var fe = filterElement.InternalElement as FilterElement;
            return fe.OwnerViewId;
        }
    }
}
