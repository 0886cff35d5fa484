using System.Security;
using UnityEngine;

namespace PatcherSpace
{
    // the platform's settings, shipped in Resources/PlatformConfig.xml: the root element's attributes and one child
    // element a setting group (dir_server, program_get_version, resource_update, region_related)
    public static class PlatformConfig
    {
        static SecurityElement s_root;
        static SecurityElement s_resourceUpdate;

        static SecurityElement Root
        {
            get
            {
                if (s_root == null)
                {
                    TextAsset asset = Resources.Load("PlatformConfig") as TextAsset;
                    s_root = SecurityXml.FromString(asset != null ? asset.text : "<platform />");
                }
                return s_root;
            }
        }

        // the group, or an empty one when the file has none
        public static SecurityElement GetConfig(string name)
        {
            return Root.SearchForChildByTag(name) ?? new SecurityElement(name);
        }

        // the region whose version entry applies ("" for the normal one)
        public static string GetSpecialRegion()
        {
            return Root.Attribute("special_region") ?? string.Empty;
        }

        // the resource update group: the shipped one until the server's version file sets its own
        public static SecurityElement GetResourceUpdateConfig()
        {
            return s_resourceUpdate ?? GetConfig("resource_update");
        }

        public static void SetResourceUpdateConfig(SecurityElement config)
        {
            s_resourceUpdate = config;
        }
    }
}
