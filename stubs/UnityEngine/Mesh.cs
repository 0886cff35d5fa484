// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Mesh keeps its vertex data and index lists per sub-mesh and computes bounds, normals and combined meshes;
// MeshFilter hands out the mesh.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    public struct BoneWeight
    {
        public float weight0 { get; set; }
        public float weight1 { get; set; }
        public float weight2 { get; set; }
        public float weight3 { get; set; }
        public int boneIndex0 { get; set; }
        public int boneIndex1 { get; set; }
        public int boneIndex2 { get; set; }
        public int boneIndex3 { get; set; }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        List<int[]> m_indices = new List<int[]> { new int[0] };
        List<MeshTopology> m_topology = new List<MeshTopology> { MeshTopology.Triangles };

        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv1 { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
        public Bounds bounds { get; set; }
        public bool isReadable { get { return true; } }
        public int blendShapeCount { get { return 0; } }
        public int vertexCount { get { return m_vertices.Length; } }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_vertices.Clone(); }
            set
            {
                m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                RecalculateBounds();
            }
        }

        public Color32[] colors32
        {
            get { return Array.ConvertAll(colors, c => (Color32)c); }
            set { colors = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c); }
        }

        public int subMeshCount
        {
            get { return m_indices.Count; }
            set
            {
                while (m_indices.Count < value)
                {
                    m_indices.Add(new int[0]);
                    m_topology.Add(MeshTopology.Triangles);
                }
                if (value >= 0 && value < m_indices.Count)
                {
                    m_indices.RemoveRange(value, m_indices.Count - value);
                    m_topology.RemoveRange(value, m_topology.Count - value);
                }
            }
        }

        // every sub-mesh's triangles in one list
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                for (int i = 0; i < m_indices.Count; ++i)
                {
                    if (m_topology[i] == MeshTopology.Triangles)
                        all.AddRange(m_indices[i]);
                }
                return all.ToArray();
            }
            set
            {
                subMeshCount = 1;
                SetTriangles(value, 0);
            }
        }

        public void Clear() { Clear(true); }

        public void Clear(bool keepVertexLayout)
        {
            m_vertices = new Vector3[0];
            normals = new Vector3[0];
            tangents = new Vector4[0];
            uv = new Vector2[0];
            uv1 = new Vector2[0];
            uv2 = new Vector2[0];
            colors = new Color[0];
            boneWeights = new BoneWeight[0];
            m_indices = new List<int[]> { new int[0] };
            m_topology = new List<MeshTopology> { MeshTopology.Triangles };
            bounds = new Bounds();
        }

        internal void CopyFrom(Mesh other)
        {
            m_vertices = other.vertices;
            normals = (Vector3[])other.normals.Clone();
            tangents = (Vector4[])other.tangents.Clone();
            uv = (Vector2[])other.uv.Clone();
            uv1 = (Vector2[])other.uv1.Clone();
            uv2 = (Vector2[])other.uv2.Clone();
            colors = (Color[])other.colors.Clone();
            boneWeights = (BoneWeight[])other.boneWeights.Clone();
            bindposes = (Matrix4x4[])other.bindposes.Clone();
            m_indices = other.m_indices.ConvertAll(a => (int[])a.Clone());
            m_topology = new List<MeshTopology>(other.m_topology);
            bounds = other.bounds;
        }

        protected override Object CloneObject()
        {
            Mesh copy = new Mesh { name = name };
            copy.CopyFrom(this);
            return copy;
        }

        void CheckIndices(int[] indices)
        {
            foreach (int i in indices)
            {
                if (i < 0 || i >= m_vertices.Length)
                    throw new ArgumentException("Mesh indices refer to out of bounds vertices");
            }
        }

        public int[] GetTriangles(int submesh) { return m_topology[submesh] == MeshTopology.Triangles ? (int[])m_indices[submesh].Clone() : new int[0]; }
        public int[] GetIndices(int submesh) { return (int[])m_indices[submesh].Clone(); }
        public MeshTopology GetTopology(int submesh) { return m_topology[submesh]; }

        public void SetTriangles(int[] triangles, int submesh) { SetIndices(triangles, MeshTopology.Triangles, submesh); }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            indices = indices == null ? new int[0] : (int[])indices.Clone();
            CheckIndices(indices);
            if (topology == MeshTopology.Triangles && indices.Length % 3 != 0)
                throw new ArgumentException("Triangle count must be a multiple of 3");
            if (submesh >= m_indices.Count)
                subMeshCount = submesh + 1;
            m_indices[submesh] = indices;
            m_topology[submesh] = topology;
        }

        // a strip as triangles, every other one turned round
        public void SetTriangleStrip(int[] triangles, int submesh)
        {
            List<int> list = new List<int>();
            for (int i = 0; i + 2 < triangles.Length; ++i)
            {
                if ((i & 1) == 0)
                    list.AddRange(new int[] { triangles[i], triangles[i + 1], triangles[i + 2] });
                else
                    list.AddRange(new int[] { triangles[i + 1], triangles[i], triangles[i + 2] });
            }
            SetTriangles(list.ToArray(), submesh);
        }

        public int[] GetTriangleStrip(int submesh)
        {
            return GetTriangles(submesh);
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(m_vertices[0], Vector3.zero);
            foreach (Vector3 v in m_vertices)
                b.Encapsulate(v);
            bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_vertices.Length];
            int[] tris = triangles;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 a = m_vertices[tris[i]], b = m_vertices[tris[i + 1]], c = m_vertices[tris[i + 2]];
                Vector3 face = Vector3.Cross(b - a, c - a);
                n[tris[i]] += face;
                n[tris[i + 1]] += face;
                n[tris[i + 2]] += face;
            }
            for (int i = 0; i < n.Length; ++i)
                n[i] = n[i].normalized;
            normals = n;
        }

        public void Optimize() { }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLogerReadable) { }
        public int GetBlendShapeIndex(string blendShapeName) { return -1; }
        public string GetBlendShapeName(int index) { throw new ArgumentOutOfRangeException("index"); }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int[]> subs = new List<int[]>();
            List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null)
                    continue;
                int baseIndex = verts.Count;
                Matrix4x4 m = useMatrices ? ci.transform : Matrix4x4.identity;
                foreach (Vector3 v in ci.mesh.m_vertices)
                    verts.Add(m.MultiplyPoint3x4(v));
                foreach (Vector3 nv in ci.mesh.normals)
                    norms.Add(m.MultiplyVector(nv).normalized);
                uvs.AddRange(ci.mesh.uv);
                int[] tris = Array.ConvertAll(ci.mesh.GetTriangles(ci.subMeshIndex), i => i + baseIndex);
                if (mergeSubMeshes)
                    merged.AddRange(tris);
                else
                    subs.Add(tris);
            }
            Clear();
            vertices = verts.ToArray();
            if (norms.Count == verts.Count)
                normals = norms.ToArray();
            if (uvs.Count == verts.Count)
                uv = uvs.ToArray();
            if (mergeSubMeshes)
                subs.Add(merged.ToArray());
            subMeshCount = Math.Max(subs.Count, 1);
            for (int i = 0; i < subs.Count; ++i)
                SetTriangles(subs[i], i);
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        bool m_own;

        public Mesh sharedMesh
        {
            get { return m_mesh; }
            set { m_mesh = value; m_own = false; }
        }

        // the filter's own copy of the shared mesh, made on first use as in Unity
        public Mesh mesh
        {
            get
            {
                if (!m_own)
                {
                    m_mesh = m_mesh == null ? new Mesh() : Instantiate(m_mesh);
                    m_own = true;
                }
                return m_mesh;
            }
            set { m_mesh = value; m_own = true; }
        }
    }
}
