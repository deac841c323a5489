/// dummy class just for Fabric SDK
/// 
namespace Fabric.Internal
{
    /// <summary>
    /// Declares no members, so it adds no behaviour wherever it is attached.
    /// </summary>
    public class FabricInit : UnityEngine.MonoBehaviour
    { }
}
