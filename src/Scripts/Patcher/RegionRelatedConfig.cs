// the settings that differ from region to region: the attributes of region_related in the platform config
public static class RegionRelatedConfig
{
    public static string GetConfigStringValue(string name)
    {
        return PatcherSpace.PlatformConfig.GetConfig("region_related").Attribute(name) ?? string.Empty;
    }
}
