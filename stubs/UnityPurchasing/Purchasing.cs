// Stand-in for Unity IAP: the scripts only name its namespace. Nothing is ever bought here, and
// no start, stand-in or setting sets the "Unlock" key.
namespace UnityEngine.Purchasing
{
    internal static class PurchasingNamespace { }
}
