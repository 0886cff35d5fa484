/*
 * Runs the launcher's update sequence as one lazily enumerated routine on a single shared
 * instance. It gets directory info (with a fallback if the first attempt fails), runs or skips the
 * program update, fetches announcements, shows maintenance info, then runs the resource update and
 * destroys the update UI. The instance also holds a string table loaded when it is constructed, a
 * minimum resource version, and a remembered answer to the wireless-download question.
 * ProgramVersionInfo is an immutable value pairing a version number with two description strings.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using PatcherSpace;

namespace PatcherSpace {
public class GameUpdateManager {
	private const string IMPORT_NAME = "AzureMobile";

	#region Singleton
	/// <summary>
	/// Runs once, from the static field initializer. If the text asset is missing, the table is
	/// left as constructed.
	/// </summary>
	private GameUpdateManager() {
		TextAsset ta = Resources.Load("launcher/stringtable", typeof(TextAsset)) as TextAsset;
		if (ta != null)
		{
			m_stringTable.LoadText(ta.text);
		}
	}
	/// <summary>
	/// Created eagerly when the type initializes, so the string table is loaded before any caller
	/// can read Instance.
	/// </summary>
	private static GameUpdateManager m_instance = new GameUpdateManager();
	public static GameUpdateManager Instance
	{
		get
		{
			return m_instance;
		}
	}
	#endregion

	#region String Table
	public string GetString(string origin)
	{
		return m_stringTable[origin];
	}
	private StringTable m_stringTable = new StringTable();
	public StringTable StringTable
	{
		get
		{
			return m_stringTable;
		}
	}
	#endregion

	/// <summary>
	/// Stays invalid until some caller assigns it.
	/// </summary>
	private Patcher.VersionInfo m_minimumResourceVersion = Patcher.VersionInfo.MakeInvalid();
	public Patcher.VersionInfo MinimumResourceVersion
	{
		get
		{
			return m_minimumResourceVersion;
		}
		set
		{
			m_minimumResourceVersion = value;
		}
	}


	/// <summary>
	/// Each stage's enumerable is drained in order and its items are yielded up, so whoever steps
	/// this routine steps every stage in turn. Stages hand back results by filling ReturnTuple
	/// objects.
	/// </summary>
	public IEnumerable UpdateRoutine() {
        bool bSkipProgramUpdate = EntryPoint.Instance.NoProgramUpdate;
        bool bCancelUpdate = false;

        var updatePanel = ECUpdateUIManagerInstance.Value.CreateDialog("ui/prefab/panel_update").AddComponent<UIPanelUpdate>();

        //第一次下载
        var getDirInfoResult = new ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode>();
        foreach (var item in ProgramUpdate.GetDirInfoCoroutine(updatePanel, getDirInfoResult)) {
            yield return item;
        }

        //第一次下载失败
        if (ProgramUpdate.ProgramsUpdateRetcode.Fail == getDirInfoResult.value_0) {
            // Runs only on a Fail retcode; any other retcode goes straight on to logging.
            foreach (var item in ProgramUpdate.GetDirInfoBackDirCoroutine()) {
                yield return item;
            }
        }

        BiLogUploader.UploadLog( "20231", string.Format("{0}:{1}",ProgramUpdate.Dirserver , ProgramUpdate.DirPort), string.Empty );
        Debug.Log(string.Format("DirInfo {0}:{1}",ProgramUpdate.Dirserver , ProgramUpdate.DirPort));

        ReturnTuple<ProgramUpdate.MaintenanceInfo> maintenanceInfo = new ReturnTuple<ProgramUpdate.MaintenanceInfo>();
        if (!bSkipProgramUpdate) {
            //程序更新
            ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> updateResult = new ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode>();
            foreach (var item in ProgramUpdate.UpdateCoroutine(updatePanel, updateResult, maintenanceInfo)) {
                yield return item;
            }
            // A Skip result marks the update as cancelled, which later forces the resource update
            // to be skipped.
            if (ProgramUpdate.ProgramsUpdateRetcode.Skip == updateResult.value_0) {
                bCancelUpdate = true;
            }
        }
        else {
            // Even when the program update is skipped, this fills maintenanceInfo so the
            // maintenance display below has data.
            foreach (var item in ProgramUpdate.UpdateVersionInfo( maintenanceInfo ) ) {
                yield return item;
            }
        }

        //服务器公告获取
        foreach (var item in ProgramUpdate.GetAnnouncementByUrl()) {
            yield return item;
        }

        //显示公告 维护公告
        foreach (var item in ResourceUpdate.ShowMaintenanceInfo (updatePanel, maintenanceInfo.value_0 ) ) {
            yield return item;
        }

        BiLogUploader.UploadLog("20233");
        bool bSkipResourceUpdate = EntryPoint.Instance.IsNoResourceUpdate();
       
		{
			var updateResult = new ReturnTuple<bool>();
            // If bCancelUpdate is true, the skip argument is true whatever the entry point says;
            // otherwise bSkipResourceUpdate decides.
            foreach (var item in ResourceUpdate.UpdateCoroutine(updatePanel, bCancelUpdate ? true : bSkipResourceUpdate, updateResult))
            {
                yield return item;
            }
        }
        // Torn down only after every stage, since all stages share the update panel.
        ECUpdateUIManagerInstance.Value.Destroy(); ;      

        Resources.UnloadUnusedAssets();
    }


	#region Wireless Downloading Confirm
	/// <summary>
	/// Returns true only when a prompt is still needed, which is on a wireless network with no
	/// stored answer. A stored answer always wins. Off wireless, downloading is allowed without
	/// asking.
	/// </summary>
	public bool NeedConfirmWirelessDownloading(out bool canDownload)
	{
		if (m_wirelessDownloadingConfirmed != null)
		{
			canDownload = m_wirelessDownloadingConfirmed.Value;
			return false;
		}

		if (!EntryPointCache.IsWirelessNetwork)
		{
			canDownload = true;
			return false;
		}

		canDownload = true;
		return true;
	}

	public void SetConfirmWirelessDownloadingResult(bool canDownload)
	{
		m_wirelessDownloadingConfirmed = canDownload;
	}
	/// <summary>
	/// Null means the user has not answered yet.
	/// </summary>
	private bool? m_wirelessDownloadingConfirmed = null;

	public IEnumerable ConfirmWirelessDownloading(ReturnTuple<bool> result)
	{
		bool bCanDownload;
		if (!NeedConfirmWirelessDownloading(out bCanDownload))
		{
			result.value_0 = bCanDownload;
			yield break;
		}

		var msgBoxRet = new ReturnTuple<UpdateMessageBox.MessageBoxResult>();
		// The answer is written only to result, not to m_wirelessDownloadingConfirmed.
		foreach (var r in UpdateMessageBox.Pop(StringTable["confirm download via wireless network"], UpdateMessageBox.MessageBoxType.YES_NO, msgBoxRet))
		{
			yield return r;
		}

		// Any button other than YES counts as a refusal.
		result.value_0 = (msgBoxRet.value_0 == UpdateMessageBox.MessageBoxResult.YES);
	}
	#endregion


	public bool IsProcessJustResumed()
	{
		return EntryPointCache.IsJustResumed();
	}
}
}



public struct ProgramVersionInfo
{
	public readonly int version;
	public readonly string descriptionName;
	public readonly string descriptionContent;
	
	public ProgramVersionInfo(int version, string desc,string showContent)
	{
		this.version = version;
		this.descriptionName = desc;
		this.descriptionContent = showContent;
	}
}
