/*
 * Configures an inherited FXAA post effect from three serialized, inspector-bound edge settings.
 * Each property setter forwards its value to the inherited field when CoreValidator.Different
 * reports a change. At Start, SynchronizeSettings copies all three before base.Start runs.
 */
using UnityEngine;
using P31;
using Lorrorio.Data;
namespace Eclipse
{
    [ExecuteInEditMode]
    [AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Antialiasing")]
    [System.Serializable]
    public class EclipseAntialiasing : ConvertedAntialiasingAsPostEffect
    {

        [SerializeField]
        [HideInInspector]
        protected Shader _shaderFXAA3;

        [BindProperty("EdgeMinThreshold")]
        [SerializeField]
        protected float _edgeMinThreshold = 0.05f;

        public float EdgeMinThreshold
        {
            get
            {
                return _edgeMinThreshold;
            }
            set
            {
                // The edge values have no range check; only a change gates the copy into the
                // inherited field.
                if (CoreValidator.Different(ref _edgeMinThreshold, value))
                {
                    edgeThresholdMin = _edgeMinThreshold;
                }
            }
        }

        [SerializeField]
        [BindProperty("EdgeThreshold")]
        protected float _edgeThreshold = 0.2f;

        public float EdgeThreshold
        {
            get
            {
                return _edgeThreshold;
            }
            set
            {
                if (CoreValidator.Different(ref _edgeThreshold, value))
                {
                    edgeThreshold = _edgeThreshold;
                }
            }
        }

        [SerializeField]
        [BindProperty("EdgeSharpness")]
        protected float _edgeSharpness = 4.0f;

        public float EdgeSharpness
        {
            get
            {
                return _edgeSharpness;
            }
            set
            {
                if (CoreValidator.Different(ref _edgeSharpness, value))
                {
                    edgeSharpness = _edgeSharpness;
                }
            }
        }

        protected override void Start()
        {
            // The FXAA3Console shader from ShaderProvider is passed through CheckShader with the
            // hidden serialized field, and the result is handed to the inherited shaderFXAAIII.
            shaderFXAAIII = CheckShader(ref _shaderFXAA3, ShaderProvider.Instance[EclipseShader.FXAA3Console]);
            SynchronizeSettings();
            base.Start();
        }

        /// <summary>
        /// Called from Start, so the serialized edge values replace whatever the inherited fields
        /// hold before base.Start.
        /// </summary>
        protected override void SynchronizeSettings()
        {
            edgeThresholdMin = _edgeMinThreshold;
            edgeThreshold = _edgeThreshold;
            edgeSharpness = _edgeSharpness;
        }
    }
}
