/*
 * Drives an inherited bloom effect from four serialized, inspector-bound settings. Each property
 * setter forwards its value to an inherited field when CoreValidator reports a change. Start
 * resolves four shaders through CheckShader, copies every setting with SynchronizeSettings and
 * only then calls base.Start.
 */
using UnityEngine;
using P31;
using Lorrorio.Data;
namespace Eclipse
{
    [ExecuteInEditMode]
    [AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Bloom")]
    [System.Serializable]
    public class EclipseBloom : ConvertedBloom
    {

        [SerializeField]
        [HideInInspector]
        protected Shader _lensFlareShader;

        [SerializeField]
        [HideInInspector]
        protected Shader _screenBlendShader;

        [SerializeField]
        [HideInInspector]
        protected Shader _blurAndFlaresShader;

        [SerializeField]
        [HideInInspector]
        protected Shader _brightPassFilterShader;

        [BindProperty("Intensity")]
        [SerializeField]
        protected float _intensity = 0.5f;

        public float Intensity
        {
            get { return _intensity; }
            set
            {
                // Intensity has no range attribute and no clamp, so any different value is passed
                // on.
                if( CoreValidator.Different( ref _intensity, value))
                {
                    bloomIntensity = _intensity;
                }
            }
        }

        [RangeAttribute( -0.05f, 4.0f)]
        [BindProperty("Threshold")]
        [SerializeField]
        protected float _threshold = 0.5f;

        public float Threshold
        {
            get { return _threshold; }
            set
            {
                // Uses the same bounds as the Range attribute. bloomThreshhold is written from the
                // stored field rather than from value, so it receives whatever Clamp stored.
                if(CoreValidator.Clamp(ref _threshold, value, -0.05f, 4.0f))
                {
                    bloomThreshhold = _threshold;
                }
            }
        }

        [BindProperty("BlurIterations")]
        [SerializeField]
        [RangeAttribute(1, 4)]
        protected int _blurIterations = 2;

        public int BlurIterations
        {
            get
            {
                return _blurIterations;
            }
            set
            {
                // The bounds 1 to 4 match the Range attribute, so the inspector slider and this
                // setter agree.
                if (CoreValidator.Clamp(ref _blurIterations, value, 1, 4))
                {
                    bloomBlurIterations = _blurIterations;
                }
            }
        }

        [RangeAttribute(0.1f, 10.0f)]
        [BindProperty("SampleDistance")]
        [SerializeField]
        protected float _sampleDistance = 2.5f;

        public float SampleDistance
        {
            get
            {
                return _sampleDistance;
            }
            set
            {
                if (CoreValidator.Clamp(ref _sampleDistance, value, 0.1f, 10.0f))
                {
                    // The sample distance is stored under the inherited name sepBlurSpread.
                    sepBlurSpread = _sampleDistance;
                }
            }
        }

        protected override void Start()
        {
            // Each inherited shader slot gets the CheckShader result for its hidden serialized
            // field and the matching ShaderProvider entry. The four calls do not depend on one
            // another.
            lensFlareShader = CheckShader(ref _lensFlareShader, ShaderProvider.Instance[EclipseShader.LensFlareCreate]);
            screenBlendShader = CheckShader(ref _screenBlendShader, ShaderProvider.Instance[EclipseShader.BlendForBloom]);
            blurAndFlaresShader = CheckShader(ref _blurAndFlaresShader, ShaderProvider.Instance[EclipseShader.BlurAndFlares]);
            brightPassFilterShader = CheckShader(ref _brightPassFilterShader, ShaderProvider.Instance[EclipseShader.BrightPassFilter]);
            SynchronizeSettings();
            base.Start();
        }

        /// <summary>
        /// An unconditional copy used by Start, so values deserialized straight into the fields
        /// reach the inherited effect even though no setter ran.
        /// </summary>
        protected override void SynchronizeSettings()
        {
            bloomIntensity = _intensity;
            bloomThreshhold = _threshold;
            bloomBlurIterations = _blurIterations;
            sepBlurSpread = _sampleDistance;
        }
    }
}
