/*
 * Keeps a bounded pool of loaded objects keyed by resource path, so a caller can take back an
 * instance it handed in earlier instead of creating a new one. Each entry lives once in a single
 * insertion-ordered list and once in a per-path queue, and both hold the same nodes, so either
 * view can unlink it. AddResCache evicts at the count limit, FindResCache hands an entry out of
 * the pool, and UpdateResCache trims entries older than max_cache_time from the oldest end.
 */
using System.Collections.Generic;
using UnityEngine;
public class ResCacheMan
{
    public struct entry
    {
        public Object res;
        public Object asset;
        public float stamp;
        public string path;
    }
    private static ResCacheMan m_instance;
    /// <summary>
    /// Per-path queues of nodes taken from res_list, oldest first; a path is removed as a key once
    /// its queue empties through FindResCache or RemoveFirst.
    /// </summary>
    Dictionary<string, LinkedList<LinkedListNode<entry>>> res_cache_tab = new Dictionary<string, LinkedList<LinkedListNode<entry>>>();
    /// <summary>
    /// All entries across paths in insertion order; entries are only appended at the end, so First
    /// is the oldest.
    /// </summary>
    LinkedList<entry> res_list = new LinkedList<entry>();
    Transform res_cache_root;
    /// <summary>
    /// Mirrors res_list.Count; every add and every removal adjusts both together.
    /// </summary>
    int cur_cache_count;
    public int max_cache_count = 30;
    public float max_cache_time = 10;
     public int CurCacheCount
    {
        get
        {
            return cur_cache_count;
        }
    }
    public static ResCacheMan Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ResCacheMan();
                m_instance.Init();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Creates an inactive GameObject as the parent for cached objects; Instance calls this once on
    /// first access.
    /// </summary>
    public void Init()
    {
        GameObject rc_go = new GameObject("ResCacheRoot");
        rc_go.SetActive(false);
        res_cache_root = rc_go.transform;
    }
    public int CacheCount
    {
        get { return cur_cache_count; }
    }
    public bool FindResCache(string respath, out entry ent)
    {
        LinkedList<LinkedListNode<entry>> ll;
        if (res_cache_tab.TryGetValue(respath, out ll))
        {
            LinkedListNode<entry> node = ll.First.Value;
            ent = node.Value;
            // The node is unlinked from both lists, so the caller now owns the returned object and
            // later eviction will not destroy it.
            res_list.Remove(node);
            ll.RemoveFirst();
            if (ll.Count == 0)
            {
                res_cache_tab.Remove(respath);
            }
            cur_cache_count--;
            return true;
        }
        ent = new entry();
        return false;
    }

    public void AddResCache(string respath, Object res, Object asset)
    {
        GameObject go = res as GameObject;

        LinkedList<LinkedListNode<entry>> ll;
        if (!res_cache_tab.TryGetValue(respath, out ll))
        {
            // A new path that would exceed the limit evicts the globally oldest entry, whatever
            // its path.
            if (cur_cache_count >= max_cache_count)
            {
                RemoveFirst();
            }

            ll = new LinkedList<LinkedListNode<entry>>();
            res_cache_tab[respath] = ll;
        }
        else if (cur_cache_count >= max_cache_count)
        {
            // A known path at the limit recycles its own oldest entry instead; its queue may empty
            // here, but the key stays because the new entry is appended just below.
            LinkedListNode<entry> node = ll.First.Value;
            entry ent = node.Value;
            res_list.Remove(node);

            GameObject go2 = ent.res as GameObject;
            ll.RemoveFirst();
            cur_cache_count--;
            if (go2 != null)
            {
                GameObject.Destroy(go2);
            }
        }

        if (go != null)
        {
            // Parenting under the inactive root hides the object until FindResCache hands it out
            // again.
            go.transform.parent = res_cache_root;
        }

        entry ent2 = new entry();
        ent2.res = res;
        ent2.asset = asset;
        ent2.stamp = Time.time;
        ent2.path = respath;
        LinkedListNode<entry> node2 = res_list.AddLast(ent2);
        ll.AddLast(node2);
        cur_cache_count++;
    }
    bool RemoveFirst()
    {
        if(res_list.Count>0)
        {
            entry ent = res_list.First.Value;
            // The globally oldest entry is also first in its path queue, because both lists only
            // grow at the end.
            LinkedList<LinkedListNode<entry>> ll = res_cache_tab[ent.path];
            GameObject go = ent.res as GameObject;
            if (go != null)
            {
                GameObject.Destroy(go);
            }

            ll.RemoveFirst();
            if (ll.Count == 0)
            {
                res_cache_tab.Remove(ent.path);
            }
            res_list.RemoveFirst();
            cur_cache_count--;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Destroys cached GameObjects only; any other res value and every asset reference are just
    /// dropped from the pool.
    /// </summary>
    public void RemoveAll()
    {
        foreach (var node in res_list)
        {
            GameObject go = node.res as GameObject;
            if (go != null)
            {
                GameObject.Destroy(go);
            }
        }
        res_list.Clear();
        res_cache_tab.Clear();
        cur_cache_count = 0;
    }
    /// <summary>
    /// Removes at most count expired entries, scanning from the oldest and stopping at the first
    /// fresh one, which works because stamps rise along res_list. With max_cache_time 10, an entry
    /// stamped at 5 is removed once Time.time exceeds 15, not at exactly 15.
    /// </summary>
    public int UpdateResCache(int count)
    {
        if (count <= 0)
            return 0;
        float cur_time = Time.time;
        int removecount = 0;
        while(res_list.Count>0)
        {
            entry ent = res_list.First.Value;
            if (cur_time > ent.stamp + max_cache_time)
            {
                RemoveFirst();
                if ((++removecount) == count)
                    break;
            }
            else
            {
                break;
            }
        }

        return removecount;
    }
}
