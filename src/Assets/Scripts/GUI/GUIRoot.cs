/*
 * Builds a 2D UI hierarchy on first use and hands out the cached parts: a root object carrying
 * UIRoot and UIPanel, and a child orthographic Camera carrying UICamera. Each getter calls
 * PreCreate first, so any getter can be the first call.
 */
using UnityEngine;

#region 2D world
public class GUIRoot
{    
	private static GameObject m_uiRootObj = null;
	private static UIRoot m_uiRoot = null;
	
	private static GameObject m_cameraObj = null;
	private static Camera m_camera = null;
	
	private static UICamera m_uiCamera = null;

	private static void PreCreate() {
		// m_uiRoot is set only after everything else is built, so it acts as the built flag.
		if (m_uiRoot == null) 
		{
			int layer_gui2d = LayerMask.NameToLayer("UI");

            m_uiRootObj = new GameObject("UI Root(2D)");
			m_uiRootObj.layer = layer_gui2d;
			
			UIRoot root = m_uiRootObj.AddComponent<UIRoot>();
			root.scalingStyle = UIRoot.Scaling.FixedSize;
			// A 4:3 screen such as 1024x768 (1.33) gets a height of 768, while a wide one such as
			// 1136x640 (1.78) gets 640.
			if((double)Screen.width / (double)Screen.height < 1.49)
			{
				root.manualHeight = 768;
			}
			else
			{
				root.manualHeight = 640;
			}
			
			m_cameraObj = new GameObject("Camera");
			m_cameraObj.transform.parent = m_uiRootObj.transform;
			m_camera = m_cameraObj.AddComponent<Camera>();
			float minDepth = 1.0f * -1;
			m_cameraObj.layer = layer_gui2d;
			// This works out to a depth of 0.
			m_camera.depth = minDepth + 1;
			m_camera.backgroundColor = Color.black;
		    // The camera renders only objects on the UI layer.
		    m_camera.cullingMask = 1 << layer_gui2d;
		    m_camera.orthographicSize = 1.0f;
		    m_camera.orthographic = true;
		    m_camera.nearClipPlane = -2;
		    m_camera.farClipPlane = 2;
			m_uiCamera = m_cameraObj.AddComponent<UICamera>();
			
			// Create panel
			m_uiRootObj.AddComponent<UIPanel>();
			
			m_uiRoot = root;
		}
	}

    public static GameObject GetUIRootObj()
    {
        PreCreate();
        return m_uiRootObj;
    }

    public static UIRoot GetUIRoot()
    {
        PreCreate();
        return m_uiRoot;
    }

    public static GameObject GetCameraObj()
    {
        PreCreate();
        return m_cameraObj;
    }

    public static Camera GetCamera()
    {
        PreCreate();
        return m_camera;
    }

    public static UICamera GetUICamera()
    {
        PreCreate();
        return m_uiCamera;
    }
}
#endregion
