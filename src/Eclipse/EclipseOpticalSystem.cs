using UnityEngine;
using P31;
namespace Eclipse
{
    /// <summary>
    /// The camera's lens, read by EclipseDepthOfField. Lengths are in millimetres.
    /// </summary>
    [System.Serializable]
    public class EclipseOpticalSystem : MonoBehaviour
    {
        [BindProperty("FocalLength")]
        [SerializeField]
        protected float _focalLength = 50f;

        public float FocalLength
        {
            get
            {
                return _focalLength;
            }
            set
            {
                _focalLength = value;
            }
        }

        [BindProperty("FNumber")]
        [SerializeField]
        protected float _fNumber = 2f;

        public float FNumber
        {
            get
            {
                return _fNumber;
            }
            set
            {
                _fNumber = value;
            }
        }

        /// <summary>
        /// With 50 mm at f/2 this puts the hyperfocal distance at 50²/(2×0.03)+50, about 41717 mm.
        /// </summary>
        [BindProperty("CircleOfConfusionDiameter")]
        [SerializeField]
        protected float _circleOfConfusionDiameter = 0.03f;

        public float CircleOfConfusionDiameter
        {
            get
            {
                return _circleOfConfusionDiameter;
            }
            set
            {
                _circleOfConfusionDiameter = value;
            }
        }

        /// <summary>
        /// With the defaults the blur limits come out near 4469 and 5674 mm. Past the hyperfocal
        /// distance the far limit is float.MaxValue.
        /// </summary>
        [BindProperty("FocusDistance")]
        [SerializeField]
        protected float _focusDistance = 5000f;

        public float FocusDistance
        {
            get
            {
                return _focusDistance;
            }
            set
            {
                _focusDistance = value;
            }
        }
    }
}
