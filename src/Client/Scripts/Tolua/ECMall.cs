using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

//商城目录里的一项: 指向商城物品 ID, 物品模板 ItemTID
public class ECMallCatalogItem
{
    public int ID;
    public int ItemTID;
    public bool ShowModel;
}

//商城的一个分页
public class ECMallCatalog
{
    public string Name;
    public List<ECMallCatalogItem> ItemList = new List<ECMallCatalogItem>();
}

//商城里卖的一件物品, 价格和购买限制
public class ECMallItem
{
    public int ID;
    public string Name;
    public int TemplID;
    public int Count;
    public bool IsNew;
    public bool IsPromote;
    public bool IsHot;
    public bool IsTimeLimit;
    public int OriginalPrice;
    public int CurrentPrice;
    public int RestrictLevelMin;
    public int RestrictLevelMax;
    public int RestrictVIPLevel;
    public uint RestrictProf;
    public uint RestrictGender;
    public int SellBeginTime;
    public int SellEndTime;
    public int cmn_uselimit_to_buy;
    public int BuyType;
    public int PaymentType;
}

//商城: 从 Configs/MallData.xml 读出物品和目录
//<Mall><Item ID=".." TemplID=".." .../><Catalog Name=".."><Entry ID=".." ItemTID=".." ShowModel="0|1"/></Catalog></Mall>
public class ECMall
{
    public static string DataFile = "Configs/MallData.xml";

    Dictionary<int, ECMallItem> m_items = new Dictionary<int, ECMallItem>();
    List<ECMallCatalog> m_catalogs = new List<ECMallCatalog>();

    public bool Init()
    {
        if (!LoadMallData())
        {
            Debug.LogWarning("Failed to load mall data");
            return false;
        }
        return true;
    }

    public bool LoadMallData()
    {
        m_items.Clear();
        m_catalogs.Clear();
        SecurityElement root;
        try
        {
            root = PatcherSpace.SecurityXml.FromString(AFileWrapper.af_ReadAllText(DataFile));
        }
        catch (Exception e)
        {
            Debug.LogWarning("Failed to read " + DataFile + ": " + e.Message);
            return false;
        }
        if (root == null || root.Children == null)
            return false;
        foreach (SecurityElement el in root.Children)
        {
            if (el.Tag == "Item")
            {
                ECMallItem item = ReadItem(el);
                if (m_items.ContainsKey(item.ID))
                {
                    Debug.LogWarning("Failed to add mall item, ID: " + item.ID);
                    return false;
                }
                m_items[item.ID] = item;
            }
            else if (el.Tag == "Catalog")
            {
                ECMallCatalog catalog = new ECMallCatalog();
                catalog.Name = el.Attribute("Name");
                if (el.Children != null)
                {
                    foreach (SecurityElement cel in el.Children)
                    {
                        ECMallCatalogItem ci = new ECMallCatalogItem();
                        ci.ID = Int(cel, "ID");
                        ci.ItemTID = Int(cel, "ItemTID");
                        ci.ShowModel = Int(cel, "ShowModel") != 0;
                        catalog.ItemList.Add(ci);
                    }
                }
                m_catalogs.Add(catalog);
            }
        }
        return true;
    }

    static int Int(SecurityElement el, string name)
    {
        string v = el.Attribute(name);
        return string.IsNullOrEmpty(v) ? 0 : Convert.ToInt32(v);
    }

    static ECMallItem ReadItem(SecurityElement el)
    {
        ECMallItem item = new ECMallItem();
        item.ID = Int(el, "ID");
        item.Name = el.Attribute("Name") ?? string.Empty;
        item.TemplID = Int(el, "TemplID");
        item.Count = Int(el, "Count");
        item.IsNew = Int(el, "IsNew") != 0;
        item.IsPromote = Int(el, "IsPromote") != 0;
        item.IsHot = Int(el, "IsHot") != 0;
        item.IsTimeLimit = Int(el, "IsTimeLimit") != 0;
        item.OriginalPrice = Int(el, "OriginalPrice");
        item.CurrentPrice = Int(el, "CurrentPrice");
        item.RestrictLevelMin = Int(el, "RestrictLevelMin");
        item.RestrictLevelMax = Int(el, "RestrictLevelMax");
        item.RestrictVIPLevel = Int(el, "RestrictVIPLevel");
        item.RestrictProf = (uint)Int(el, "RestrictProf");
        item.RestrictGender = (uint)Int(el, "RestrictGender");
        item.SellBeginTime = Int(el, "SellBeginTime");
        item.SellEndTime = Int(el, "SellEndTime");
        item.cmn_uselimit_to_buy = Int(el, "cmn_uselimit_to_buy");
        item.BuyType = Int(el, "BuyType");
        item.PaymentType = Int(el, "PaymentType");
        return item;
    }

    public List<ECMallCatalog> GetCatalogList()
    {
        return m_catalogs;
    }

    public ECMallItem GetItem(int id)
    {
        ECMallItem item;
        return m_items.TryGetValue(id, out item) ? item : null;
    }

    public ECMallItem FindItemByTid(int tid)
    {
        foreach (ECMallItem item in m_items.Values)
        {
            if (item.TemplID == tid)
                return item;
        }
        return null;
    }
}
