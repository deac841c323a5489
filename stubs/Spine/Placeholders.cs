// Spine stand-in (own code): types that the runtime's contracts in src/Spine name. Nothing is
// loaded or drawn and no animation has keyed events, so they carry nothing.
namespace Spine
{
    public class AtlasPage
    {
    }

    public class Event
    {
    }
}

namespace Spine.Unity
{
    public class MeshGenerator
    {
    }
}
