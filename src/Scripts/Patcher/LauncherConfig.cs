/*
 * Value-type bundle of launcher settings: where resources live, which version to target, and a
 * pack's address, Md5 value and temp directory.
 */
using System.Xml.Serialization;

namespace PatcherSpace
{
    public struct LauncherConfig
    {
        public string resourcePath;
        public StringTable stringTable;
        public int targetVersion;
        public string packAddress;
        public string packMd5;
        public string tempDir;
    }
}
