/*
 * Declares a callback that receives a Vector3 position.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/HUD Text 2")]
public delegate void OnEntryDisappear(Vector3 pos);
