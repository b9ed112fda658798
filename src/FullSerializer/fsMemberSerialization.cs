/*
 * Enumerates three member serialization modes: OptIn, OptOut and Default.
 */
namespace FullSerializer
{
    public enum fsMemberSerialization
    {
        OptIn,
        OptOut,
        Default
    }
}
