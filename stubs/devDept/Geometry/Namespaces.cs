// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
// These namespaces are only imported by the project's files; nothing in them is used.
namespace devDept
{
    internal class NamespaceMarker { }
}

namespace devDept.Eyeshot.Translators
{
    internal class NamespaceMarker { }
}

namespace devDept.Eyeshot.Labels
{
    internal class NamespaceMarker { }
}

namespace devDept.Serialization
{
    internal class NamespaceMarker { }
}

namespace devDept.Eyeshot.Center
{
    internal class NamespaceMarker { }
}

namespace devDept.Eyeshot.Collections
{
    internal class NamespaceMarker { }
}
