// Stand-in of CommunityToolkit.Maui (not served here). Some files of the parts import these namespaces of the
// toolkit and call nothing in them; a namespace exists only with a type in it.
namespace CommunityToolkit.Maui
{
    internal static class NamespaceMarker { }
}

namespace CommunityToolkit.Maui.Extensions
{
    internal static class NamespaceMarker { }
}
