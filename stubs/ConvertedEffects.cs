// Stand-ins for Unity's image effects as Eclipse converted them. They are renderers and are not
// rebuilt: each holds only the public fields that src/Eclipse writes, and draws nothing.
using UnityEngine;

namespace Eclipse
{
	public enum Dof34QualitySetting
	{
		BackgroundAndForeground
	}

	public class ConvertedAmbientObscurance : CameraEffectBase
	{
		public Shader aoShader;
		public float intensity;
		public float radius;
		public int blurIterations;
		public float blurFilterDistance;
		public int downsample;
		public Texture2D rand;
	}

	public class ConvertedAntialiasingAsPostEffect : CameraEffectBase
	{
		public Shader shaderFXAAIII;
		public float edgeThresholdMin;
		public float edgeThreshold;
		public float edgeSharpness;
	}

	public class ConvertedBloom : CameraEffectBase
	{
		public Shader lensFlareShader;
		public Shader screenBlendShader;
		public Shader blurAndFlaresShader;
		public Shader brightPassFilterShader;
		public float bloomIntensity;
		public float bloomThreshhold;
		public int bloomBlurIterations;
		public float sepBlurSpread;
	}

	public class ConvertedVignetting : CameraEffectBase
	{
		public Shader vignetteShader;
		public Shader separableBlurShader;
		public Shader chromAberrationShader;
		public float chromaticAberration;
		public float intensity;
		public float blur;
		public float blurDistance;
	}

	public class ConvertedDepthOfField : CameraEffectBase
	{
		public Shader dofBlurShader;
		public Shader dofShader;
		public Shader bokehShader;
		public Texture2D bokehTexture;
		public Dof34QualitySetting quality;
		public float focalPoint;
		public float focalSize;
	}

	public class ConvertedFisheye : CameraEffectBase
	{
		public Shader fishEyeShader;
		public float strengthX;
		public float strengthY;
	}
}
