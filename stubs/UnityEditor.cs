// Stand-in for the Unity editor API: the Editor scripts only import these namespaces,
// so each holds one empty placeholder type.
namespace UnityEditor
{
    public static class EditorPlaceholder
    {
    }
}

namespace UnityEditor.Callbacks
{
    public static class CallbacksPlaceholder
    {
    }
}

namespace UnityEditor.iOS.Xcode
{
    public static class XcodePlaceholder
    {
    }
}
