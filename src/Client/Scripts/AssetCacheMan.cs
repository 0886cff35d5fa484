using System.Collections.Generic;
using UnityEngine;

// Keeps loaded assets referenced, one per path, so that the resource manager (which holds its assets weakly) keeps
// them for a while after their last user lets go: at most max_asset_count of them, the oldest going first, each for
// max_asset_time seconds since it was last added. Releasing an asset drops the reference; the asset is not destroyed.
public class AssetCacheMan
{
    struct entry
    {
        public string path;
        public Object asset;
        public float stamp;
    }

    static AssetCacheMan m_instance;
    readonly Dictionary<string, LinkedListNode<entry>> asset_cache_tab = new Dictionary<string, LinkedListNode<entry>>();
    readonly LinkedList<entry> asset_list = new LinkedList<entry>();
    public int max_asset_count = 30;
    public float max_asset_time = 10;

    public static AssetCacheMan Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AssetCacheMan();
            }
            return m_instance;
        }
    }

    public int CacheCount
    {
        get { return asset_list.Count; }
    }

    public int TextureCount
    {
        get
        {
            int count = 0;
            foreach (entry ent in asset_list)
            {
                if (ent.asset is Texture)
                    count++;
            }
            return count;
        }
    }

    public void AddAssetCache(string path, Object asset)
    {
        RemoveAssetCache(path);
        while (asset_list.Count > 0 && asset_list.Count >= max_asset_count)
        {
            RemoveAssetCache(asset_list.First.Value.path);
        }
        entry ent = new entry();
        ent.path = path;
        ent.asset = asset;
        ent.stamp = Time.time;
        asset_cache_tab[path] = asset_list.AddLast(ent);
    }

    public bool RemoveAssetCache(string path)
    {
        LinkedListNode<entry> node;
        if (!asset_cache_tab.TryGetValue(path, out node))
        {
            return false;
        }
        asset_list.Remove(node);
        asset_cache_tab.Remove(path);
        return true;
    }

    public void UpdateAssetCache()
    {
        float cur_time = Time.time;
        while (asset_list.Count > 0 && cur_time > asset_list.First.Value.stamp + max_asset_time)
        {
            RemoveAssetCache(asset_list.First.Value.path);
        }
    }

    public void RemoveAll()
    {
        asset_list.Clear();
        asset_cache_tab.Clear();
    }
}
