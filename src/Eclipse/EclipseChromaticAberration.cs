/*
 * Reuses an inherited vignetting effect for chromatic aberration alone. Start resolves its three
 * shaders, copies the one serialized setting and zeroes the inherited intensity, blur and
 * blurDistance before base.Start.
 */
using UnityEngine;
using P31;
using Lorrorio.Data;
namespace Eclipse
{
	[ExecuteInEditMode]
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Chromatic Aberration")]
    [System.Serializable]
    public class EclipseChromaticAberration : ConvertedVignetting
    {

        [SerializeField] [HideInInspector]
        protected Shader _vignetteShader;

        [SerializeField] [HideInInspector]
        protected Shader _separableBlurShader;

        [SerializeField] [HideInInspector]
        protected Shader _chromaticAberrationShader;

        [BindProperty("Intensity")]
        [SerializeField]
        protected float _intensity = 0.2f;

        public float Intensity
        {
            get
            {
                return _intensity;
            }
            set
            {
                if (CoreValidator.Different(ref _intensity, value))
                {
                    // Intensity is unclamped and goes to the inherited chromaticAberration field.
                    chromaticAberration = _intensity;
                }
            }
        }


        protected override void Start()
        {
            vignetteShader = CheckShader(ref _vignetteShader, ShaderProvider.Instance[EclipseShader.Vignetting]);
            separableBlurShader = CheckShader(ref _separableBlurShader, ShaderProvider.Instance[EclipseShader.SeparableBlur]);
            chromAberrationShader = CheckShader(ref _chromaticAberrationShader, ShaderProvider.Instance[EclipseShader.ChromaticAberration]);
            SynchronizeSettings();
            // Zeroed after SynchronizeSettings on every Start, since this component keeps no
            // serialized copy of these three values.
            intensity = 0.0f;
            blur = 0.0f;
            blurDistance = 0.0f;
            base.Start();
        }

        /// <summary>
        /// Touches only chromaticAberration, so the zeroed values stay zero if this runs again.
        /// </summary>
        protected override void SynchronizeSettings()
        {
            chromaticAberration = _intensity;
        }
    }
}
