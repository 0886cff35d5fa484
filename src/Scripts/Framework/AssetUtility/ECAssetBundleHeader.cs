using System;
using System.IO;
using System.Text;

namespace AssetUtility
{
    // The header in front of every game bundle file (.u3dext); the Unity bundle follows it directly, so Load leaves
    // the stream at the bundle's first byte (ResourceLoader cuts the file there into the .dep file and the sep file).
    // Layout, little-endian, strings as BinaryWriter writes them (7-bit encoded byte length, then UTF-8):
    //   int32 option (BundleOption flags), int32 specialType (BundleSpecialType),
    //   int32 depCount, depCount x { string path, string name }   name: "" for a plain dependency, the texture
    //                                                            property, "#MatShader$" or "#ManualTex$"
    //   int32 manualAssetCount (0: no manual assets),
    //   manualAssetCount x { int32 childCount, childCount x int16 child index,
    //                        int32 rendererCount, rendererCount x { int32 RenderIndex,
    //                            int32 materialCount, materialCount x { int32 MaterialIndex, int32 shaderDepIndex (-1: none),
    //                                int32 textureCount, textureCount x { int32 depIndex, string name } } } }
    public class ECAssetBundleHeader
    {
        [Flags]
        public enum BundleOption
        {
            None = 0,
            ManuallyResolve = 1,
            DonotReleaseBundle = 2,
            NeverReleaseAll = 4,
            SepFile = 8,
        }

        public enum BundleSpecialType
        {
            None = 0,
            Material = 1,
        }

        public class DepInfo
        {
            public string path;
            public string name;
        }

        public class ManualTextureInfo
        {
            public int depIndex;
            public string name;
        }

        public class ManualMaterialInfo
        {
            public int MaterialIndex;
            public int shaderDepIndex;
            public ManualTextureInfo[] textures;
        }

        public class ManualRendererInfo
        {
            public int RenderIndex;
            public ManualMaterialInfo[] materials;
        }

        public class ManualAsset
        {
            public short[] ChildIndices;
            public ManualRendererInfo[] renderers;
        }

        public BundleOption option;
        public BundleSpecialType specialType;
        public DepInfo[] deps = new DepInfo[0];
        public ManualAsset[] manualAssets;

        public void Load(Stream stream)
        {
            using (BinaryReader r = new BinaryReader(stream, Encoding.UTF8, true))
            {
                option = (BundleOption)r.ReadInt32();
                specialType = (BundleSpecialType)r.ReadInt32();
                deps = new DepInfo[r.ReadInt32()];
                for (int i = 0; i < deps.Length; ++i)
                {
                    deps[i] = new DepInfo();
                    deps[i].path = r.ReadString();
                    deps[i].name = r.ReadString();
                }
                int manualCount = r.ReadInt32();
                manualAssets = manualCount > 0 ? new ManualAsset[manualCount] : null;
                for (int i = 0; i < manualCount; ++i)
                {
                    ManualAsset ma = new ManualAsset();
                    ma.ChildIndices = new short[r.ReadInt32()];
                    for (int c = 0; c < ma.ChildIndices.Length; ++c)
                        ma.ChildIndices[c] = r.ReadInt16();
                    ma.renderers = new ManualRendererInfo[r.ReadInt32()];
                    for (int j = 0; j < ma.renderers.Length; ++j)
                    {
                        ManualRendererInfo ri = new ManualRendererInfo();
                        ri.RenderIndex = r.ReadInt32();
                        ri.materials = new ManualMaterialInfo[r.ReadInt32()];
                        for (int k = 0; k < ri.materials.Length; ++k)
                        {
                            ManualMaterialInfo mi = new ManualMaterialInfo();
                            mi.MaterialIndex = r.ReadInt32();
                            mi.shaderDepIndex = r.ReadInt32();
                            mi.textures = new ManualTextureInfo[r.ReadInt32()];
                            for (int t = 0; t < mi.textures.Length; ++t)
                            {
                                mi.textures[t] = new ManualTextureInfo();
                                mi.textures[t].depIndex = r.ReadInt32();
                                mi.textures[t].name = r.ReadString();
                            }
                            ri.materials[k] = mi;
                        }
                        ma.renderers[j] = ri;
                    }
                    manualAssets[i] = ma;
                }
            }
        }
    }
}
