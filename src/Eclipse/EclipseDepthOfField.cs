/*
 * Sets the inherited depth-of-field focus every frame from the optical parameters of an
 * EclipseOpticalSystem on the same object. CalculateBlurLimits derives the near and far limits of
 * acceptable sharpness with hyperfocal-distance formulas. Update then centres focalPoint between
 * those limits and sets focalSize to their span.
 */
using UnityEngine;
using P31;
namespace Eclipse
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(EclipseOpticalSystem))]
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Depth of Field")]
    [System.Serializable]
    public class EclipseDepthOfField : ConvertedDepthOfField
    {
        [SerializeField]
        [HideInInspector]
        protected Shader _blurShader;

        [SerializeField]
        [HideInInspector]
        protected Shader _dofShader;

        [SerializeField]
        [HideInInspector]
        protected Shader _bokehShader;

        [SerializeField]
        [HideInInspector]
        protected Texture2D _bokehTexture;

        protected override void Start()
        {
            dofBlurShader = CheckShader(ref _blurShader, ShaderProvider.Instance[EclipseShader.DepthOfFieldBlur]);
            dofShader = CheckShader(ref _dofShader, ShaderProvider.Instance[EclipseShader.DepthOfField]);
            bokehShader = CheckShader(ref _bokehShader, ShaderProvider.Instance[EclipseShader.DepthOfFieldBokeh]);
            SynchronizeSettings();
            // quality is forced to BackgroundAndForeground on every Start, after the settings are
            // synchronised.
            quality = Dof34QualitySetting.BackgroundAndForeground;
            base.Start();
        }

        protected override void SynchronizeSettings()
        {
            bokehTexture = _bokehTexture;
        }

        protected virtual void Update()
        {
            float near;
            float far;
            CalculateBlurLimits(out near, out far);
            // Worked example with focal length 0.05, f-number 2 and circle of confusion 0.00003: a
            // focus distance of 10 gives near about 8.07 and far about 13.14. That makes
            // focalPoint about 10.60 and focalSize about 5.07.
            focalPoint = (near + far) / 2f;
            focalSize = Mathf.Max(far - near, 0);
        }

        /// <summary>
        /// Without an EclipseOpticalSystem, the limits stay at float.Epsilon and float.MaxValue.
        /// </summary>
        public void CalculateBlurLimits(out float near, out float far)
        {
            near = float.Epsilon;
            far = float.MaxValue;
            EclipseOpticalSystem system = GetComponent<EclipseOpticalSystem>();
            if (system != null)
            {
                // Hyperfocal distance H = f²/(N·c) + f, all in the units of the optical system.
                // With focus distance s, near = s(H − f)/(H + s − 2f) and far = s(H − f)/(H − s).
                float hyperfocalDistance = (system.FocalLength * system.FocalLength) / (system.FNumber * system.CircleOfConfusionDiameter) + system.FocalLength;
                float numerator = system.FocusDistance * (hyperfocalDistance - system.FocalLength);
                float denominator = hyperfocalDistance + system.FocusDistance - 2f * system.FocalLength;
                // A zero denominator is resolved by the sign of the numerator: a positive
                // numerator puts the near limit at float.MaxValue, otherwise near is 0.
                if (denominator == 0f)
                {
                    if (numerator > 0f)
                    {
                        near = float.MaxValue;
                    }
                    else
                    {
                        near = 0f;
                    }
                }
                else
                {
                    near = numerator / denominator;
                }
                numerator = system.FocusDistance * (hyperfocalDistance - system.FocalLength);
                // Past the hyperfocal distance this turns negative: everything to infinity is sharp,
                // so it is taken as the zero denominator is.
                denominator = hyperfocalDistance - system.FocusDistance;
                if (denominator <= 0f)
                {
                    if (numerator > 0f)
                    {
                        far = float.MaxValue;
                    }
                    else
                    {
                        far = 0f;
                    }
                }
                else
                {
                    far = numerator / denominator;
                }
            }
        }
    }
}
