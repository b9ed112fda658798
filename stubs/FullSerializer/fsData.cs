// Stand-in for FullSerializer's fsData: the game names the type in fsISerializationCallbacks only.
namespace FullSerializer
{
    public class fsData { }
}
