// Stand-in for UnityStandardAssets.CinematicEffects.WokBloom, a bloom image effect of Unity's Cinematic Effects:
// nothing is rendered; the component keeps its settings, and Blend moves currentSettings from settingsA to
// settingsB over the given time (the LUT of settingsB fades in through lutTexture2/lutBlend).
using UnityEngine;

namespace UnityStandardAssets.CinematicEffects
{
    public class WokBloom : MonoBehaviour
    {
        public class WokBloomSettings
        {
            public bool enableColorCC;
            public bool enableBloom;
            public Texture2D lutTexture;
            public float lutAmount;
            public float sunRate;
            public float sunIntensity;
            public float sunThresholdLinear;
            public float sunSoftKnee;
            public float sunRangeThresholdLow;
            public float sunRangeThresholdHi;
            public float bloomIntensity;
            public float bloomThresholdLinear;
            public float bloomSoftKnee;
            public float blurPixel;
            public float edgeFadeWidth;
            public float blurStepA;
            public float blurStepB;

            public static WokBloomSettings defaultSettings
            {
                get { return new WokBloomSettings(); }
            }

            public static WokBloomSettings Lerp(WokBloomSettings a, WokBloomSettings b, float f)
            {
                WokBloomSettings s = (WokBloomSettings)(f < 1f ? a : b).MemberwiseClone();
                s.lutAmount = Mathf.Lerp(a.lutAmount, b.lutAmount, f);
                s.sunRate = Mathf.Lerp(a.sunRate, b.sunRate, f);
                s.sunIntensity = Mathf.Lerp(a.sunIntensity, b.sunIntensity, f);
                s.sunThresholdLinear = Mathf.Lerp(a.sunThresholdLinear, b.sunThresholdLinear, f);
                s.sunSoftKnee = Mathf.Lerp(a.sunSoftKnee, b.sunSoftKnee, f);
                s.sunRangeThresholdLow = Mathf.Lerp(a.sunRangeThresholdLow, b.sunRangeThresholdLow, f);
                s.sunRangeThresholdHi = Mathf.Lerp(a.sunRangeThresholdHi, b.sunRangeThresholdHi, f);
                s.bloomIntensity = Mathf.Lerp(a.bloomIntensity, b.bloomIntensity, f);
                s.bloomThresholdLinear = Mathf.Lerp(a.bloomThresholdLinear, b.bloomThresholdLinear, f);
                s.bloomSoftKnee = Mathf.Lerp(a.bloomSoftKnee, b.bloomSoftKnee, f);
                s.blurPixel = Mathf.Lerp(a.blurPixel, b.blurPixel, f);
                s.edgeFadeWidth = Mathf.Lerp(a.edgeFadeWidth, b.edgeFadeWidth, f);
                s.blurStepA = Mathf.Lerp(a.blurStepA, b.blurStepA, f);
                s.blurStepB = Mathf.Lerp(a.blurStepB, b.blurStepB, f);
                return s;
            }
        }

        public static int maxBufferCount;

        public Shader shader;
        public Material material;
        public WokBloomSettings currentSettings;
        public WokBloomSettings settingsA;
        public WokBloomSettings settingsB;
        public Light sunLight;
        public Shader bloomShader;
        public Texture2D lutTexture2;
        public float lutBlend;
        public RenderTextureFormat rtFormat;
        public bool showDebugParameters;
        public bool debugPass;
        public int stopIndex;

        private float blendTime = -1f;
        private float blendElapsed;
        private bool blendScaled;

        public Camera cam
        {
            get { return GetComponent<Camera>(); }
        }

        public void Blend(float time, bool useScaleTime)
        {
            blendTime = time;
            blendElapsed = 0f;
            blendScaled = useScaleTime;
            Step(0f);
        }

        void Update()
        {
            if (blendTime >= 0f)
            {
                Step(blendScaled ? Time.deltaTime : Time.unscaledDeltaTime);
            }
        }

        private void Step(float dt)
        {
            if (settingsA == null || settingsB == null)
            {
                blendTime = -1f;
                return;
            }
            blendElapsed += dt;
            float f = blendTime > 0f ? Mathf.Clamp01(blendElapsed / blendTime) : 1f;
            currentSettings = WokBloomSettings.Lerp(settingsA, settingsB, f);
            lutTexture2 = settingsB.lutTexture;
            lutBlend = f;
            if (f >= 1f)
            {
                blendTime = -1f;
            }
        }
    }
}
