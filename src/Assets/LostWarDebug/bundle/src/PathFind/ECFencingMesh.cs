/*
 * Builds a closed vertical fence mesh on a GameObject's MeshFilter from an ordered loop of points.
 * Each point gives a bottom vertex 1 unit below it and a top vertex 2 units above it. Consecutive
 * pairs form quads, and a final quad joins the last pair back to the first.
 */
using UnityEngine;

public class ECFencingMesh {
    public static void CreateMesh(GameObject go, Vector3[] pts)
    {
        // Fewer than two points leave the mesh untouched.
        if (pts.Length < 2) return;
        
        // n points give 2n vertices and n quads of 6 indices each; for example, 3 points give 6
        // vertices and 18 indices.
        Vector3[] vertices = new Vector3[pts.Length * 2];
        int[] triangles = new int[pts.Length*6]; 
        Vector2[] tri_uv = new Vector2[pts.Length*2];
        Vector3 pos = pts[0];
        vertices[0].Set(pos.x, pos.y - 1, pos.z);
        vertices[1].Set(pos.x, pos.y + 2, pos.z);
        tri_uv[0].Set(0, 0);
        tri_uv[1].Set(0, 1);
        int vi = 0, ti = 0;
        float _vx = pos.x, _vz = pos.z, _length = 0;
        for (int i = 1; i < pts.Length; i++)
        {
            Vector3 p = pts[i];
            vertices[vi + 2].Set(p.x, p.y - 1, p.z);
            vertices[vi + 3].Set(p.x, p.y + 2, p.z);
            float x = p.x - _vx;
            float z = p.z - _vz;
            float l = Mathf.Sqrt(x * x + z * z);
            _length += l;
            // u is the running horizontal length times 0.2, so the texture repeats every 5 units
            // along the fence.
            float d = _length * 0.2f;
            tri_uv[vi + 2].Set(d, 0);
            tri_uv[vi + 3].Set(d, 1);
            
            triangles[ti++] = vi;
            triangles[ti++] = vi + 1;
            triangles[ti++] = vi + 2;
            triangles[ti++] = vi + 1;
            triangles[ti++] = vi + 3;
            triangles[ti++] = vi + 2;
            vi += 2;
            _vx = p.x;
            _vz = p.z;
        }
        triangles[ti++] = vi;
        triangles[ti++] = vi + 1;
        triangles[ti++] = 0;

        triangles[ti++] = vi + 1;
        triangles[ti++] = 1;
        triangles[ti++] = 0;

        // A MeshFilter is required. Vertices are assigned before triangles because Unity rejects
        // indices beyond the current vertex count.
        Mesh mesh = go.GetComponent<MeshFilter>().mesh;
        mesh.Clear();
        mesh.vertices = vertices;
        mesh.uv = tri_uv;
        mesh.triangles = triangles;
    }
}
