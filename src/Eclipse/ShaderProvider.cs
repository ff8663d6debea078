using UnityEngine;
namespace Eclipse
{
    /// <summary>
    /// Finds the Eclipse shaders by name.
    /// </summary>
    public class ShaderProvider
    {
        private static readonly ShaderProvider _instance = new ShaderProvider();

        public static ShaderProvider Instance
        {
            get
            {
                return _instance;
            }
        }

        public Shader this[EclipseShader shader]
        {
            get
            {
                // Looks the shader up on every access. Shader.Find gives null when no shader by
                // that name exists.
                return Shader.Find("Hidden/Eclipse/" + shader);
            }
        }
    }
}
