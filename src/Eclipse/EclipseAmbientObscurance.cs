/*
 * Wraps an inherited ambient-obscurance effect. It keeps its own serialized, inspector-bound copy
 * of each setting and pushes each one into the matching inherited lowercase field. Property
 * setters forward a value only when CoreValidator reports a change, while SynchronizeSettings
 * copies every field at once, and Start calls it before base.Start. A Quality preset writes
 * BlurIterations and Downsample together, and setting either of those by hand marks the preset as
 * Custom.
 */
using UnityEngine;
using Lorrorio.Data;
using P31;
namespace Eclipse
{
    [ExecuteInEditMode]
    [AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Ambient Obscurance")]
    [System.Serializable]
    public class EclipseAmbientObscurance : ConvertedAmbientObscurance
    {

        [HideInInspector]
        [SerializeField]
        protected Shader _ambientObscuranceShader;

        public enum QualityPreset
        {
            High,
            Medium,
            Low,
            Custom
        }

        [SerializeField]
        [BindProperty("Quality")]
        protected QualityPreset _quality;

        /// <summary>
        /// Raised only while the Quality setter applies a preset, so a re-entrant set of Quality
        /// during that time is ignored.
        /// </summary>
        private bool _applyingPreset;

        public QualityPreset Quality
        {
            get
            {
                return _quality;
            }
            set
            {
                // Setting the current preset again does nothing. For High the trace is
                // BlurIterations = 3 and Downsample = 0. Custom writes no values and only records
                // the choice.
                if (_quality != value && !_applyingPreset)
                {
                    _applyingPreset = true;
                    switch (value)
                    {
                        case QualityPreset.High:
                            BlurIterations = 3;
                            Downsample = 0;
                            break;
                        case QualityPreset.Medium:
                            BlurIterations = 1;
                            Downsample = 0;
                            break;
                        case QualityPreset.Low:
                            BlurIterations = 0;
                            Downsample = 1;
                            break;
                    }
                    // Assigned after the preset values because the BlurIterations and Downsample
                    // setters switch _quality to Custom whenever they accept a change; storing it
                    // here restores the chosen preset.
                    _quality = value;
                    _applyingPreset = false;
                }
            }
        }

        #region Advanced Settings

        [RangeAttribute(0.0f, 3.0f)]
        [BindProperty("Intensity")]
        [SerializeField]
        protected float _intensity = 0.5f;

        public float Intensity
        {
            get
            {
                return _intensity;
            }
            set
            {
                // CoreValidator.Clamp gets the same bounds as the Range attribute. The inherited
                // intensity is updated from the stored field only when Clamp returns true, so an
                // unchanged value is not pushed again.
                if (CoreValidator.Clamp(ref _intensity, value, 0.0f, 3.0f))
                {
                    intensity = _intensity;
                }
            }
        }

        [RangeAttribute(0.1f, 3.0f)][SerializeField]
        [BindProperty("Radius")]
        protected float _radius = 0.2f;

        public float Radius
        {
            get
            {
                return _radius;
            }
            set
            {
                if (CoreValidator.Clamp(ref _radius, value, 0.1f, 3.0f))
                {
                    radius = _radius;
                }
            }
        }

        [SerializeField]
        [RangeAttribute(0, 5.0f)][BindProperty("BlurFilterDistance")]
        protected float _blurFilterDistance = 1.25f;

        public float BlurFilterDistance
        {
            get
            {
                return _blurFilterDistance;
            }
            set
            {
                if (CoreValidator.Clamp(ref _blurFilterDistance, value, 0, 5.0f))
                {
                    blurFilterDistance = _blurFilterDistance;
                }
            }
        }

        [QuickEditorHeader("Advanced Settings")]
        [BindProperty("BlurIterations")]
        [RangeAttribute(0, 3)]
        [SerializeField]
        protected int _blurIterations = 1;

        public int BlurIterations
        {
            get
            {
                return _blurIterations;
            }
            set
            {
                if ( CoreValidator.Clamp(ref _blurIterations, value, 0, 3))
                {
                    // Any accepted manual change detaches the component from its preset. When the
                    // Quality setter is the caller, it overwrites this Custom afterwards.
                    _quality = QualityPreset.Custom;
                    blurIterations = _blurIterations;
                }
            }
        }

        [QuickEditorHeader("Advanced Settings")]
        [BindProperty("Downsample")]
        [SerializeField]
        [Range(0, 1)]
        protected int _downsample;

        public int Downsample
        {
            get 
            {
                return _downsample;
            }
            set 
            {
                if (CoreValidator.Clamp(ref _downsample, value, 0, 1))
                {
                    _quality = QualityPreset.Custom;
                    downsample = _downsample;
                }
            }
        }

        [BindProperty("Rand")]
        [SerializeField]
        protected Texture2D _rand;

        public Texture2D Rand
        {
            get
            {
                return _rand;
            }
            set
            {
                if (CoreValidator.Different(ref _rand, value))
                {
                    rand = _rand;
                }
            }
        }

        #endregion

        protected override void Start()
        {
            // The hidden serialized shader field and the shader registered with ShaderProvider
            // both go to CheckShader, and its result becomes the inherited aoShader.
            aoShader = CheckShader(ref _ambientObscuranceShader, ShaderProvider.Instance[EclipseShader.ScreenSpaceAmbientObscurance]);
            // Settings are copied before base.Start, so the base class starts from the serialized
            // values.
            SynchronizeSettings();
            base.Start();
        }

        /// <summary>
        /// Copies every serialized setting unconditionally, unlike the setters. Values written
        /// straight into the fields, as by deserialization, therefore still reach the inherited
        /// effect.
        /// </summary>
        protected override void SynchronizeSettings()
        {
            intensity = _intensity;
            radius = _radius;
            blurIterations = _blurIterations;
            blurFilterDistance = _blurFilterDistance;
            downsample = _downsample;
            rand = _rand;
        }
    }
}
