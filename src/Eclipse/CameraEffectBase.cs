using UnityEngine;
namespace Eclipse
{
    /// <summary>
    /// The base of every Eclipse camera effect.
    /// </summary>
    public class CameraEffectBase : MonoBehaviour
    {
        /// <summary>
        /// Gives false when nothing was applied.
        /// </summary>
        public virtual bool Apply(RenderTexture source, RenderTexture destination)
        {
            return false;
        }

        /// <summary>
        /// Unity calls this on a camera's effects. When Apply does nothing, the image passes through.
        /// </summary>
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (!Apply(source, destination))
            {
                Graphics.Blit(source, destination);
            }
        }

        protected virtual void Start()
        {
        }

        protected virtual void SynchronizeSettings()
        {
        }

        /// <summary>
        /// A shader already stored on the component is kept; otherwise the provided one is stored.
        /// </summary>
        protected Shader CheckShader(ref Shader stored, Shader provided)
        {
            if (stored == null)
            {
                stored = provided;
            }
            return stored;
        }
    }
}
