using System;

namespace LuaInterface
{
    // the enums that the bindings take as numbers, each a global table of name = value:
    // KeyCode.Escape, UIWidget_Pivot.Center, AnimationOrTween_Direction.Forward
    public class LuaEnum
    {
        static readonly Type[] enums =
        {
            typeof(UnityEngine.AnimationBlendMode),
            typeof(UnityEngine.AnimationCullingType),
            typeof(UnityEngine.AnimationPlayMode),
            typeof(UnityEngine.AudioRolloffMode),
            typeof(UnityEngine.AudioVelocityUpdateMode),
            typeof(UnityEngine.CameraClearFlags),
            typeof(UnityEngine.DepthTextureMode),
            typeof(UnityEngine.FFTWindow),
            typeof(UnityEngine.FogMode),
            typeof(UnityEngine.FontStyle),
            typeof(UnityEngine.IMECompositionMode),
            typeof(UnityEngine.KeyCode),
            typeof(UnityEngine.MeshTopology),
            typeof(UnityEngine.ParticleSystemRenderMode),
            typeof(UnityEngine.PlayMode),
            typeof(UnityEngine.PrimitiveType),
            typeof(UnityEngine.QueueMode),
            typeof(UnityEngine.RenderTextureFormat),
            typeof(UnityEngine.RenderTextureReadWrite),
            typeof(UnityEngine.RenderingPath),
            typeof(UnityEngine.ScreenOrientation),
            typeof(UnityEngine.SendMessageOptions),
            typeof(UnityEngine.SkinQuality),
            typeof(UnityEngine.Space),
            typeof(UnityEngine.TexGenMode),
            typeof(UnityEngine.TextureFormat),
            typeof(UnityEngine.ThreadPriority),
            typeof(UnityEngine.TransparencySortMode),
            typeof(UnityEngine.UserAuthorization),
            typeof(UnityEngine.WrapMode),
            typeof(AnimationOrTween.Direction),
            typeof(AnimationOrTween.DisableCondition),
            typeof(AnimationOrTween.EnableCondition),
            typeof(AnimationOrTween.Trigger),
            typeof(NGUIHTML.AutoScrollType),
            typeof(NGUIText.Alignment),
            typeof(NGUIText.SymbolStyle),
            typeof(PropertyBinding.Direction),
            typeof(PropertyBinding.UpdateCondition),
            typeof(UIAnchor.Side),
            typeof(UIBoundsAnchor.Side),
            typeof(UIButtonColor.State),
            typeof(UIButtonMessage.Trigger),
            typeof(UICamera.ControlScheme),
            typeof(UICamera.EventType),
            typeof(UIDragDropItem.Restriction),
            typeof(UIDragObject.DragEffect),
            typeof(UIDrawCall.Clipping),
            typeof(UIInput.InputType),
            typeof(UIInput.KeyboardType),
            typeof(UIInput.OnReturnKey),
            typeof(UIInput.Validation),
            typeof(UILabel.Crispness),
            typeof(UILabel.Effect),
            typeof(UILabel.Overflow),
            typeof(UIList.Direction),
            typeof(UIPanel.RenderQueue),
            typeof(UIPopupList.Position),
            typeof(UIProgressBar.FillDirection),
            typeof(UIRect.AnchorUpdate),
            typeof(UIRoot.Scaling),
            typeof(UIScrollView.DragEffect),
            typeof(UIScrollView.Movement),
            typeof(UIScrollView.ShowCondition),
            typeof(UIStretch.Style),
            typeof(UITable.Direction),
            typeof(UITable.Sorting),
            typeof(UITextList.Style),
            typeof(UITweener.Method),
            typeof(UITweener.Style),
            typeof(UIWidget.AspectRatioSource),
            typeof(UIWidget.Pivot),
            typeof(ECReturnComponent.TargetType),
            typeof(EXP_ATTACK_TYPE),
            typeof(e_ChangeSelfPos_Type),
            typeof(e_Ctrl_Arg),
            typeof(e_Ctrl_Type),
            typeof(e_Perform_Type),
            typeof(e_Perform_Type2),
            typeof(e_SkillMoveJumpInfo_Type),
            typeof(e_Skill_Type)
        };

        public static void Register(IntPtr L)
        {
            foreach (Type t in enums)
            {
                LuaDLL.lua_newtable(L);
                Array values = Enum.GetValues(t);
                string[] names = Enum.GetNames(t);
                for (int i = 0; i < names.Length; i++)
                {
                    LuaDLL.lua_pushnumber(L, Convert.ToDouble(values.GetValue(i)));
                    LuaDLL.lua_setfield(L, -2, names[i]);
                }
                string name = t.Name;
                if (t.DeclaringType != null)
                {
                    name = t.DeclaringType.Name + "_" + name;
                }
                else if (t.Namespace != null && t.Namespace != "UnityEngine")
                {
                    name = t.Namespace + "_" + name;
                }
                LuaDLL.lua_setglobal(L, name);
            }
        }
    }
}
