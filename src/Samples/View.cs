/*
 * Makes sure a parameter filter named "Example view filter" exists for the walls category, and
 * sets its rules to one equality test on the FUNCTION_PARAM built-in parameter. The work runs in
 * its own Revit transaction. A filter with that name is reused if it is found, so repeated runs do
 * not create duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using RevitServices.Persistence;
using RevitServices.Transactions;
using Autodesk.Revit.DB;
using Autodesk.DesignScript.Geometry;

namespace Samples
{
    /// <summary>
    /// Custom node that creates a view filter
    /// </summary>
    class View
    {
        /// <summary>
        /// Create view filter
        /// </summary>
        /// <search>
        /// CreateViewFilter, view, filter, create
        /// </search> 
        public static void CreateViewFilter()
        {
            
            //Dynamo variables
            Document doc = DocumentManager.Instance.CurrentDBDocument;

            //Create list of categories
            List<ElementId> listCategoryId = new List<ElementId>();
            // Walls are the only category given to a newly created filter.
            listCategoryId.Add(new ElementId(BuiltInCategory.OST_Walls));
            

            // A Revit Transaction that is disposed without Commit is rolled back, so any failure
            // before Commit leaves the model unchanged.
            using (Transaction tx = new Transaction(doc, "Add view filter") )
            {
                tx.Start();

                // A filter is created only when none has this exact name. An existing filter keeps
                // its own categories.
                ParameterFilterElement filterElement = new FilteredElementCollector(doc).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>()
                    .FirstOrDefault(f => f.Name == "Example view filter") ?? ParameterFilterElement.Create(doc, "Example view filter", listCategoryId);

                List<FilterRule> filterRules = new List<FilterRule>();

                ElementId functionParamId = new ElementId(BuiltInParameter.FUNCTION_PARAM);

                // The rule compares the parameter's integer value with 1.
                filterRules.Add(ParameterFilterRuleFactory.CreateEqualsRule(functionParamId, 1) );

                // SetRules replaces whatever rules the filter already had.
                filterElement.SetRules(filterRules);

                tx.Commit();
                                
            }

        }
    }
}
