namespace Eclipse
{
    /// <summary>
    /// Member names form the shader path after "Hidden/Eclipse/", so renaming one changes which
    /// shader is found.
    /// </summary>
    public enum EclipseShader
    {
        ScreenSpaceAmbientObscurance,
        FXAA3Console,
        Crossfade,
        ToneMapping,
        LensFlareCreate,
        BlendForBloom,
        BlurAndFlares,
        BrightPassFilter,
        Vignetting,
        SeparableBlur,
        ChromaticAberration,
        DepthOfFieldBlur,
        DepthOfField,
        DepthOfFieldBokeh,
        FisheyeShader
    }
}
