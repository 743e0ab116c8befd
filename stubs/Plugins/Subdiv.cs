// Stand-in for the Subdiv mesh-subdivision library: no served package subdivides a mesh, so both
// steps hand the mesh back as it is. Not the library's code.
using UnityEngine;

namespace Subdiv
{
    public static class SubdivisionSurface
    {
        public static Mesh Weld(Mesh mesh, float threshold, float bucketStep) => mesh;
        public static Mesh Subdivide(Mesh source, int details = 1, bool weld = false) => source;
    }
}
