using UnityEngine;
using P31;
namespace Eclipse
{
    /// <summary>
    /// A region whose colour grading the EclipseAtmosphereViewer fades to on entering.
    /// </summary>
    [System.Serializable]
    public class EclipseAtmosphereVolume : MonoBehaviour
    {
        [BindProperty("Atmosphere")]
        [SerializeField]
        protected Texture2D _atmosphere;

        public Texture2D Atmosphere
        {
            get
            {
                return _atmosphere;
            }
            set
            {
                _atmosphere = value;
            }
        }

        /// <summary>
        /// Seconds the viewer takes to fade in this volume's atmosphere: with 2, the alpha is 0.25
        /// half a second after entering.
        /// </summary>
        [BindProperty("InterpolationDelay")]
        [SerializeField]
        protected float _interpolationDelay;

        public float InterpolationDelay
        {
            get
            {
                return _interpolationDelay;
            }
            set
            {
                _interpolationDelay = value;
            }
        }
    }
}
