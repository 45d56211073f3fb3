using UnityEngine;

/// <summary>
/// Switches a Standard-shader material's rendering mode from code, as the mode menu of its
/// Inspector does.
/// </summary>
public static class StandardShaderUtils
{
    /// <summary>
    /// Numbered as the shader's _Mode property counts its modes.
    /// </summary>
    public enum BlendMode
    {
        Cutout = 1
    }

    /// <summary>
    /// Cutout: pixels whose alpha is under the cutoff are dropped, the rest are drawn opaque.
    /// </summary>
    public static void ChangeRenderMode(Material standardShaderMaterial, BlendMode blendMode)
    {
        standardShaderMaterial.SetFloat("_Mode", (float)blendMode);
        standardShaderMaterial.EnableKeyword("_ALPHATEST_ON");
    }
}
