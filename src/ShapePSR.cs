/*
 * Holds emission shape settings and translates its own shape enum into Unity's
 * ParticleSystemShapeType.
 */
using System;
using UnityEngine;

[Serializable]
public class ShapePSR : ModuleBase {
    public ShapeTypeRaw _ShapeTypeRaw = ShapeTypeRaw.Sphere;
    public float _Angle = 25;
    public float _Radius = 1;
    public Vector3 _Rotation = Vector3.zero;

    public enum ShapeTypeRaw {
        Sphere,
        Hemisphere,
        Cone,
        Box,
        Rectangle
    }
    
    /// <summary>
    /// Matches case by case instead of casting because Unity's enum numbers differ from these. Any
    /// unlisted value, such as an out-of-range cast integer, falls back to Sphere.
    /// </summary>
    public ParticleSystemShapeType getPSShapeType() {
        switch (_ShapeTypeRaw) {
            case ShapeTypeRaw.Sphere: return ParticleSystemShapeType.Sphere;
            case ShapeTypeRaw.Hemisphere: return ParticleSystemShapeType.Hemisphere;
            case ShapeTypeRaw.Cone: return ParticleSystemShapeType.Cone;
            case ShapeTypeRaw.Box: return ParticleSystemShapeType.Box;
            case ShapeTypeRaw.Rectangle: return ParticleSystemShapeType.Rectangle;
        }
        return ParticleSystemShapeType.Sphere; //Should never happen
    }
}
