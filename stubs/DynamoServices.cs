// Stand-in for Dynamo's runtime attributes (DynamoServices.dll): names the outputs of a node that
// returns a dictionary.
using System;

namespace Autodesk.DesignScript.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MultiReturnAttribute : Attribute
    {
        public MultiReturnAttribute(string[] values)
        {
        }
    }
}
