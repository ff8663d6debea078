/*
 * Tests the Eclipse image effects and the atmosphere viewer by adding each component to a fresh
 * camera object, optionally sending it Start, and reading back its public fields after setting
 * properties. Shader fields are compared by reference with what ShaderProvider.Instance returns.
 * Property setters are checked for which ones clamp and which store values as given. The
 * atmosphere test assigns Time.time directly and reads a private material through reflection to
 * follow the crossfade.
 */
using System.Reflection;
using Eclipse;
using UnityEngine;
using Xunit;

public class EclipseTests
{
	/// <summary>
	/// Assigns the shader field in its constructor, before Start runs, so the test can check that
	/// Start keeps a shader that is already set instead of replacing it with the provided one.
	/// </summary>
	class StoredShaderObscurance : EclipseAmbientObscurance
	{
		public StoredShaderObscurance()
		{
			_ambientObscuranceShader = Shader.Find("Stored");
		}
	}

	/// <summary>
	/// Each call makes a new object, so tests never share components. Start is not sent, which lets
	/// a caller set fields before it runs.
	/// </summary>
	static T AddToCamera<T>() where T : Component
	{
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		return camera.AddComponent<T>();
	}

	/// <summary>
	/// Sends Start by message, as the engine does before the first frame, so defaults and provided
	/// shaders are in place before the assertions.
	/// </summary>
	static T Started<T>() where T : Component
	{
		T effect = AddToCamera<T>();
		effect.gameObject.SendMessage("Start");
		return effect;
	}

	/// <summary>
	/// The expected value for the shader assertions, compared by reference rather than by equality.
	/// </summary>
	static Shader Provided(EclipseShader shader)
	{
		return ShaderProvider.Instance[shader];
	}

	[Fact]
	public void AmbientObscuranceHoldsPresetsAndRanges()
	{
		EclipseAmbientObscurance ao = Started<EclipseAmbientObscurance>();
		Assert.Same(Provided(EclipseShader.ScreenSpaceAmbientObscurance), ao.aoShader);
		// Boxed as objects because the expected defaults mix float and int fields.
		Assert.Equal(new object[] { 0.5f, 0.2f, 1, 1.25f }, new object[] { ao.intensity, ao.radius, ao.blurIterations, ao.blurFilterDistance });
		Assert.Same(Shader.Find("Stored"), Started<StoredShaderObscurance>().aoShader);

		// Each preset writes both blurIterations and downsample: Low gives 0 and 1, High gives 3
		// and 0, Medium gives 1 and 0.
		ao.Quality = EclipseAmbientObscurance.QualityPreset.Low;
		Assert.Equal(new[] { 0, 1 }, new[] { ao.blurIterations, ao.downsample });
		Assert.Equal(EclipseAmbientObscurance.QualityPreset.Low, ao.Quality);
		ao.Quality = EclipseAmbientObscurance.QualityPreset.High;
		Assert.Equal(new[] { 3, 0 }, new[] { ao.blurIterations, ao.downsample });
		ao.Quality = EclipseAmbientObscurance.QualityPreset.Medium;
		Assert.Equal(new[] { 1, 0 }, new[] { ao.blurIterations, ao.downsample });
		Assert.Equal(EclipseAmbientObscurance.QualityPreset.Medium, ao.Quality);
		// Changing either field through its property after a preset makes Quality report Custom,
		// even though it started from Medium.
		ao.BlurIterations = 2;
		Assert.Equal(EclipseAmbientObscurance.QualityPreset.Custom, ao.Quality);
		ao.Quality = EclipseAmbientObscurance.QualityPreset.Medium;
		ao.Downsample = 1;
		Assert.Equal(EclipseAmbientObscurance.QualityPreset.Custom, ao.Quality);

		// These setters clamp: 5 is stored as 3, 0 is raised to 0.1, and -1 is raised to 0.
		ao.Intensity = 5f;
		ao.Radius = 0f;
		ao.BlurFilterDistance = -1f;
		Assert.Equal(new[] { 3f, 0.1f, 0f }, new[] { ao.intensity, ao.radius, ao.blurFilterDistance });
	}

	[Fact]
	public void AntialiasingPassesThresholdsUnclamped()
	{
		EclipseAntialiasing aa = Started<EclipseAntialiasing>();
		Assert.Same(Provided(EclipseShader.FXAA3Console), aa.shaderFXAAIII);
		Assert.Equal(0.05f, aa.edgeThresholdMin);
		// Unlike the other effects, these setters store out-of-range values unchanged.
		aa.EdgeMinThreshold = -1f;
		aa.EdgeThreshold = 9f;
		aa.EdgeSharpness = 100f;
		Assert.Equal(new[] { -1f, 9f, 100f }, new[] { aa.edgeThresholdMin, aa.edgeThreshold, aa.edgeSharpness });
	}

	[Fact]
	public void BloomHoldsItsRanges()
	{
		EclipseBloom bloom = Started<EclipseBloom>();
		Assert.Equal(new[] { Provided(EclipseShader.LensFlareCreate), Provided(EclipseShader.BlendForBloom), Provided(EclipseShader.BlurAndFlares), Provided(EclipseShader.BrightPassFilter) },
			new[] { bloom.lensFlareShader, bloom.screenBlendShader, bloom.blurAndFlaresShader, bloom.brightPassFilterShader });
		// Threshold -1 is stored as -0.05 and 10 as 4. BlurIterations 0 is raised to 1 and 9
		// lowered to 4. SampleDistance has no clamp here.
		bloom.Threshold = -1f;
		Assert.Equal(-0.05f, bloom.bloomThreshhold);
		bloom.Threshold = 10f;
		Assert.Equal(4f, bloom.bloomThreshhold);
		bloom.BlurIterations = 0;
		Assert.Equal(1, bloom.bloomBlurIterations);
		bloom.BlurIterations = 9;
		Assert.Equal(4, bloom.bloomBlurIterations);
		bloom.SampleDistance = 3f;
		Assert.Equal(3f, bloom.sepBlurSpread);
	}

	[Fact]
	public void ChromaticAberrationLeavesOnlyTheAberration()
	{
		// Added without Start so that the fields can be set first. Start then zeroes intensity,
		// blur and blurDistance but keeps the value the Intensity property wrote into
		// chromaticAberration.
		EclipseChromaticAberration effect = AddToCamera<EclipseChromaticAberration>();
		effect.intensity = effect.blur = effect.blurDistance = 1f;
		effect.Intensity = 0.7f;
		effect.gameObject.SendMessage("Start");
		Assert.Equal(new[] { 0f, 0f, 0f, 0.7f }, new[] { effect.intensity, effect.blur, effect.blurDistance, effect.chromaticAberration });
		Assert.Same(Provided(EclipseShader.ChromaticAberration), effect.chromAberrationShader);
	}

	[Fact]
	public void DepthOfFieldFocusesFromTheOpticalSystem()
	{
		// The optical system and the depth of field share one object. The blur limits with the
		// system's defaults fall near 4469 and 5674, and Update stores their midpoint as
		// focalPoint and their difference as focalSize.
		GameObject camera = new GameObject("Camera");
		EclipseOpticalSystem system = camera.AddComponent<EclipseOpticalSystem>();
		EclipseDepthOfField dof = camera.AddComponent<EclipseDepthOfField>();
		float near, far;
		dof.CalculateBlurLimits(out near, out far);
		Assert.InRange(near, 4468f, 4470f);
		Assert.InRange(far, 5673f, 5675f);
		camera.SendMessage("Update");
		Assert.Equal((near + far) / 2f, dof.focalPoint);
		Assert.Equal(far - near, dof.focalSize);

		// A distant focus gives an unbounded far limit of float.MaxValue.
		system.FocusDistance = 50000f;
		dof.CalculateBlurLimits(out near, out far);
		Assert.Equal(float.MaxValue, far);

		// A depth of field with no optical system on its object reports the widest limits,
		// float.Epsilon to float.MaxValue.
		AddToCamera<EclipseDepthOfField>().CalculateBlurLimits(out near, out far);
		Assert.Equal(new[] { float.Epsilon, float.MaxValue }, new[] { near, far });
	}

	[Fact]
	public void FisheyeStrengthSetsBothAxesUnclamped()
	{
		EclipseFisheye fisheye = Started<EclipseFisheye>();
		Assert.Same(Provided(EclipseShader.FisheyeShader), fisheye.fishEyeShader);
		Assert.Equal(new[] { 0.05f, 0.05f }, new[] { fisheye.strengthX, fisheye.strengthY });
		// Strength writes both axes, and neither axis setter clamps.
		fisheye.Strength = 2f;
		Assert.Equal(new[] { 2f, 2f }, new[] { fisheye.strengthX, fisheye.strengthY });
		fisheye.StrengthX = -1f;
		fisheye.StrengthY = 3f;
		Assert.Equal(new[] { -1f, 3f }, new[] { fisheye.strengthX, fisheye.strengthY });
	}

	/// <summary>
	/// Each call makes its own texture, so the two volumes can be told apart by reference. The
	/// 2-second delay sets the fade rate traced below.
	/// </summary>
	static EclipseAtmosphereVolume Volume()
	{
		EclipseAtmosphereVolume volume = new GameObject("Volume").AddComponent<EclipseAtmosphereVolume>();
		volume.Atmosphere = new Texture2D(1024, 32, TextureFormat.ARGB32, false);
		volume.InterpolationDelay = 2f;
		return volume;
	}

	[Fact]
	public void AtmosphereViewerFadesToTheLatestVolume()
	{
		EclipseAtmosphereViewer viewer = AddToCamera<EclipseAtmosphereViewer>();
		Assert.Equal(new Color(1f, 0f, 2 / 31f), viewer.DefaultAtmosphere.GetPixel(95, 0));
		// The crossfade material is private, so reflection reads it. Before any volume is entered,
		// its next texture is the default atmosphere.
		Material crossfade = (Material)typeof(EclipseAtmosphereViewer).GetField("_atmosphereInterpMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
		Assert.Same(viewer.DefaultAtmosphere, crossfade.GetTexture("_NextTex"));

		EclipseAtmosphereVolume first = Volume();
		EclipseAtmosphereVolume second = Volume();
		// Entered at time 10 with a 2-second delay, the fade at 10.5 is 0.5 / 2 = 0.25, and Apply
		// returns true. At 13 the fade would be 3 / 2 = 1.5, but it is held at 1.
		Time.time = 10f;
		viewer.EnterVolume(first);
		Assert.Same(first.Atmosphere, crossfade.GetTexture("_NextTex"));
		Time.time = 10.5f;
		Assert.True(viewer.Apply(null, null));
		Assert.Equal(0.25f, crossfade.GetFloat("_NextAlpha"));
		Time.time = 13f;
		viewer.Apply(null, null);
		Assert.Equal(1f, crossfade.GetFloat("_NextAlpha"));

		// The latest volume entered wins. Once it is exited, the target returns to the volume
		// still entered, and once that is exited too, it returns to the default.
		viewer.EnterVolume(second);
		Assert.Same(second.Atmosphere, crossfade.GetTexture("_NextTex"));
		viewer.ExitVolume(second);
		viewer.EnterVolume(null);
		Assert.Same(first.Atmosphere, crossfade.GetTexture("_NextTex"));
		viewer.ExitVolume(first);
		Assert.Same(viewer.DefaultAtmosphere, crossfade.GetTexture("_NextTex"));
	}
}
