using UnityEngine;
using Subdiv;

public class MeshEditor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        MeshFilter mf   = GetComponent<MeshFilter>();
        Mesh       src  = mf.mesh;
        // The vertices are welded first so that shared edges subdivide smoothly. The mesh gets one
        // subdivision level.
        Mesh       dest = SubdivisionSurface.Subdivide(SubdivisionSurface.Weld(src, float.Epsilon, src.bounds.size.x), 1, false);

        mf.sharedMesh = dest;
    }
}
