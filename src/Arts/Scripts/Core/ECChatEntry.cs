using UnityEngine;

// the chat's entry: pumps the voice chat's callbacks (GVoice.Update) once a frame
public class ECChatEntry : MonoBehaviour
{
    static ECChatEntry s_entry;

    public static void Init()
    {
        if (s_entry != null)
        {
            return;
        }
        GameObject go = new GameObject("ECChatEntry");
        DontDestroyOnLoad(go);
        s_entry = go.AddComponent<ECChatEntry>();
    }

    void Update()
    {
        GVoice.Update();
    }
}
