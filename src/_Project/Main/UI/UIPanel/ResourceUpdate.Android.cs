/*
 * Runs resource patching for the update screen on Android. UpdateCoroutine builds a patcher
 * configuration from runtime paths, a bundled string table, a platform XML node, the base resource
 * version and the version list held by DirClient. It then drives the patcher through up to three
 * stages via RunPatcherStage, which starts a stage, mirrors the patcher's progress onto the update
 * panel each frame and judges the outcome. The sequence repeats while the patcher ends with
 * Restart, and the panel is destroyed once it stops. ShowMaintenanceInfo separately swaps the
 * panel for a maintenance dialog.
 */
using System.Security;
using System.IO;
using System.IO.IsolatedStorage;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PatcherSpace;

public static class ResourceUpdate
{
    /// <summary>
    /// Divides by 1024 until the value drops below 1024 or the largest unit is reached: 1536 takes
    /// one step and gives "1.5 KB", while anything at or above 1024 GB stays in GB, such as "2048.0
    /// GB".
    /// </summary>
    static string FormatFileSize(long size)
    {
        string[] units = {"B", "KB", "MB", "GB"};
        double dsize = size;
        int i = 0;
        while (dsize >= 1024.0 && i + 1 < units.Length)
        {
            i++;
            dsize /= 1024.0;
        }
        return string.Format("{0:0.0} {1}", dsize, units[i]);
    }

    /// <summary>
    /// When status is false this yields nothing and ends at once. Otherwise it hides the update
    /// panel, shows the reason in a new dialog and waits for float.MaxValue seconds, so the caller
    /// stays blocked.
    /// </summary>
    public static IEnumerable ShowMaintenanceInfo(UIPanelUpdate updatePanel, ProgramUpdate.MaintenanceInfo maintenanceInfo)
    {
        if (maintenanceInfo.status)
        {
            updatePanel.gameObject.SetActive(false);

            var panel = ECUpdateUIManagerInstance.Value.CreateDialog("ui/prefab/panel_maintenanceinfo")
                    .AddComponent<UIPanelMaintenanceInfo>();
            UpdateMsgBoxSleepControl.AddSleepControl(panel.gameObject, 30, 30 * 1000);
            panel.reason_text.text = maintenanceInfo.reason;

            yield return new WaitForSeconds(float.MaxValue);
        }
    }

    public static IEnumerable UpdateCoroutine(
            UIPanelUpdate updatePanel,
            bool bSkipResourceUpdate,
            ReturnTuple<bool> result)
    {
        var config = new Patcher.PatcherConfig();

		config.minimumVersion = GameUpdateManager.Instance.MinimumResourceVersion;
        config.resourcePath = EntryPointParam.AssetsPath;
        config.previewPath = AFileWrapper.PreviewDir;

		TextAsset stringtableAsset = UnityEngine.Resources.Load("patcher/stringtable", typeof(TextAsset)) as TextAsset;
		string stringTableContent = (stringtableAsset == null) ? string.Empty : stringtableAsset.text;
		// A missing or empty string table becomes just the U+FEFF mark, and content lacking that
		// leading mark gets one prepended, so the patcher always receives text starting with it.
		if (stringTableContent.Length == 0 || stringTableContent[0] != '\ufeff')
			stringTableContent = '\ufeff' + stringTableContent;

        var configXml = PlatformConfig.GetResourceUpdateConfig();

        config.resBaseVersion = LoadResBaseVersion();
        config.resBaseCanDowngrade = ProgramUpdate.GetResBaseCanDowngrade();
        config.resBasePath = EntryPoint.Instance.BackupAssetsPath;
        config.cachePath =  EntryPointParam.AssetsPath + "/cache";
        config.stringTableContent = stringTableContent;
        // These four attributes must be present in the config node, because ToString is called
        // directly on the Hashtable lookup. Only packdownloadurl below is optional and becomes an
        // empty string when absent.
        config.packext = configXml.Attributes["packext"].ToString();
        config.project = configXml.Attributes["project"].ToString();
        config.address = configXml.Attributes["address"].ToString();
        config.importantlist = configXml.Attributes["importantlist"].ToString();
        var packdownloadurlNode = configXml.Attributes["packdownloadurl"];
        config.packdownloadurl = packdownloadurlNode == null ? string.Empty : packdownloadurlNode.ToString();
        // GetVersionList returns null until DirClient has received its info, in which case the
        // patcher gets an empty string.
        config.newVersionFromDirInfo = LANRAREL.DirClient.GetInstance().GetVersionList() ?? string.Empty;
        config.previewSwitch = ProgramUpdate.GetPreviewSwitch();

        Patcher patcher = Patcher.instance();
        patcher.setup(config, EntryPoint.GetResBaseRelativePath());

        updatePanel.sub_programTextGroup.SetActive(false);
        updatePanel.sub_resourceTextGroup.SetActive(true);
        updatePanel.sub_resourceLocalVersion.text = string.Empty;
        updatePanel.sub_resourceNewestVersion.text = string.Empty;
        updatePanel.sub_progress.value = 0.0f;
        updatePanel.sub_statusText.text = string.Empty;
        updatePanel.sub_progressText.text = string.Empty;
        updatePanel.gameObject.SetActive(true);

        // Inside this do-while, continue jumps to the loop condition. A stage that ends with a
        // non-NoError code therefore skips the later stages, and the sequence reruns only when
        // that code is Restart; Cancel leaves the loop.
        do
        {
            Debug.Log("Start update stages");
            ExpansionPackManager.Instance.Touch();

            foreach (var item in RunPatcherStage(
                    updatePanel,
                    delegate {
                        patcher.startInitResource(delegate(System.Exception e) {
                                    UnityEngine.Debug.LogException(e);
                                });
                    },
                    result))
            {
                yield return item;
            }
            if (patcher.getErrorCode() != Patcher.ErrorCode.NoError)
                continue;

			// When bSkipResourceUpdate is set, only the initialisation stage runs. Otherwise the
			// expansion-pack stage must end with NoError before the auto-update stage starts.
			if (!bSkipResourceUpdate)
			{
                Debug.Log("expansion dir: " + ExpansionPackManager.Instance.GetDownloadedDir());
                foreach (var item in RunPatcherStage(
                        updatePanel,
                        delegate {
                            patcher.startExpansionPackUpdate(delegate(Exception e) {
                                        UnityEngine.Debug.LogException(e);
                                    });
                        },
                        result))
                {
                    yield return item;
                }
                if (patcher.getErrorCode() != Patcher.ErrorCode.NoError)
                    continue;

                foreach (var item in RunPatcherStage(
                        updatePanel,
                        delegate {
                            patcher.startAutoUpdate(delegate(System.Exception e) {
                                        UnityEngine.Debug.LogException(e);
                                    });
                        },
                        result))
                {
                    yield return item;
                }
                if (patcher.getErrorCode() != Patcher.ErrorCode.NoError)
                    continue;
			}
        }  while (patcher.getErrorCode() == Patcher.ErrorCode.Restart); 
        ECUpdateUIManagerInstance.Value.DestroyDialog(updatePanel);

        // BI上报补丁更新日志
        BiLogUploader.UploadLog("20234", string.Format("{0}", patcher.getErrorCode()), string.Empty);
    }

    /// <summary>
    /// Clears result, starts the stage and yields one frame before polling. The loop ends after the
    /// patcher has been seen idle on two polls, which need not be consecutive, so the panel is
    /// refreshed with the idle state before the outcome is judged.
    /// </summary>
    static IEnumerable RunPatcherStage(UIPanelUpdate updatePanel, Action stageAction, ReturnTuple<bool> result)
    {
        result.value_0 = false;

        Patcher patcher = Patcher.instance();
        stageAction();
        yield return null;
        int toFinish = 2;
        while(toFinish > 0)
        {
            if(!patcher.isBusy())
                --toFinish;
            updatePanel.sub_resourceLocalVersion.text = patcher.getLocalVersion().ToString();
            updatePanel.sub_resourceNewestVersion.text = patcher.getServerVersion().ToString();
            double progress = patcher.getTotalProgress();
            updatePanel.sub_progress.value = (float)patcher.getTotalProgress();
            updatePanel.sub_statusText.text = patcher.getStatusText();
            long totalUpdateSize = patcher.getUpdateTotalSize();
            // Byte counts appear only in the Update stage with a known total: a total of 2,097,152
            // bytes at progress 0.5 gives "1.0 MB/2.0 MB".
            if (totalUpdateSize > 0 && patcher.getUpdateStage() == Patcher.UpdateStage.Update)
            {
                updatePanel.sub_progressText.text = FormatFileSize((long)(totalUpdateSize * progress)) + "/" + FormatFileSize(totalUpdateSize);
            }
            else
            {
                updatePanel.sub_progressText.text = string.Empty;
            }
            yield return null;
        }

        Patcher.ErrorCode errorCode = patcher.getErrorCode();
        // NoError, Cancel and Restart return to the caller, which decides from the code whether to
        // rerun. Any other code shows a failure message and then waits for float.MaxValue seconds,
        // so the stage does not return.
        if(errorCode == Patcher.ErrorCode.NoError || errorCode == Patcher.ErrorCode.Cancel || errorCode == Patcher.ErrorCode.Restart)
        {
            // everything ok
            Debug.Log("Status: " + patcher.getStatusText());
            result.value_0 = true;
        }
        else
        {
            result.value_0 = false;

            Debug.Log(patcher.getErrorCode());
            Debug.Log("Status: " + patcher.getStatusText());
            Debug.Log("Error message: " + patcher.getErrorText());

            foreach (var item in UpdateMessageBox.Pop(GameUpdateManager.Instance.GetString("update failed"), UpdateMessageBox.MessageBoxType.None))
            {
                yield return item;
            }
            yield return new UnityEngine.WaitForSeconds(float.MaxValue);
        }
    }

    static String GetResBaseStreamingAssetPath()
    {
		return @"res_base";
    }

    /// <summary>
    /// Takes the version from the activity's obbManager when it reports both enabled and valid;
    /// otherwise it reads the value attribute of res_base/res_base_version.xml in streaming assets.
    /// A string such as "1.2.3" becomes VersionInfo(1, 2, 3).
    /// </summary>
    static PatcherSpace.Patcher.VersionInfo LoadResBaseVersion()
    {
        try
        {
            var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            var obbManager = activity.Get<AndroidJavaObject>("obbManager");
            bool enabled = obbManager.Call<bool>("isEnabled");
            bool isValid = obbManager.Call<bool>("isValid");
            string versionStr;
            if (enabled && isValid)
            {
                versionStr = obbManager.Call<string>("getVersion");
            }
            else
            {
                var root1 = SecurityXml.FromString(
                        StreamingAssetHelper.ReadFileText(Path.Combine(
                                GetResBaseStreamingAssetPath(),
                                @"res_base_version.xml")));
                versionStr = root1.Attributes["value"].ToString();
            }
            var versions = versionStr.Split('.');
            int major = Convert.ToInt32(versions[0]);
            int minor = Convert.ToInt32(versions[1]);
            int revision = Convert.ToInt32(versions[2]);
            return new PatcherSpace.Patcher.VersionInfo(major, minor, revision);
        }
        catch (System.Security.XmlSyntaxException)
        {
        }
        catch (System.FormatException)
        {
        }
        catch (System.IO.IOException)
        {
        }
        catch (System.IO.IsolatedStorage.IsolatedStorageException)
        {
        }
        catch (System.NullReferenceException)
        {
        }

        // Reached only when one of the caught exception types occurs, such as a non-numeric
        // version part or malformed XML. Other exception types propagate to the caller.
        return new PatcherSpace.Patcher.VersionInfo(0, 0, 1);
    }
}
