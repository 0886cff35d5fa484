using System.Security;
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using PatcherSpace;

public class ProgramUpdateYYB : MonoBehaviour
{
    private enum TMAssistantDownloadSDKTaskState
    {
        DownloadSDKTaskState_WAITING = 1,
        DownloadSDKTaskState_DOWNLOADING,
        DownloadSDKTaskState_PAUSED,
        DownloadSDKTaskState_SUCCEED,
        DownloadSDKTaskState_FAILED,
        DownloadSDKTaskState_DELETE,
        ALREADY_INSTALLED = 0,
        UN_INSTALLED,
        LOWWER_VERSION_INSTALLED,
    }

    private enum TMSelfUpdateSDKUpdateInfo
    {
        //check status
        STATUS_OK = 0,
        STATUS_CHECKUPDATE_FAILURE,
        STATUS_CHECKUPDATE_RESPONSE_IS_NULL,

        //update method
        UpdateMethod_NoUpdate = 0,
        UpdateMethod_Normal,
        UpdateMethod_ByPatch,
    }

    private delegate void OnCheckNeedUpdateInfoDelegate(
            long newApkSize, string newFeature, long patchSize,
            int status, string updateDownloadUrl, int updateMethod);

    private delegate void OnDownloadAppProgressChangedDelegate(long receiveDataLen, long totalDataLen);

    private delegate void OnDownloadAppStateChangedDelegate(int state, int errorCode, string errorMsg);

    private delegate void OnDownloadYYBProgressChangedDelegate(string url, long receiveDataLen, long totalDataLen);

    private delegate void OnDownloadYYBStateChangedDelegate(string url, int state, int errorCode, string errorMsg);

    private static ProgramUpdateYYB ms_instance = null;
    private static bool ms_bInited = false;

    private OnCheckNeedUpdateInfoDelegate m_OnCheckNeedUpdateInfoEvent;
    private OnDownloadAppProgressChangedDelegate m_OnDownloadAppProgressChangedEvent;
    private OnDownloadAppStateChangedDelegate m_OnDownloadAppStateChangedEvent;
    private OnDownloadYYBProgressChangedDelegate m_OnDownloadYYBProgressChangedEvent;
    private OnDownloadYYBStateChangedDelegate m_OnDownloadYYBStateChangedEvent;

    public static ProgramUpdateYYB Instance
    {
        get
        {
            Init();

            return ms_instance;
        }
    }

    static void Init()
    {
        if (!ms_bInited)
        {
            ms_bInited = true;
            GameObject obj = new GameObject("ProgramUpdateYYB");
            ms_instance = obj.AddComponent<ProgramUpdateYYB>();
        }
    }

    public static void CheckNeedUpdate()
    {
        Init();

        Debug.Log("CheckNeedUpdate");
#if UNITY_ANDROID
        var jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
        jc.CallStatic("WGCheckNeedUpdate");
#endif
    }

    public static void StartCommonUpdate()
    {
        Init();

        Debug.Log("StartCommonUpdate");
#if UNITY_ANDROID
        var jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
        jc.CallStatic("WGStartSaveUpdate", false);
#endif
    }

    public static void StartSaveUpdate()
    {
        Init();

        Debug.Log("StartSaveUpdate");
#if UNITY_ANDROID
        var jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
        jc.CallStatic("WGStartSaveUpdate", true);
#endif
    }

    void OnCheckNeedUpdateInfo(string paramXml)
    {
        Debug.Log("OnCheckNeedUpdateInfo: " + paramXml);
        SecurityElement seRoot = SecurityXml.FromString(paramXml);
        long newApkSize = Convert.ToInt64(seRoot.SearchForChildByTag("newApkSize").Text);
        string newFeature = seRoot.SearchForChildByTag("newFeature").Text;
        long patchSize = Convert.ToInt64(seRoot.SearchForChildByTag("patchSize").Text);
        int status = Convert.ToInt32(seRoot.SearchForChildByTag("status").Text);
        string updateDownloadUrl = seRoot.SearchForChildByTag("updateDownloadUrl").Text;
        int updateMethod = Convert.ToInt32(seRoot.SearchForChildByTag("updateMethod").Text);

        if (m_OnCheckNeedUpdateInfoEvent != null)
        {
            m_OnCheckNeedUpdateInfoEvent(
                    newApkSize, newFeature, patchSize,
                    status, updateDownloadUrl, updateMethod);
        }
    }

    IEnumerable CheckNeedUpdateCoroutine(float timeout, ReturnTuple<bool, long, string, long, int, string, int> result)
    {

        result.value_0 = false;

        CheckNeedUpdate();

        bool bHasResult = false;
        m_OnCheckNeedUpdateInfoEvent = delegate(
                long newApkSize, string newFeature, long patchSize,
                int status, string updateDownloadUrl, int updateMethod)
                {
                    result.value_1 = newApkSize;
                    result.value_2 = newFeature;
                    result.value_3 = patchSize;
                    result.value_4 = status;
                    result.value_5 = updateDownloadUrl;
                    result.value_6 = updateMethod;

                    bHasResult = true;
                };

        float startTime = Time.realtimeSinceStartup;
        while (!bHasResult)
        {
            if (Time.realtimeSinceStartup - startTime > timeout)
            {
                m_OnCheckNeedUpdateInfoEvent = null;
                yield break;
            }

            yield return null;
        }

        result.value_0 = true;
    }

    void OnDownloadAppProgressChanged(string paramXml)
    {
        Debug.Log("OnDownloadAppProgressChanged: " + paramXml);
        SecurityElement seRoot = SecurityXml.FromString(paramXml);
        long receiveDataLen = Convert.ToInt64(seRoot.SearchForChildByTag("receiveDataLen").Text);
        long totalDataLen = Convert.ToInt64(seRoot.SearchForChildByTag("totalDataLen").Text);

        if (m_OnDownloadAppProgressChangedEvent != null)
        {
            m_OnDownloadAppProgressChangedEvent(receiveDataLen, totalDataLen);
        }
    }

    void OnDownloadAppStateChanged(string paramXml)
    {
        Debug.Log("OnDownloadAppStateChanged: " + paramXml);
        SecurityElement seRoot = SecurityXml.FromString(paramXml);
        int state = Convert.ToInt32(seRoot.SearchForChildByTag("state").Text);
        int errorCode = Convert.ToInt32(seRoot.SearchForChildByTag("errorCode").Text);
        string errorMsg = seRoot.SearchForChildByTag("errorMsg").Text;

        if (m_OnDownloadAppStateChangedEvent != null)
        {
            m_OnDownloadAppStateChangedEvent(state, errorCode, errorMsg);
        }
    }

    void OnDownloadYYBProgressChanged(string paramXml)
    {
        Debug.Log("OnDownloadYYBProgressChanged: " + paramXml);
        SecurityElement seRoot = SecurityXml.FromString(paramXml);
        string url = seRoot.SearchForChildByTag("url").Text;
        long receiveDataLen = Convert.ToInt64(seRoot.SearchForChildByTag("receiveDataLen").Text);
        long totalDataLen = Convert.ToInt64(seRoot.SearchForChildByTag("totalDataLen").Text);

        if (m_OnDownloadYYBProgressChangedEvent != null)
        {
            m_OnDownloadYYBProgressChangedEvent(url, receiveDataLen, totalDataLen);
        }
    }

    void OnDownloadYYBStateChanged(string paramXml)
    {
        Debug.Log("OnDownloadYYBStateChanged: " + paramXml);
        SecurityElement seRoot = SecurityXml.FromString(paramXml);
        string url = seRoot.SearchForChildByTag("url").Text;
        int state = Convert.ToInt32(seRoot.SearchForChildByTag("state").Text);
        int errorCode = Convert.ToInt32(seRoot.SearchForChildByTag("errorCode").Text);
        string errorMsg = seRoot.SearchForChildByTag("errorMsg").Text;

        if (m_OnDownloadYYBStateChangedEvent != null)
        {
            m_OnDownloadYYBStateChangedEvent(url, state, errorCode, errorMsg);
        }
    }

    public static IEnumerable UpdateCoroutine(
            ProgramUpdate.VersionParam versionParam,
            UIPanelUpdate updatePanel,
            ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
    {
        Debug.Log("UpdateCoroutine");
        var self = Instance;
        foreach (var item in self.UpdateCoroutineInner(versionParam, updatePanel, result))
        {
            yield return item;
        }
        self.CleanupCallbacks();
    }

    void CleanupCallbacks()
    {
        m_OnCheckNeedUpdateInfoEvent = null;
        m_OnDownloadAppProgressChangedEvent = null;
        m_OnDownloadAppStateChangedEvent = null;
        m_OnDownloadYYBProgressChangedEvent = null;
        m_OnDownloadYYBStateChangedEvent = null;
    }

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

    static string FormatProgressSize(long currentSize, long totalSize)
    {
        return FormatFileSize(currentSize) + "/" + FormatFileSize(totalSize);
    }

    IEnumerable UpdateCoroutineInner(
            ProgramUpdate.VersionParam versionParam,
            UIPanelUpdate updatePanel,
            ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
    {
        result.value_0 = ProgramUpdate.ProgramsUpdateRetcode.NotSuccess;

        var stringTable = GameUpdateManager.Instance.StringTable;

        var checkNeedUpdateResult = new ReturnTuple<bool, long, string, long, int, string, int>();
        foreach (var item in CheckNeedUpdateCoroutine(10.0f, checkNeedUpdateResult))
        {
            yield return item;
        }
        if (!checkNeedUpdateResult.value_0)
        {
            Debug.LogWarning("CheckNeedUpdate timeout");
            foreach (var item in UpdateMessageBox.Pop(
                GameUpdateManager.Instance.GetString("update failed"),
                UpdateMessageBox.MessageBoxType.None))
            {
                yield return item;
            }
            yield return new WaitForSeconds(float.MaxValue);
        }

        Debug.Log("CheckNeedUpdate success");

        int updateMethod = checkNeedUpdateResult.value_6;
        if (updateMethod == (int)TMSelfUpdateSDKUpdateInfo.UpdateMethod_NoUpdate)
        {
            Debug.LogWarning("No Update Available");
            foreach (var item in UpdateMessageBox.Pop(
                GameUpdateManager.Instance.GetString("no update available"),
                UpdateMessageBox.MessageBoxType.None))
            {
                yield return item;
            }
            yield return new WaitForSeconds(float.MaxValue);
        }

        var chooseYYBUpdateStyleResult = new ReturnTuple<UpdateChooseBox.YYBUpdateStyle>();
        foreach (var item in UpdateChooseBox.ChooseYYBUpdateStyle(chooseYYBUpdateStyleResult))
        {
            yield return item;
        }

        if (chooseYYBUpdateStyleResult.value_0 == UpdateChooseBox.YYBUpdateStyle.InGame)
        {
            var confirmWirelessDownloadingResult = new ReturnTuple<bool>();
            foreach (var item in GameUpdateManager.Instance.ConfirmWirelessDownloading(confirmWirelessDownloadingResult))
            {
                yield return item;
            }
            if (!confirmWirelessDownloadingResult.value_0)
            {
                result.value_0 = ProgramUpdate.ProgramsUpdateRetcode.Fail;
                yield break;
            }
        }
        if (chooseYYBUpdateStyleResult.value_0 == UpdateChooseBox.YYBUpdateStyle.PopYYB)
        {
            StartSaveUpdate();
        }
        else if (chooseYYBUpdateStyleResult.value_0 == UpdateChooseBox.YYBUpdateStyle.InGame)
        {
            StartCommonUpdate();
        }
        else
        {
            result.value_0 = ProgramUpdate.ProgramsUpdateRetcode.Fail;
            yield break;
        }

        foreach (var item in ShowProgressCoroutine(versionParam, updatePanel, result))
        {
            yield return item;
        }
    }

    IEnumerable ShowProgressCoroutine(
            ProgramUpdate.VersionParam versionParam,
            UIPanelUpdate updatePanel,
            ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
    {
        updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("preparing to update");

        bool bFailed = false;
        string failMsg = string.Empty;
        m_OnDownloadAppStateChangedEvent = delegate(int state, int errorCode, string errorMsg)
                {
                    if (state == (int)TMAssistantDownloadSDKTaskState.DownloadSDKTaskState_FAILED)
                    {
                        Debug.LogWarning(string.Format("DownloadApp failed, state={0}, errorCode={1}, errorMsg={2}",
                            state, errorCode, errorMsg));
                        CleanupCallbacks();
                        failMsg = string.Format(GameUpdateManager.Instance.GetString("download error: {0}"), errorMsg);
                        bFailed = true;
                    }
                    else if (state == (int)TMAssistantDownloadSDKTaskState.DownloadSDKTaskState_SUCCEED)
                    {
                        updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("waiting for finish install");
                        updatePanel.sub_progress.value = 1.0f;
                        updatePanel.sub_progressText.text = string.Empty;
                    }
                };

        m_OnDownloadAppProgressChangedEvent = delegate(long receiveDataLen, long totalDataLen)
                {
                    updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("downloading installer");
                    updatePanel.sub_progress.value = ((float)receiveDataLen) / Math.Max((float)totalDataLen, 1.0f);
                    updatePanel.sub_progressText.text = FormatProgressSize(receiveDataLen, totalDataLen);
                };

        m_OnDownloadYYBStateChangedEvent = delegate(string url, int state, int errorCode, string errorMsg)
                {
                    if (state == (int)TMAssistantDownloadSDKTaskState.DownloadSDKTaskState_FAILED)
                    {
                        Debug.LogWarning(string.Format("DownloadYYB failed, state={0}, errorCode={1}, errorMsg={2}",
                            state, errorCode, errorMsg));
                        CleanupCallbacks();
                        failMsg = string.Format(GameUpdateManager.Instance.GetString("download error: {0}"), errorMsg);
                        bFailed = true;
                    }
                    else if (state == (int)TMAssistantDownloadSDKTaskState.DownloadSDKTaskState_SUCCEED)
                    {
                        updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("waiting for finish install");
                        updatePanel.sub_progress.value = 1.0f;
                        updatePanel.sub_progressText.text = string.Empty;
                    }
                };

        m_OnDownloadYYBProgressChangedEvent = delegate(string url, long receiveDataLen, long totalDataLen)
                {
                    updatePanel.sub_statusText.text = GameUpdateManager.Instance.GetString("downloading yyb");
                    updatePanel.sub_progress.value = ((float)receiveDataLen) / Math.Max((float)totalDataLen, 1.0f);
                    updatePanel.sub_progressText.text = FormatProgressSize(receiveDataLen, totalDataLen);
                };

        while (!bFailed)
        {
            yield return null;
        }

        foreach (var item in UpdateMessageBox.Pop(
            !string.IsNullOrEmpty(failMsg) ? failMsg : GameUpdateManager.Instance.GetString("update failed"),
            UpdateMessageBox.MessageBoxType.None
        ))
        {
            yield return item;
        }

        yield return new WaitForSeconds(float.MaxValue);
    }

    public static IEnumerable PopYYBCoroutine(
            ProgramUpdate.VersionParam versionParam,
            UIPanelUpdate updatePanel,
            ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
    {
        Debug.Log("PopYYBCoroutine");
        var self = Instance;
        foreach (var item in self.PopYYBCoroutineInner(versionParam, updatePanel, result))
        {
            yield return item;
        }
        self.CleanupCallbacks();
    }

    IEnumerable PopYYBCoroutineInner(
            ProgramUpdate.VersionParam versionParam,
            UIPanelUpdate updatePanel,
            ReturnTuple<ProgramUpdate.ProgramsUpdateRetcode> result)
    {
        result.value_0 = ProgramUpdate.ProgramsUpdateRetcode.NotSuccess;

        StartSaveUpdate();

        foreach (var item in ShowProgressCoroutine(versionParam, updatePanel, result))
        {
            yield return item;
        }
    }
}
