// Stand-in for Dynamo for Revit's services (RevitServices.dll): the document the host hands over,
// and the transaction calls the nodes make around their changes.
using Autodesk.Revit.DB;

namespace RevitServices.Persistence
{
    public class DocumentManager
    {
        public static DocumentManager Instance { get; } = new DocumentManager();

        // The open Revit document; the host sets it.
        public Document CurrentDBDocument { get; set; }
    }
}

namespace RevitServices.Transactions
{
    // The in-memory document applies every change at once, so there is no transaction to open.
    public class TransactionManager
    {
        public static TransactionManager Instance { get; } = new TransactionManager();

        public void EnsureInTransaction(Document document)
        {
        }

        public void TransactionTaskDone()
        {
        }
    }
}
