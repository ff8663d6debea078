/*
 * Runs the camera image through a tone-mapping material whose _ToneMap texture crossfades whenever
 * the set of atmosphere volumes changes. Volumes are kept in entry order. The most recently
 * entered one supplies the target texture and fade time, and DefaultAtmosphere is used when none
 * remain. Each change snapshots the current blend into _sourceAtmosphere. Every Apply call then
 * blends that snapshot toward the target into _interpAtmosphere, which feeds the tone-mapping pass
 * over the frame.
 */
using UnityEngine;
using System.Collections.Generic;
using P31;
namespace Eclipse
{
    [RequireComponent(typeof(Camera))]
    [System.Serializable]
    public class EclipseAtmosphereViewer : CameraEffectBase
    {

        [BindProperty("DefaultAtmosphere")]
        [SerializeField]
        private Texture2D _defaultAtmosphere;

        public Texture2D DefaultAtmosphere
        {
            get
            {
                return _defaultAtmosphere;
            }
            set {
                _defaultAtmosphere = value;
            }
        }

        private RenderTexture _sourceAtmosphere;
        private RenderTexture _interpAtmosphere;

        private Texture2D _targetAtmosphere;

        private Material _atmosphereInterpMaterial;
        private Material _atmosphereApplyMaterial;

        private float _interpolationDelay;
        private float _interpolationStartTime;
        private float _interpolationEndTime;

        /// <summary>
        /// Guards Initialize, so the materials and render textures are created once per component
        /// and not on every OnEnable.
        /// </summary>
        private bool _initialized = false;

        private List<EclipseAtmosphereVolume> _volumes = new List<EclipseAtmosphereVolume>();

        private void Initialize()
        {
            if (!_initialized)
            {
				if(DefaultAtmosphere == null)
				{
					DefaultAtmosphere = GenerateDefaultAtmosphere();
				}

                _atmosphereInterpMaterial = new Material(ShaderProvider.Instance[EclipseShader.Crossfade]);
                // HideAndDontSave keeps these runtime objects out of the hierarchy and out of
                // saved scenes.
                _atmosphereInterpMaterial.hideFlags = HideFlags.HideAndDontSave;
                _atmosphereApplyMaterial = new Material(ShaderProvider.Instance[EclipseShader.ToneMapping]);
                _atmosphereApplyMaterial.hideFlags = HideFlags.HideAndDontSave;

                _sourceAtmosphere = new RenderTexture(1024, 32, 0, RenderTextureFormat.ARGB32);
                _sourceAtmosphere.hideFlags = HideFlags.HideAndDontSave;
                _interpAtmosphere = new RenderTexture(1024, 32, 0, RenderTextureFormat.ARGB32);
                _interpAtmosphere.hideFlags = HideFlags.HideAndDontSave;

                _initialized = true;
            }
        }

        void OnEnable()
        {
            Initialize();
            // Seeds the blend with the default, so the first SetupAtmosphere snapshots a defined
            // strip rather than an uninitialised render texture.
            Graphics.Blit(DefaultAtmosphere, _interpAtmosphere);
            SetupAtmosphere();
        }

        public void EnterVolume(EclipseAtmosphereVolume volume)
        {
            if (volume != null)
            {
                // Duplicates are kept, and List.Remove drops only one occurrence, so a volume
                // entered twice must exit twice before it stops counting.
                _volumes.Add(volume);
                SetupAtmosphere();
            }
        }

        public void ExitVolume(EclipseAtmosphereVolume volume)
        {
            if (volume != null)
            {
                _volumes.Remove(volume);
                SetupAtmosphere();
            }
        }

        public Texture2D GenerateDefaultAtmosphere()
        {
            var tex = new Texture2D(1024, 32, TextureFormat.ARGB32, false);
            for (int ci = 0; ci < 32; ci++)
            {
                for (int ri = 0; ri < 32; ri++)
                {
                    for (int bi = 0; bi < 32; bi++)
                    {
                        // Red steps along x inside each 32-texel slice, blue chooses the slice,
                        // and green follows y. For example, ci = 5, ri = 2, bi = 3 gives texel
                        // (101, 2) with colour (5/31, 2/31, 3/31).
                        var xi = bi * 32 + ci;
                        var yi = ri;
                        var color = new Color((ci / 31.0f), (ri / 31.0f), (bi / 31.0f));
                        tex.SetPixel(xi, yi, color);
                    }
                }
            }
            tex.Apply();
            return tex;
        }

        private void SetupAtmosphere()
        {
            // While the component is disabled nothing changes; OnEnable runs this again to pick up
            // the current volumes.
            if (enabled)
            {
                if (_volumes.Count > 0)
                {
                    EclipseAtmosphereVolume v = _volumes[_volumes.Count - 1];
                    _targetAtmosphere = v.Atmosphere;
                    _interpolationDelay = v.InterpolationDelay;
                }
                else
                {
                    // With no volumes the previous delay is kept, so leaving the last volume fades
                    // back over the most recently used InterpolationDelay (zero before any
                    // volume).
                    _targetAtmosphere = DefaultAtmosphere;
                }


                _atmosphereInterpMaterial.mainTexture = _sourceAtmosphere;
                _atmosphereInterpMaterial.SetTexture("_NextTex", _targetAtmosphere);
                _interpolationStartTime = Time.time;
                _interpolationEndTime = _interpolationStartTime + _interpolationDelay;
                // Copying the blend shown so far makes it the fade's starting point, so a change
                // mid-fade continues from the current look instead of jumping.
                Graphics.Blit(_interpAtmosphere, _sourceAtmosphere);
            }
        }

        public override bool Apply(RenderTexture source, RenderTexture destination)
        {
            float alpha = 1.0f;

            // Before the end time, alpha is the elapsed fraction: a delay of 2 started at 10 gives
            // 0.5 at 11. With a zero delay the end equals the start, so this test fails, alpha
            // stays 1 and no division by zero occurs.
            if (Time.time < _interpolationEndTime)
            {
                alpha = (Time.time - _interpolationStartTime) / _interpolationDelay;
            }

            _atmosphereInterpMaterial.SetFloat("_NextAlpha", alpha);

            Graphics.Blit(_sourceAtmosphere, _interpAtmosphere, _atmosphereInterpMaterial);
            _atmosphereApplyMaterial.SetTexture("_ToneMap", _interpAtmosphere);
            Graphics.Blit(source, destination, _atmosphereApplyMaterial);

            return true;
        }
    }
}
