using System.IO;

// Where the resource update puts the expansion packs it downloads: a folder under the assets path.
public class ExpansionPackManager
{
    static ExpansionPackManager m_instance;
    readonly string m_downloadedDir;

    public static ExpansionPackManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ExpansionPackManager();
            }
            return m_instance;
        }
    }

    ExpansionPackManager()
    {
        m_downloadedDir = Path.Combine(EntryPointParam.AssetsPath, "expansion");
    }

    // makes sure the manager and its folder exist
    public void Touch()
    {
        Directory.CreateDirectory(m_downloadedDir);
    }

    public string GetDownloadedDir()
    {
        return m_downloadedDir;
    }
}
