/*
 * Checks whether the installed client program is current and, if not, drives its update. The local
 * version comes from local_version.xml in streaming assets. The server version XML comes either
 * from a directory server reached through DirClient (with an optional backup address and port) or
 * from an HTTP download. UpdateVersionInfo parses the normal and preview nodes of that XML into
 * static state that the getters, the preview switch logic and GetAnnouncementByUrl read later, so
 * the directory lookup and version parsing must run first. UpdateCoroutine chains these steps,
 * asks the user about updating, and dispatches to an install method. Each step is an IEnumerable
 * coroutine that reports through ReturnTuple arguments and re-yields inner steps with foreach so
 * one Unity coroutine can drive them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Net;
using System.Text;
using System.IO;
using System;
using PatcherSpace;
using LANRAREL;
using LANRAREL.IO;

public static class ProgramUpdate {
    /// <summary>
    /// Holds the values parseVersionXml reads from one version node: target and compatible version
    /// numbers, minimum resource version, update method with its url and md5, description name and
    /// content, and the announcement url.
    /// </summary>
    public class VersionParam {
        public int newestVersion;
        public string newestVersionShowName;
        public string newestVersionContent;
        public int compatibleVersion;
        public string minimumResourceVersion;
        public string updateMethod;
        public string updateUrl;
        public string updateMd5;
        public bool isEvaluation = false;
        public bool isEvaluationUpdate = false;
        public string announcementUrl;
    }

    /// <summary>
    /// Read from the preview_version attribute of the normal version node on each UpdateVersionInfo
    /// call; it is 0 before that call or when the attribute is absent, and
    /// IsCurrentVersionPreviewSpecified treats 0 as "no preview version".
    /// </summary>
    public static int PreviewVersion {
        get {
            return m_previewVersion;
        }
    }

    /// <summary>
    /// Filled from the maintenance child of the active version node; status is true only when its
    /// status attribute is exactly "true".
    /// </summary>
    public struct MaintenanceInfo {
        public bool status;
        public string reason;
    }

    /// <summary>
    /// NotSuccess is the starting value each coroutine writes first. Skip comes from
    /// UpdateCoroutine for evaluation builds without evaluation_update. Fail comes from a directory
    /// timeout with a backup directory address, or from InstallCoroutine on an unsupported
    /// platform.
    /// </summary>
    public enum ProgramsUpdateRetcode : int {
        NotSuccess = 0,
        Success = 1,
        Skip = 2,
        Fail = 3,
    }

    /// <summary>
    /// Address and port of the directory server whose lookup was accepted, written by
    /// GetDirInfoCoroutine or GetDirInfoBackDirCoroutine; they stay empty and 0 until one of them
    /// records a server.
    /// </summary>
    private static string m_dir_server = string.Empty;
    private static int m_previewVersion;
    private static int m_port;
    /// <summary>
    /// Recomputed from the active version node in UpdateVersionInfo; m_isEvaluationUpdate is only
    /// ever set to true there.
    /// </summary>
    private static bool m_isEvaluation = false;
    private static bool m_isEvaluationUpdate = false;
    /// <summary>
    /// Both are null until UpdateVersionInfo parses the server XML; when no preview child exists,
    /// both are parsed from the same node and hold equal values.
    /// </summary>
    private static VersionParam m_normalVersionParam;
    private static VersionParam m_previewVersionParam;
    /// <summary>
    /// Last downloaded announcement text; read through StrAnnouncement, which turns null into an
    /// empty string.
    /// </summary>
    private static string m_strAnnouncement;


    public static string Dirserver
    {
        get{
            return m_dir_server;
        }
    }

    public static int DirPort
    {
        get{
            return m_port;
        }
    }

    public static bool IsEvaluation()
    {
        return m_isEvaluation;
    }

    public static bool IsEvaluationUpdate()
    {
        return m_isEvaluationUpdate;
    }

    public static IEnumerator GetDirInfoLoopCoroutine(string address, int port)
    {
        yield break;
    }

    /// <summary>
    /// Looks up the primary directory server from the dir_server platform config and waits for
    /// DirClient to receive its info. Each attempt is polled once per frame for up to 10 seconds of
    /// real time; realtimeSinceStartup is unaffected by Time.timeScale. The two backup settings
    /// decide whether a timeout retries, fails over, or just stops waiting. UI fields are cleared
    /// first so stale text from an earlier run is not shown.
    /// </summary>
    public static IEnumerable GetDirInfoCoroutine(UIPanelUpdate updatePanel, ReturnTuple<ProgramsUpdateRetcode> result)
    {
        result.value_0 = ProgramsUpdateRetcode.NotSuccess;

        StringTable stringTable = PatcherSpace.GameUpdateManager.Instance.StringTable;

        updatePanel.sub_programTextGroup.SetActive(false);
        updatePanel.sub_resourceTextGroup.SetActive(false);

        updatePanel.sub_progress.value = 0.0f;
        updatePanel.sub_progressText.text = string.Empty;

        updatePanel.sub_programLocalVersion.text = string.Empty;
        updatePanel.sub_programNewestVersion.text = string.Empty;
        updatePanel.sub_statusText.text = string.Empty;

        SecurityElement dir_server = PlatformConfig.GetConfig("dir_server");

        string dir_server_address = dir_server.Attributes["address"].ToString();
        int dir_server_port = Convert.ToInt32(dir_server.Attributes["port"].ToString());
        bool hasBackupAddress = true;
        bool hasDirBackUpAddress = true;

        // Two independent fallbacks are checked: the importantlist attribute of the
        // resource_update config and the backupAddress attribute of the dir_server config. A
        // missing attribute and an empty value both count as absent.
        object importantlist_address = PlatformConfig.GetConfig("resource_update").Attributes["importantlist"];
        object backupAddress = PlatformConfig.GetConfig("dir_server").Attributes["backupAddress"];
        if (importantlist_address == null || importantlist_address.ToString() == string.Empty)
        {
            hasBackupAddress = false;
        }
        if (backupAddress == null || backupAddress.ToString() == string.Empty)
        {
            hasDirBackUpAddress = false;
        }
        // With no primary address or a port of 0, the lookup is skipped and reported as Success,
        // leaving m_dir_server empty and m_port at 0.
        if (string.IsNullOrEmpty(dir_server_address) || dir_server_port == 0)
        {
            result.value_0 = ProgramsUpdateRetcode.Success;
            yield break;
        }

        bool hasTimedOut = false;
        updatePanel.sub_statusText.text = stringTable["checking for update"];
        while (true)
        {
            Session dirSession = DirClient.RequestInfo(dir_server_address, dir_server_port);
            float startWaitTime = Time.realtimeSinceStartup;
            float timeOut = 10.0f;
            while (!DirClient.GetInstance().HasGotInfo())
            {
                if ((Time.realtimeSinceStartup - startWaitTime) > timeOut)
                {
                    // With neither fallback, the OK box holds the coroutine until dismissed; the
                    // request is then aborted and the outer loop sends a fresh one, so this case
                    // retries for as long as the server stays silent.
                    if(!hasBackupAddress && !hasDirBackUpAddress)
                    {
                        ReturnTuple<UpdateMessageBox.MessageBoxResult> msgBoxRet = new ReturnTuple<UpdateMessageBox.MessageBoxResult>();
                        foreach (var ret in UpdateMessageBox.Pop(GetUpdateFailedString(), UpdateMessageBox.MessageBoxType.OK, msgBoxRet))
                        {
                            yield return ret;
                        }
                    }
                    else if(hasDirBackUpAddress)
                    {
                        // Only a configured backup directory address turns a timeout into Fail;
                        // with just importantlist configured, the loop stops without marking a
                        // timeout.
                        hasTimedOut = true;
                    }
                    DirClient.AbortRequest(dirSession);
                    Debug.LogWarning("get dir info time out");
                    break;
                }

                yield return null;
            }

            if(DirClient.GetInstance().HasGotInfo())
            {
                break;
            }

            // With any fallback configured, a single timed-out attempt ends the loop instead of
            // retrying.
            if (hasBackupAddress || hasDirBackUpAddress)
            {
                break;
            }
        }

        // Started on EntryPoint's MonoBehaviour as a separate Unity coroutine, whether or not the
        // info arrived.
        EntryPoint.Instance.StartCoroutine(GetDirInfoLoopCoroutine(dir_server_address, dir_server_port));

        // Trace: a timeout with backupAddress set gives Fail and leaves the stored server
        // unchanged. Every other exit, including a timeout with only importantlist set, stores the
        // primary address and port and reports Success.
        if(hasTimedOut)
        {
            result.value_0 = ProgramsUpdateRetcode.Fail;
        }
        else
        {
            result.value_0 = ProgramsUpdateRetcode.Success;
            m_dir_server = dir_server_address;
            m_port = dir_server_port;
        }
    }

    private static string GetUpdateFailedString()
    {
        StringTable stringTable = PatcherSpace.GameUpdateManager.Instance.StringTable;
        return stringTable["failed to check for update. click confirm to retry"];
    }

    /// <summary>
    /// Repeats the directory lookup against backupAddress. It uses backport when that attribute is
    /// non-empty and port otherwise, for example port 8000 with backport 8001 queries 8001. There
    /// is no result tuple; callers see the outcome only through m_dir_server, m_port and
    /// DirClient.HasGotInfo.
    /// </summary>
    public static IEnumerable GetDirInfoBackDirCoroutine()
    {
        StringTable stringTable = PatcherSpace.GameUpdateManager.Instance.StringTable;

        SecurityElement dir_server = PlatformConfig.GetConfig("dir_server");

        string dir_server_address = dir_server.Attributes["backupAddress"].ToString();
        int dir_server_port = Convert.ToInt32(dir_server.Attributes["port"].ToString());

        if (dir_server.Attributes["backport"] != null && dir_server.Attributes["backport"].ToString() != string.Empty)
        {
            dir_server_port = Convert.ToInt32(dir_server.Attributes["backport"].ToString());
        }

        bool hasBackupAddress = true;
        bool hasDirBackUpAddress = true;

        object importantlist_address = PlatformConfig.GetConfig("resource_update").Attributes["importantlist"];
        if (importantlist_address == null || importantlist_address.ToString() == string.Empty)
        {
            hasBackupAddress = false;
        }

        // Returns without touching the stored server when the backup address is empty or the port
        // is 0.
        if (string.IsNullOrEmpty(dir_server_address) || dir_server_port == 0)
        {
            yield break;
        }

        bool hasTimedOut = false;

        while (true)
        {
            Session dirSession = DirClient.RequestInfo(dir_server_address, dir_server_port);
            float startWaitTime = Time.realtimeSinceStartup;
            float timeOut = 10.0f;

            while (!DirClient.GetInstance().HasGotInfo())
            {
                if ((Time.realtimeSinceStartup - startWaitTime) > timeOut)
                {
                    // Here only the importantlist fallback matters: without it, each timeout shows
                    // the retry box and the loop tries the backup again.
                    if (!hasBackupAddress)
                    {
                        ReturnTuple<UpdateMessageBox.MessageBoxResult> msgBoxRet = new ReturnTuple<UpdateMessageBox.MessageBoxResult>();
                        foreach (var ret in UpdateMessageBox.Pop(GetUpdateFailedString(), UpdateMessageBox.MessageBoxType.OK, msgBoxRet))
                        {
                            yield return ret;
                        }
                    }
                    DirClient.AbortRequest(dirSession);
                    Debug.LogWarning("get dir info time out");
                    break;
                }

                yield return null;
            }

            if (DirClient.GetInstance().HasGotInfo())
            {
                break;
            }

            if (hasBackupAddress)
            {
                break;
            }
        }

        // The backup is recorded only when its info actually arrived, so a timeout with
        // importantlist configured keeps any previously stored server.
        if (DirClient.GetInstance().HasGotInfo())
        {
            m_dir_server = dir_server_address;
            m_port = dir_server_port;
        }
    }

    /// <summary>
    /// Persists the switch as the text "true" or "false" in UserData/previewswitch under
    /// EntryPointParam.AssetsPath, creating the folder if needed. IO, isolated storage and access
    /// errors are swallowed, so a failed write simply leaves the previous setting in place.
    /// </summary>
    public static void SetPreviewSwitch(bool value)
    {
        try
        {
            Directory.CreateDirectory(Path.Combine(EntryPointParam.AssetsPath, "UserData"));
            var previewSwitchFile = Path.Combine(EntryPointParam.AssetsPath, "UserData/previewswitch");
            File.WriteAllText(previewSwitchFile, value ? "true" : "false");
        }
        catch (IOException)
        {
            // ignore
        }
        catch (System.IO.IsolatedStorage.IsolatedStorageException)
        {
            // ignore
        }
        catch (System.UnauthorizedAccessException)
        {
            // ignore
        }
    }

    public static bool GetPreviewSwitch()
    {
        // Always enable preview mode if specified in version.xml
        if (IsCurrentVersionPreviewSpecified())
        {
            return true;
        }

        try
        {
            // Any file content containing the substring "true" counts as on; a missing or
            // unreadable file reads as off.
            var previewSwitchFile = Path.Combine(EntryPointParam.AssetsPath, "UserData/previewswitch");
            var fileString = File.ReadAllText(previewSwitchFile);
            return fileString.IndexOf("true") >= 0;
        }
        catch (IOException)
        {
            return false;
        }
        catch (System.IO.IsolatedStorage.IsolatedStorageException)
        {
            return false;
        }
    }

    public static bool CanTurnOffPreviewSwitch()
    {
        // If preview mode is specified on version.xml, always enable preview mode
        return !IsCurrentVersionPreviewSpecified();
    }

    public static bool IsCurrentVersionPreviewSpecified()
    {
        // Re-reads local_version.xml on every call. Example: preview_version 120 with local
        // version 121 gives true, while local 119 gives false; before UpdateVersionInfo runs,
        // PreviewVersion is 0, so the result is false.
        return PreviewVersion != 0 &&
               GetProgramCurrentVersion() >= PreviewVersion;
    }

    /// <summary>
    /// Runs the version parse only for its side effects on static state and maintenanceInfo; the
    /// chosen VersionParam is dropped.
    /// </summary>
    public static IEnumerable UpdateVersionInfo(ReturnTuple<MaintenanceInfo> maintenanceInfo)
    {
        ProgramVersionInfo localVersionInfo = GetProgramCurrentVersionInfo();

        ReturnTuple<VersionParam> versionParam = new ReturnTuple<VersionParam>();
        foreach (var ret in UpdateVersionInfo(localVersionInfo, maintenanceInfo, versionParam))
        {
            yield return ret;
        }
    }

    /// <summary>
    /// Uses the version text already delivered by the directory server when present. Otherwise it
    /// downloads the XML, showing a retry box after each failed download and looping until one
    /// succeeds. It then selects the version node and stores the parsed state.
    /// </summary>
    private static IEnumerable UpdateVersionInfo(ProgramVersionInfo localVersionInfo, ReturnTuple<MaintenanceInfo> maintenanceInfo, ReturnTuple<VersionParam> versionParam)
    {
        ReturnTuple<bool, string> getVersionResult = new ReturnTuple<bool, string>();
        StringTable stringTable = PatcherSpace.GameUpdateManager.Instance.StringTable;

        string newestVersionInfo = null;

        if (DirClient.GetInstance().HasGotInfo())
        {
            newestVersionInfo = DirClient.GetInstance().GetVersion();
        }
        else
        {
            while (true)
            {
                // Get newest version
                foreach (var ret in GetProgramNewestVersionInfo(getVersionResult))
                {
                    yield return ret;
                }
                if (getVersionResult.value_0)
                {
                    break;
                }
                else
                {
                    ReturnTuple<UpdateMessageBox.MessageBoxResult> msgBoxRet = new ReturnTuple<UpdateMessageBox.MessageBoxResult>();
                    foreach (var ret in UpdateMessageBox.Pop(GetUpdateFailedString(), UpdateMessageBox.MessageBoxType.OK, msgBoxRet))
                    {
                        yield return ret;
                    }
                }
            }

            newestVersionInfo = getVersionResult.value_1;
        }

        // Parse version XML
        Exception error = null;
        try
        {
            // When a special region is configured, its child node replaces the root. If that child
            // is missing, the next access throws NullReferenceException and is handled below as a
            // format error. A missing preview child makes the preview track reuse the normal node.
            SecurityElement versionDoc = SecurityXml.FromString(newestVersionInfo);
            SecurityElement normalVerNode = versionDoc;
            string specialRegion = PlatformConfig.GetSpecialRegion();
            if (specialRegion != string.Empty)
            {
                normalVerNode = normalVerNode.SearchForChildByTag(specialRegion);
            }
            SecurityElement previewVerNode = normalVerNode.SearchForChildByTag("preview") ?? normalVerNode;

            m_normalVersionParam = parseVersionXml(normalVerNode);
            m_previewVersionParam = parseVersionXml(previewVerNode);

            // Reset on every parse so a preview_version removed from the server XML no longer
            // applies.
            m_previewVersion = 0;
            if (normalVerNode.Attributes["preview_version"] != null)
            {
                m_previewVersion = Convert.ToInt32(normalVerNode.Attributes["preview_version"].ToString());
            }

            // Always enable preview mode if the current version is specified by preview_version
            if (IsCurrentVersionPreviewSpecified())
            {
                // Writing the switch to disk keeps preview mode on even after a later server XML
                // no longer names the current version as a preview version.
                SetPreviewSwitch(true);
            }

            bool previewSwitch = GetPreviewSwitch();
            versionParam.value_0 = previewSwitch ? m_previewVersionParam : m_normalVersionParam;
            SecurityElement activeVerNode = previewSwitch ? previewVerNode : normalVerNode;

            // Evaluation holds when evaluation is exactly "true" or when the local version reaches
            // evaluation_version. Example: evaluation_version 200 with local 205 sets it; an empty
            // evaluation_version attribute is ignored.
            m_isEvaluation = false;
            if (activeVerNode.Attributes["evaluation"] != null &&
                activeVerNode.Attributes["evaluation"].ToString() == "true")
            {
                m_isEvaluation = true;
            }
            if (activeVerNode.Attributes["evaluation_version"] != null)
            {
                string evaluation_version_str = activeVerNode.Attributes["evaluation_version"].ToString();
                if (evaluation_version_str.Length > 0)
                {
                    int evaluation_version = Convert.ToInt32(activeVerNode.Attributes["evaluation_version"].ToString());
                    if (localVersionInfo.version >= evaluation_version)
                    {
                        m_isEvaluation = true;
                    }
                }
            }

            if (activeVerNode.Attributes["evaluation_update"] != null &&
                activeVerNode.Attributes["evaluation_update"].ToString() == "true")
            {
                m_isEvaluationUpdate = true;
            }                        

            // The maintenance child and its status and reason attributes must exist; a missing one
            // throws NullReferenceException and is reported as a version.xml format error.
            maintenanceInfo.value_0.status = activeVerNode.SearchForChildByTag("maintenance").Attributes["status"].ToString() == "true";
            maintenanceInfo.value_0.reason = activeVerNode.SearchForChildByTag("maintenance").Attributes["reason"].ToString();

            // Hands the active track's resource_update node to PlatformConfig for the later
            // resource update step.
            PlatformConfig.SetResourceUpdateConfig(activeVerNode.SearchForChildByTag("resource_update"));
        }
        catch (XmlSyntaxException e)
        {
            error = e;
        }
        catch (NullReferenceException e)
        {
            error = e;
        }
        catch (FormatException e)
        {
            error = e;
        }
        catch (OverflowException e)
        {
            error = e;
        }

        // Any of the four caught parse errors is logged, shown in a message box, and followed by a
        // wait of float.MaxValue seconds, which holds the coroutine for good so startup does not
        // continue with half-parsed state.
        if (error != null)
        {
            Debug.LogWarning("version.xml has format error");
            Debug.LogException(error);
            foreach (var ret in UpdateMessageBox.Pop(stringTable["update server has error"], UpdateMessageBox.MessageBoxType.None))
            {
                yield return ret;
            }
            yield return new WaitForSeconds(float.MaxValue);
        }
    }

    /// <summary>
    /// Runs the program update check: resets the outputs and panel, shows the local version, and
    /// parses the server version info. It returns Skip for evaluation builds without
    /// evaluation_update. When the server version is newer, it asks the user and runs the
    /// configured update method. Success means the caller may continue with the current program.
    /// </summary>
    public static IEnumerable UpdateCoroutine(UIPanelUpdate updatePanel, ReturnTuple<ProgramsUpdateRetcode> result, ReturnTuple<MaintenanceInfo> maintenanceInfo)
    {
        result.value_0 = ProgramsUpdateRetcode.NotSuccess;
        maintenanceInfo.value_0.status = false;
        maintenanceInfo.value_0.reason = string.Empty;

        StringTable stringTable = PatcherSpace.GameUpdateManager.Instance.StringTable;

        updatePanel.sub_programTextGroup.SetActive(true);
        updatePanel.sub_resourceTextGroup.SetActive(false);

        updatePanel.sub_progress.value = 0.0f;
        updatePanel.sub_progressText.text = string.Empty;

        updatePanel.sub_programLocalVersion.text = string.Empty;
        updatePanel.sub_programNewestVersion.text = string.Empty;
        updatePanel.sub_statusText.text = string.Empty;

        ProgramVersionInfo localVersionInfo = GetProgramCurrentVersionInfo();
        updatePanel.sub_programLocalVersion.text = localVersionInfo.descriptionName;
        Debug.Log(string.Format("local version: {0}", localVersionInfo.version));

        updatePanel.sub_statusText.text = stringTable["checking for update"];
        ReturnTuple<VersionParam> versionParamReturn = new ReturnTuple<VersionParam>();
        foreach (var ret in UpdateVersionInfo(localVersionInfo, maintenanceInfo, versionParamReturn))
        {
            yield return ret;
        }

        if (ProgramUpdate.IsEvaluation() && !ProgramUpdate.IsEvaluationUpdate())
        {
            result.value_0 = ProgramsUpdateRetcode.Skip;
            yield break;
        }

        VersionParam versionParam = versionParamReturn.value_0;

        GameUpdateManager.Instance.MinimumResourceVersion = Patcher.VersionInfo.FromString(versionParam.minimumResourceVersion); // Forward the info to resource update

        updatePanel.sub_programNewestVersion.text = versionParam.newestVersionShowName;
        // Only a strictly newer server version starts the update path; an equal or older one just
        // clears the launcher temp folder.
        if (versionParam.newestVersion > localVersionInfo.version)
        {
            //Clear Temp Dir
            Launcher.instance().ClearTempDir(versionParam.newestVersion, makeLauncherTempDir());

            Debug.Log(string.Format("has new version: {0}", versionParam.newestVersion));
            // 提示用户下载新的客户端
            while (true)
            {
                ReturnTuple<bool> chooseWhetherUpdateResult = new ReturnTuple<bool>();
                string title = string.Format(stringTable["newest version is {0}"], versionParam.newestVersionShowName);
                foreach (var ret in UpdateChooseBox.ChooseWhetherUpdate(title, versionParam.newestVersionContent, chooseWhetherUpdateResult))
                {
                    yield return ret;
                }

                if (chooseWhetherUpdateResult.value_0)
                {
                    break;
                }
                else
                {
                    if (versionParam.compatibleVersion > localVersionInfo.version)
                    {
                        // 如果远程本地版本不兼容，且处在预览模式中，则提示用户去掉预览模式
                        if (GetPreviewSwitch() && !IsCurrentVersionPreviewSpecified() && localVersionInfo.version >= NormalVersionParam.compatibleVersion)
                        {
                            ReturnTuple<UpdateMessageBox.MessageBoxResult> msgBoxRet = new ReturnTuple<UpdateMessageBox.MessageBoxResult>();
                            foreach (var ret in UpdateMessageBox.Pop(stringTable["turn off preview mode and skip update ?"], UpdateMessageBox.MessageBoxType.YES_NO, msgBoxRet))
                            {
                                yield return ret;
                            }
                            if (msgBoxRet.value_0 == UpdateMessageBox.MessageBoxResult.YES)
                            {
                                SetPreviewSwitch(false);
                                result.value_0 = ProgramsUpdateRetcode.Success;
                                yield break;
                            }
                        }
                        else
                        {
                            ReturnTuple<UpdateMessageBox.MessageBoxResult> msgBoxRet = new ReturnTuple<UpdateMessageBox.MessageBoxResult>();
                            foreach (var ret in UpdateMessageBox.Pop(stringTable["must update"], UpdateMessageBox.MessageBoxType.OK, msgBoxRet))
                            {
                                yield return ret;
                            }
                        }
                    }
                    else
                    {
                        result.value_0 = ProgramsUpdateRetcode.Success;
                        yield break;
                    }
                }
            }

            // UpdateProgram writes its own outcome into result; only Fail is acted on here, by
            // holding the coroutine after the failure message.
            foreach (var ret in UpdateProgram(versionParam, updatePanel, result))
            {
                yield return ret;
            }

            if (result.value_0 == ProgramsUpdateRetcode.Fail)
            {
                Debug.Log("UpdateCoroutine failed");

                foreach (var ret in UpdateMessageBox.Pop(stringTable["update failed"], UpdateMessageBox.MessageBoxType.None))
                {
                    yield return ret;
                }
                yield return new WaitForSeconds(float.MaxValue);
            }
        }
        else
        {
            Launcher.instance().ClearTempDir(makeLauncherTempDir());
        }
    }

    /// <summary>
    /// Same folder for both ClearTempDir calls and the launcher config, under
    /// EntryPoint.Instance.AssetsPath rather than EntryPointParam.AssetsPath.
    /// </summary>
    private static string makeLauncherTempDir()
    {
        return Path.Combine(EntryPoint.Instance.AssetsPath, "temp/launcher");
    }

    public static int GetProgramCurrentVersion()
    {
        // Parsed afresh on each call with no caching; a missing file, missing value attribute or
        // non-numeric value throws.
        string str = StreamingAssetHelper.ReadFileText(Path.Combine("config", "local_version.xml"));
        SecurityElement xmlRootElm;
        xmlRootElm = SecurityXml.FromString(str);

        return Convert.ToInt32(xmlRootElm.Attributes["value"].ToString());
    }

    /// <summary>
    /// Reads the same file as GetProgramCurrentVersion and also requires a description child with
    /// name and content attributes.
    /// </summary>
    public static ProgramVersionInfo GetProgramCurrentVersionInfo()
    {
        string str = StreamingAssetHelper.ReadFileText(Path.Combine("config", "local_version.xml"));
        SecurityElement xmlRootElm;
        xmlRootElm = SecurityXml.FromString(str);

        int currentVersion = Convert.ToInt32(xmlRootElm.Attributes["value"].ToString());
        SecurityElement descriptionNode = xmlRootElm.SearchForChildByTag("description");
        string name = descriptionNode.Attributes["name"].ToString();
        string content = descriptionNode.Attributes["content"].ToString();

        return new ProgramVersionInfo(currentVersion, name, content);
    }

    public static bool GetResBaseCanDowngrade()
    {
        string str = StreamingAssetHelper.ReadFileText(Path.Combine("config", "local_version.xml"));
        SecurityElement xmlRootElm;
        xmlRootElm = SecurityXml.FromString(str);

        // Returns false unless the attribute exists and equals exactly "true".
        return xmlRootElm.Attributes["res_base_can_downgrade"] != null
            && xmlRootElm.Attributes["res_base_can_downgrade"].ToString() == "true";
    }

    /// <summary>
    /// Only the get_by_url method is supported. Because this is an iterator, the exception for any
    /// other method is thrown on the first enumeration step, not at the call. value_0 is reset to
    /// false first, so it stays false unless the download succeeds.
    /// </summary>
    private static IEnumerable GetProgramNewestVersionInfo(ReturnTuple<bool, string> result)
    {
        result.value_0 = false;
        SecurityElement config = PatcherSpace.PlatformConfig.GetConfig("program_get_version");
        string method = config.Attributes["method"].ToString();
        if (method == "get_by_url")
        {
            foreach (var ret in GetProgramVersionByUrl(config.Attributes["url"].ToString(), result))
            {
                yield return ret;
            }
        }
        else
        {
            throw new System.Exception("unsupported program_get_version method: " + method);
        }
    }

    /// <summary>
    /// Shared between the DownloadDataCompleted callback and the polling loop; done is volatile so
    /// the loop sees the callback's final write, and it is set only after the other fields are
    /// filled.
    /// </summary>
    class DownloadState
    {
        public System.Exception exception = null;
        public bool cancel = false;
        public volatile bool done;
        public byte[] result;
    }

    /// <summary>
    /// Applies Timeout, in milliseconds, to every request the client creates; both callers lower
    /// the 100-second default to 30 seconds.
    /// </summary>
    class WebClientWithTimeout : WebClient
    {
        private int m_timeout = 100000; // 100 sec

        public int Timeout
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest wr = base.GetWebRequest(uri);
            wr.Timeout = Timeout;
            return wr;
        }
    }

    /// <summary>
    /// Starts an async download, yields one frame at a time until the completion callback sets
    /// done, then decodes the bytes as UTF-8 into value_1. On cancel or error it only logs, leaving
    /// value_0 false for the caller's retry loop.
    /// </summary>
    static IEnumerable GetProgramVersionByUrl(string url, ReturnTuple<bool, string> result)
    {
        WebClientWithTimeout webClient = new WebClientWithTimeout();
        webClient.Timeout = 30000;

        DownloadState downloadState = new DownloadState();
        webClient.DownloadDataCompleted += (sender, arg) => {
            if (arg.Cancelled)
            {
                downloadState.cancel = true;
            }
            else if (arg.Error != null)
            {
                downloadState.exception = arg.Error;
            }
            else
            {
                downloadState.result = arg.Result;
            }

            downloadState.done = true;
        };
        webClient.DownloadDataAsync(new System.Uri(PatcherSpace.Utility.AddRandomParamToUrl(url)));

        while (!downloadState.done)
        {
            yield return null;
        }

        if (!downloadState.cancel && downloadState.exception == null)
        {
            result.value_0 = true;
            result.value_1 = System.Text.Encoding.UTF8.GetString(downloadState.result);
        }
        else
        {
            Debug.LogWarning("Failed to download version file: " + url);
            if (downloadState.exception != null)
            {
                Debug.LogWarning(downloadState.exception.ToString());
            }
        }
    }

    /// <summary>
    /// Downloads the announcement for the active track. It does nothing while no version info has
    /// been parsed, and only logs when the url is empty, keeping any earlier text. A failed
    /// download sets the text to empty. Unlike the version download, the url is used as given.
    /// </summary>
    public static IEnumerable GetAnnouncementByUrl()
    {
        bool previewSwitch = GetPreviewSwitch();
        VersionParam param = null;
        param = previewSwitch ? m_previewVersionParam : m_normalVersionParam;

        if (param == null)
            yield break;

        string url = param.announcementUrl;

        if (url == null || url.Length == 0)
        {
            Debug.LogWarning("Announcement url is empty.");
            yield break;
        }

        WebClientWithTimeout webClient = new WebClientWithTimeout();
        webClient.Timeout = 30000;        

        DownloadState downloadState = new DownloadState();
        webClient.DownloadDataCompleted += (sender, arg) => {
            if (arg.Cancelled)
            {
                downloadState.cancel = true;
            }
            else if (arg.Error != null)
            {
                downloadState.exception = arg.Error;
            }
            else
            {
                downloadState.result = arg.Result;
            }

            downloadState.done = true;
        };
        webClient.DownloadDataAsync(new Uri(url));

        while (!downloadState.done)
        {
            yield return null;
        }

        if (!downloadState.cancel && downloadState.exception == null)
        {
            m_strAnnouncement = Encoding.UTF8.GetString(downloadState.result);
        }
        else
        {
            m_strAnnouncement = string.Empty;
            Debug.LogWarning("Failed to download announcement file: " + url);
            if (downloadState.exception != null)
            {
                Debug.LogWarning(downloadState.exception.ToString());
            }
        }
    }

    public static VersionParam NormalVersionParam
    {
        get { return m_normalVersionParam; }
    }

    public static VersionParam PreviewVersionParam
    {
        get { return m_previewVersionParam; }
    }   

    public static string StrAnnouncement
    {
        get { return m_strAnnouncement == null ? string.Empty : m_strAnnouncement; }
    }

    /// <summary>
    /// Builds a VersionParam from one version node. The value attribute and the update and
    /// description children are required, and a missing one throws for UpdateVersionInfo to report.
    /// The compatible_version attribute must exist, but a non-numeric value leaves
    /// compatibleVersion at 0, which always lets the user decline. A missing update url becomes
    /// empty, a missing md5 stays null, and a missing announcement child gives an empty url.
    /// </summary>
    private static VersionParam parseVersionXml(SecurityElement verNode)
    {
        VersionParam param = new VersionParam();
        param.newestVersion = Convert.ToInt32(verNode.Attributes["value"].ToString());
        int.TryParse(verNode.Attributes["compatible_version"].ToString(), out param.compatibleVersion);
        param.minimumResourceVersion = verNode.Attributes["minimum_resource_version"].ToString();
        param.updateMethod = verNode.SearchForChildByTag("update").Attributes["method"].ToString();
        string url = string.Empty;
        if (verNode.SearchForChildByTag("update").Attributes.Contains("url"))
        {
            url = verNode.SearchForChildByTag("update").Attributes["url"].ToString();
        }
        param.updateUrl = url;
        if (verNode.SearchForChildByTag("update").Attributes.Contains("md5"))
        {
            param.updateMd5 = verNode.SearchForChildByTag("update").Attributes["md5"].ToString();
        }
        param.newestVersionShowName = verNode.SearchForChildByTag("description").Attributes["name"].ToString();
        param.newestVersionContent = verNode.SearchForChildByTag("description").Attributes["content"].ToString();
        if (verNode.SearchForChildByTag("announcement") != null)
        {
            param.announcementUrl = verNode.SearchForChildByTag("announcement").Attributes["url"].ToString();
        }
        else
        {
            param.announcementUrl = string.Empty;
        }
        return param;
    }

    /// <summary>
    /// Dispatches on the update method text. install runs InstallCoroutine; open_url opens
    /// updateUrl and then holds on a waiting message; msg shows updateUrl itself as the message
    /// text and holds. yyb and pop_yyb delegate to ProgramUpdateYYB, and any other method throws on
    /// enumeration.
    /// </summary>
    private static IEnumerable UpdateProgram(VersionParam versionParam, UIPanelUpdate updatePanel, ReturnTuple<ProgramsUpdateRetcode> result)
    {
        result.value_0 = ProgramsUpdateRetcode.NotSuccess;
        string method = versionParam.updateMethod;
        if (method == "install")
        {
            foreach (var ret in InstallCoroutine(versionParam, updatePanel, result))
            {
                yield return ret;
            }
        }
        else if (method == "open_url")
        {
            OpenUrl(versionParam.updateUrl);
            StringTable stringTable = PatcherSpace.GameUpdateManager.Instance.StringTable;
            foreach (var ret in UpdateMessageBox.Pop(stringTable["waiting for finish update"], UpdateMessageBox.MessageBoxType.None))
            {
                yield return ret;
            }
            yield return new WaitForSeconds(float.MaxValue);
        }
        else if (method == "yyb")
        {
            foreach (var ret in ProgramUpdateYYB.UpdateCoroutine(versionParam, updatePanel, result))
            {
                yield return ret;
            }
        }
        else if (method == "pop_yyb")
        {
            foreach (var ret in ProgramUpdateYYB.PopYYBCoroutine(versionParam, updatePanel, result))
            {
                yield return ret;
            }
        }
        else if (method == "msg")
        {
            foreach (var ret in UpdateMessageBox.Pop(versionParam.updateUrl, UpdateMessageBox.MessageBoxType.None))
            {
                yield return ret;
            }
            yield return new WaitForSeconds(float.MaxValue);
        }
        else
        {
            throw new System.Exception("unsupported program_update method: " + method);
        }
    }

    static void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    static string FormatFileSize(long size)
    {
        string[] units = { "B", "KB", "MB", "GB" };
        double dSize = size;
        int unitIndex;
        // Divides by 1024 until the value drops below 1024 or the last unit is reached. Example:
        // 1536 gives "1.5 KB", and 2 TB stays in GB as "2048.0 GB".
        for (unitIndex = 0; dSize >= 1024 && (unitIndex + 1) < units.Length; ++unitIndex, dSize /= 1024) ;
        return string.Format("{0:0.0} {1}", dSize, units[unitIndex]);
    }

    
    /// <summary>
    /// Installs the new program through Launcher, which is only allowed on the Windows player,
    /// Windows editor and Android. The launcher is configured with the target version, pack url,
    /// md5 and temp folder, then started. Progress and status are copied to the panel every frame
    /// until it has reported not-busy on two frames, which need not be consecutive. The final error
    /// code then decides the outcome.
    /// </summary>
    static IEnumerable InstallCoroutine(VersionParam versionParam, UIPanelUpdate updatePanel, ReturnTuple<ProgramsUpdateRetcode> result)
    {
        result.value_0 = ProgramsUpdateRetcode.NotSuccess;
        StringTable stringTable = PatcherSpace.GameUpdateManager.Instance.StringTable;
        // 检查是否可以升级
        if (Application.platform != RuntimePlatform.WindowsPlayer
            && Application.platform != RuntimePlatform.Android
            && Application.platform != RuntimePlatform.WindowsEditor)
        {
            updatePanel.sub_statusText.text = stringTable["auto update not supported"];
            foreach (var ret in UpdateMessageBox.Pop(stringTable["auto update not supported, please update manually"], UpdateMessageBox.MessageBoxType.OK))
            {
                yield return ret;
            }
            result.value_0 = ProgramsUpdateRetcode.Fail;
            yield break;
        }
        
        
        // Lets one frame render the cleared panel before the launcher starts.
        yield return null;

        LauncherConfig launcher_config;
        launcher_config.resourcePath = EntryPointParam.AssetsPath;
        launcher_config.stringTable = stringTable;
        launcher_config.targetVersion = versionParam.newestVersion;
        launcher_config.packAddress = versionParam.updateUrl;
        launcher_config.packMd5 = versionParam.updateMd5;
        launcher_config.tempDir = makeLauncherTempDir();

        Launcher launcher = Launcher.instance();
        launcher.init(launcher_config);

        launcher.startInstall((Exception ex) => {
            Debug.LogException(ex);
        });

        int toFinish = 2; // wait 2 frame before show UI
        while (toFinish > 0)
        {
            if (!launcher.isBusy())
            {
                toFinish--;
            }

            updatePanel.sub_progress.value = (float)launcher.getTotalProgress();
            updatePanel.sub_statusText.text = launcher.getStatusText();
            long totalUpdateSize = launcher.getUpdateTotalSize();
            if (totalUpdateSize > 0)
            {
                // Shows downloaded and total size. Example: 10 MB total at progress 0.25 gives
                // "2.5 MB/10.0 MB".
                updatePanel.sub_progressText.text = FormatFileSize((long)(totalUpdateSize * launcher.getTotalProgress())) + "/" + FormatFileSize(totalUpdateSize);
            }
            else
            {
                updatePanel.sub_progressText.text = string.Empty;
            }

            yield return null;
        }

        Launcher.ErrorCode errorCode = launcher.getErrorCode();
        bool bSuccess = (errorCode == Launcher.ErrorCode.OK);

        // Success is set before the error code is examined. On the Windows player an OK result
        // quits the game so the new program can take over, while the editor and Android hold on a
        // waiting message; the Fail and NoSpace branches show their message and then hold the
        // coroutine indefinitely.
        result.value_0 = ProgramsUpdateRetcode.Success;
        if (errorCode == Launcher.ErrorCode.OK)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                EntryPoint.ExitGame();
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                foreach(var ret in UpdateMessageBox.Pop(GameUpdateManager.Instance.GetString("waiting for finish install"), UpdateMessageBox.MessageBoxType.None))
                {
                    yield return ret;
                }
                yield return new WaitForSeconds(float.MaxValue);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                foreach(var ret in UpdateMessageBox.Pop(GameUpdateManager.Instance.GetString("waiting for finish install"), UpdateMessageBox.MessageBoxType.None))
                {
                    yield return ret;
                }
                yield return new WaitForSeconds(float.MaxValue);
            }
        }
        else if (errorCode == Launcher.ErrorCode.Fail)
        {
            foreach (var ret in UpdateMessageBox.Pop(GameUpdateManager.Instance.GetString("update failed"), UpdateMessageBox.MessageBoxType.None))
            {
                yield return ret;
            }
            yield return new WaitForSeconds(float.MaxValue);
        }
        else if (errorCode == Launcher.ErrorCode.NoSpace)
        {
            foreach (var ret in UpdateMessageBox.Pop(GameUpdateManager.Instance.GetString("no disk space"), UpdateMessageBox.MessageBoxType.None))
            {
                yield return ret;
            }
            yield return new WaitForSeconds(float.MaxValue);
        }
    }
}
