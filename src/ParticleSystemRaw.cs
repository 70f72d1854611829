/*
 * Holds a serializable description of a particle system as plain fields, plus five static presets
 * that fill it in. The top-level fields cover the main settings. The four module objects cover
 * emission, shape, colour over lifetime and size over lifetime, and _Renderer holds the render
 * mode and material choice. Each preset builds a fresh instance and overrides only the members it
 * names through nested object initializers. Every other member keeps the default from its field
 * initializer or from the nested type.
 */
using UnityEngine;
using System;

[Serializable]
public class ParticleSystemRaw {
    /// <summary>
    /// These defaults (3 s, looping) apply to any instance made with new ParticleSystemRaw() and to
    /// every preset that does not set the field.
    /// </summary>
    public float _Duration = 3;
    public bool _Looping = true;
    /// <summary>
    /// None of the five presets sets _Prewarm, so all of them keep true.
    /// </summary>
    public bool _Prewarm = true;
    /// <summary>
    /// Each nested object is created here once per instance. Preset initializers such as
    /// _StartLifetime = { _ConstantMax = 2f } assign into this existing object rather than
    /// replacing it, so without these new expressions those initializers would throw
    /// NullReferenceException.
    /// </summary>
    public MinMaxCurveRaw _StartLifetime = new MinMaxCurveRaw();
    public MinMaxCurveRaw _StartSpeed = new MinMaxCurveRaw();
    public MinMaxCurveRaw _StartSize = new MinMaxCurveRaw();
    public MinMaxGradientRaw _StartColor = new MinMaxGradientRaw();
    /// <summary>
    /// Fire and Smoke leave gravity at 0, Sparks and Rain set it to 1, and Snow sets 0.1.
    /// </summary>
    public float _GravityModifier = 0;

    /// <summary>
    /// Every preset sets _Enabled explicitly on all four modules rather than relying on the
    /// module's own default.
    /// </summary>
    public EmissionPSR _EmissionPSR = new EmissionPSR();
    public ShapePSR _ShapePSR = new ShapePSR();
    public ColorOverLifetimePSR _ColorOverLifetimePSR = new ColorOverLifetimePSR();
    public SizeOverLifetimePSR _SizeOverLifetimePSR = new SizeOverLifetimePSR();

    /// <summary>
    /// Smoke and Snow never touch _Renderer, so they get Billboard, TransparentAlpha and a length
    /// scale of 2 from ParticleSystemRendererRaw's field defaults.
    /// </summary>
    public ParticleSystemRendererRaw _Renderer = new ParticleSystemRendererRaw();


    //Presets
    public static ParticleSystemRaw Fire() {

        // Fire uses a narrow cone (angle 5, radius 0.1) rotated -90 about x, with no gravity.
        // Colour over lifetime is in Gradient mode with red as _ColorMin and yellow as _ColorMax,
        // and size follows OutCurvedDecrease with additive blending. The start values set only
        // _ConstantMax, so their mode stays the MinMaxCurveRaw default.
        return new ParticleSystemRaw() {
            _Duration = 4.2f,
            _Looping = true,
            _StartLifetime = {
                _ConstantMax = 2f
            },
            _StartSpeed = {
                _ConstantMax = 1f
            },
            _StartSize = {
                _ConstantMax = 2f
            },
            _StartColor = {
                _ColorMax = Color.white
            },
            _EmissionPSR = {
                _Enabled = true,
                _RateOverTime = {
                    _ConstantMax = 10
                }
            },
            _ShapePSR = {
                _Enabled = true,
                _ShapeTypeRaw = ShapePSR.ShapeTypeRaw.Cone,
                _Angle = 5,
                _Radius = 0.1f,
                _Rotation = new Vector3(-90, 0, 0)
            },
            _ColorOverLifetimePSR = {
                _Enabled = true,
                _Color = {
                    _Mode = MinMaxGradientRaw.GradientMode.Gradient,
                    _ColorMin = Color.red,
                    _ColorMax = Color.yellow
                }
            },
            _SizeOverLifetimePSR = {
                _Enabled = true,
                _Size = {
                    _Mode = MinMaxCurveRaw.MinMaxCurveRawMode.Curve,
                    _CurvePreset = MinMaxCurveRaw.CurvePresets.OutCurvedDecrease
                }
            },
            _Renderer = {
                _Material = ParticleSystemRendererRaw.MaterialPreset.TransparentAdditive
            }
        };
    }
    /// <summary>
    /// Sparks is a non-looping 0.1 s preset with fast start speed 10 and full gravity. It emits
    /// from a wider cone (angle 30, radius 0.5, rotation -60, 90, 0), turns colour over lifetime
    /// off and draws stretched additive billboards.
    /// </summary>
    public static ParticleSystemRaw Sparks() {
        return new ParticleSystemRaw() {
            _Duration = 0.1f,
            _Looping = false,
            _StartLifetime = {
                _ConstantMax = 2f
            },
            _StartSpeed = {
                _ConstantMax = 10f
            },
            _StartSize = {
                _ConstantMax = 0.5f
            },
            _StartColor = {
                _ColorMax = new Color(1f, 1f, 0.5f, 1f)
            },
            _GravityModifier = 1,
            _EmissionPSR = {
                _Enabled = true,
                _RateOverTime = {
                    _ConstantMax = 100f
                }
            },
            _ShapePSR = {
                _Enabled = true,
                _ShapeTypeRaw = ShapePSR.ShapeTypeRaw.Cone,
                _Angle = 30,
                _Radius = 0.5f,
                _Rotation = new Vector3(-60, 90, 0)
            },
            _ColorOverLifetimePSR = {
                _Enabled = false
            },
            _SizeOverLifetimePSR = {
                _Enabled = true,
                _Size = {
                    _Mode = MinMaxCurveRaw.MinMaxCurveRawMode.Curve,
                    _CurvePreset = MinMaxCurveRaw.CurvePresets.InCurvedDecrease
                }
            },
            _Renderer = {
                _Mode = ParticleSystemRendererRaw.RenderMode.StretchedBillboard,
                _Material = ParticleSystemRendererRaw.MaterialPreset.TransparentAdditive
            }
        };
    }
    /// <summary>
    /// Rain is the first preset to switch start size to TwoConstants, giving a range from 0.1 to
    /// 0.3. Its Rectangle shape keeps ShapePSR's default angle 25 and radius 1. The renderer is
    /// stretched with _LengthScale 7 but keeps the TransparentAlpha material.
    /// </summary>
    public static ParticleSystemRaw Rain() {
        return new ParticleSystemRaw() {
            _Duration = 5f,
            _Looping = true,
            _StartLifetime = {
                _ConstantMax = 1f
            },
            _StartSpeed = {
                _ConstantMax = 20f
            },
            _StartSize = {
                _Mode = MinMaxCurveRaw.MinMaxCurveRawMode.TwoConstants,
                _ConstantMax = 0.3f,
                _ConstantMin = 0.1f
            },
            _StartColor = {
                _ColorMax = new Color(0.5f, 1f, 1f, 1f)
            },
            _GravityModifier = 1,
            _EmissionPSR = {
                _Enabled = true,
                _RateOverTime = {
                    _ConstantMax = 50f
                }
            },
            _ShapePSR = {
                _Enabled = true,
                _ShapeTypeRaw = ShapePSR.ShapeTypeRaw.Rectangle,
                _Rotation = new Vector3(110, 90, 0)
            },
            _ColorOverLifetimePSR = {
                _Enabled = false
            },
            _SizeOverLifetimePSR = {
                _Enabled = false
            },
            _Renderer = {
                _Mode = ParticleSystemRendererRaw.RenderMode.StretchedBillboard,
                _LengthScale = 7f
            }
        };
    }
    /// <summary>
    /// Smoke uses the same cone as Fire with a longer 7 s lifetime. Its colour gradient runs from
    /// white as _ColorMin to black at 0.25 alpha as _ColorMax, and its size uses OutCurvedIncrease.
    /// </summary>
    public static ParticleSystemRaw Smoke() {
        return new ParticleSystemRaw() {
            _Duration = 5,
            _Looping = true,
            _StartLifetime = {
                _ConstantMax = 7
            },
            _StartSpeed = {
                _ConstantMax = 1
            },
            _StartSize = {
                _ConstantMax = 3
            },
            _StartColor = {
                _ColorMax = Color.white
            },
            _EmissionPSR = {
                _Enabled = true,
                _RateOverTime = {
                    _ConstantMax = 10
                }
            },
            _ShapePSR = {
                _Enabled = true,
                _ShapeTypeRaw = ShapePSR.ShapeTypeRaw.Cone,
                _Angle = 5,
                _Radius = 0.1f,
                _Rotation = new Vector3(-90, 0, 0)
            },
            _ColorOverLifetimePSR = {
                _Enabled = true,
                _Color = {
                    _Mode = MinMaxGradientRaw.GradientMode.Gradient,
                    _ColorMin = Color.white,
                    _ColorMax = new Color(0, 0, 0, 0.25f),
                }
            },
            _SizeOverLifetimePSR = {
                _Enabled = true,
                _Size = {
                    _Mode = MinMaxCurveRaw.MinMaxCurveRawMode.Curve,
                    _CurvePreset = MinMaxCurveRaw.CurvePresets.OutCurvedIncrease
                }
            }
        };
    }
    /// <summary>
    /// Snow uses the same 0.1 to 0.3 TwoConstants size range as Rain, but with a white start colour
    /// at 0.75 alpha and only 0.1 gravity. Its rectangle is rotated 90 about x.
    /// </summary>
    public static ParticleSystemRaw Snow() {
        return new ParticleSystemRaw() {
            _Duration = 5,
            _Looping = true,
            _StartLifetime = {
                _ConstantMax = 5
            },
            _StartSpeed = {
                _ConstantMax = 1
            },
            _StartSize = {
                _Mode = MinMaxCurveRaw.MinMaxCurveRawMode.TwoConstants,
                _ConstantMax = 0.3f,
                _ConstantMin = 0.1f
            },
            _StartColor = {
                _ColorMax = new Color(1,1,1,0.75f)
            },
            _GravityModifier = 0.1f,
            _EmissionPSR = {
                _Enabled = true,
                _RateOverTime = {
                    _ConstantMax = 50
                }
            },
            _ShapePSR = {
                _Enabled = true,
                _ShapeTypeRaw = ShapePSR.ShapeTypeRaw.Rectangle,
                _Rotation = new Vector3(90, 0, 0)
            },
            _ColorOverLifetimePSR = {
                _Enabled = false
            },
            _SizeOverLifetimePSR = {
                _Enabled = false
            }
        };
    }
}
