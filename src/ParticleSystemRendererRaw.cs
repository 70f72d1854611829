/*
 * Stores renderer settings as enums and converts them into a Unity render mode and an integer
 * material index.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleSystemRendererRaw : ModuleBase {
    public RenderMode _Mode = RenderMode.Billboard;
    public MaterialPreset _Material = MaterialPreset.TransparentAlpha;
    public float _LengthScale =  2f;

    public enum RenderMode {
        Billboard = 0,
        StretchedBillboard = 1,
        HorizontalBillboard = 2,
        VerticalBillboard = 3
    }
    public enum MaterialPreset {
        TransparentAlpha = 0,
        TransparentAdditive = 1,
        Opaque = 2,
        SquareTransparentAlpha = 3,
        SquareTransparentAdditive = 4,
        SquareOpaque = 5,
        TriangleTransparentAlpha = 6,
        TriangleTransparentAdditive = 7,
        TriangleOpaque = 8,
        LineTransparentAlpha = 9,
        LineTransparentAdditive = 10,
        LineOpaque = 11
    }

    /// <summary>
    /// The cast goes by number, which relies on these four values matching
    /// ParticleSystemRenderMode's Billboard, Stretch, HorizontalBillboard and VerticalBillboard at
    /// 0 to 3.
    /// </summary>
    public ParticleSystemRenderMode getPSRenderMode() {
        return (ParticleSystemRenderMode)_Mode;
    }
    /// <summary>
    /// Returns the declared number, so TransparentAdditive gives 1, and renumbering MaterialPreset
    /// shifts every index.
    /// </summary>
    public int getMaterialIndex() {
        return (int)_Material;
    }
}
