/*
 * Feeds an inherited fisheye effect separate horizontal and vertical strengths, each forwarded
 * from its setter when CoreValidator.Different reports a change. The Strength property sets both
 * axes at once through those setters. Start resolves the shader and copies both axes before
 * base.Start.
 */
using UnityEngine;
using Lorrorio.Data;
using P31;
namespace Eclipse
{
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Fisheye")]
	[ExecuteInEditMode]
    [System.Serializable]
    public class EclipseFisheye : ConvertedFisheye
    {
        [HideInInspector]
        [SerializeField]
        protected Shader _fishEyeShader;

        public Shader FishEyeShader
        {
            get
            {
                return _fishEyeShader;
            }
            set
            {
                // A different shader is forwarded at once, but Start assigns fishEyeShader from
                // CheckShader regardless of this value.
                if (CoreValidator.Different(ref _fishEyeShader, value))
                {
                    fishEyeShader = _fishEyeShader;
                }
            }
        }

        [BindProperty("Strength")]
        [SerializeField]
        [RangeAttribute(0f,1.5f)]
        private float _strength = 0.0f;

        public float Strength
        {
            get
            {
                // The getter reports the horizontal strength, not _strength, so it reflects later
                // StrengthX changes.
                return _strengthX;
            }
            set
            {
                // Both axes go through their own setters, so each inherited field updates only if
                // its own axis changes. _strength itself is not pushed anywhere.
                if (_strength != value)
                {
                    _strength = value;
                    StrengthX = value;
                    StrengthY = value;
                }
            }
        }

        [SerializeField]
        [RangeAttribute(0f, 1.5f)]
        [BindProperty("StrengthX")]
        protected float _strengthX = 0.05f;

        public float StrengthX
        {
            get
            {
                return _strengthX;
            }
            set
            {
                if (CoreValidator.Different(ref _strengthX, value))
                {
                    strengthX = _strengthX;
                }
            }
        }

        [SerializeField]
        [RangeAttribute(0f,1.5f)][BindProperty("StrengthY")]
        protected float _strengthY = 0.05f;

        public float StrengthY
        {
            get
            {
                return _strengthY;
            }
            set
            {
                if (CoreValidator.Different(ref _strengthY, value))
                {
                    strengthY = _strengthY;
                }
            }
        }

        protected override void Start()
        {
            fishEyeShader = CheckShader(ref _fishEyeShader, ShaderProvider.Instance[EclipseShader.FisheyeShader]);
            SynchronizeSettings();
            base.Start();
        }

        /// <summary>
        /// Only the two axis fields are copied; the serialized _strength plays no part at Start.
        /// </summary>
        protected override void SynchronizeSettings()
        {
            strengthX = _strengthX;
            strengthY = _strengthY;
        }
    }
}
