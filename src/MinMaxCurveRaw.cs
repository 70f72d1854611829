/*
 * Serializable description of a particle curve that ToMinMaxCurve turns into a Unity MinMaxCurve.
 * The mode picks which fields are used: the max constant alone, a preset curve, or both constants
 * as a random range. The presets are fixed two-key curves running from time 0 to 1 between values
 * 0 and 1.
 */
using System;
using UnityEngine;

[Serializable]
public class MinMaxCurveRaw
{
    public enum MinMaxCurveRawMode
    {
        Constant,
        Curve,
        TwoConstants
    }

    public enum CurvePresets
    {
        Constant,
        LinearIncrease,
        LinearDecrease,
        InCurvedIncrease,
        InCurvedDecrease,
        OutCurvedIncrease,
        OutCurvedDecrease,
        InOutCurvedIncrease,
        InOutCurvedDecrease
    }

    public MinMaxCurveRawMode _Mode;

    /// <summary>
    /// _ConstantMax is the value in Constant mode and the upper bound in TwoConstants mode;
    /// _ConstantMin is read only in TwoConstants mode.
    /// </summary>
    public float _ConstantMax;
    public float _ConstantMin;

    /// <summary>
    /// Read only in Curve mode.
    /// </summary>
    public CurvePresets _CurvePreset;

    public MinMaxCurveRaw()
    {
        _Mode = MinMaxCurveRawMode.Constant;
        _ConstantMax = 0;
        _ConstantMin = 0;
        _CurvePreset = CurvePresets.Constant;
    }

    public ParticleSystem.MinMaxCurve ToMinMaxCurve()
    {
        ParticleSystem.MinMaxCurve minMaxCurve = new ParticleSystem.MinMaxCurve();
        minMaxCurve.mode = getPSCurveMode();

        if (minMaxCurve.mode == ParticleSystemCurveMode.Constant)
        {
            minMaxCurve.constant = _ConstantMax;
        }
        else if (minMaxCurve.mode == ParticleSystemCurveMode.Curve)
        {
            minMaxCurve.curve = GetCurvePreset(_CurvePreset);
            // A multiplier of 1 leaves the preset's values in the 0 to 1 range unscaled.
            minMaxCurve.curveMultiplier = 1;
        }
        else if (minMaxCurve.mode == ParticleSystemCurveMode.TwoConstants)
        {
            minMaxCurve.constantMax = _ConstantMax;
            minMaxCurve.constantMin = _ConstantMin;
        }

        return minMaxCurve;
    }

    private ParticleSystemCurveMode getPSCurveMode()
    {
        switch (_Mode)
        {
            case MinMaxCurveRawMode.Constant:
                return ParticleSystemCurveMode.Constant;
            case MinMaxCurveRawMode.Curve:
                return ParticleSystemCurveMode.Curve;
            case MinMaxCurveRawMode.TwoConstants:
                return ParticleSystemCurveMode.TwoConstants;
            // A mode value outside the enum, possible from hand-written JSON, falls back to a
            // single constant.
            default:
                return ParticleSystemCurveMode.Constant;
        }
    }

    private AnimationCurve GetCurvePreset(CurvePresets preset)
    {
        // Keyframe arguments are time, value, in-tangent and out-tangent. A tangent is the slope
        // at the key, and the two-argument form sets both tangents to 0.
        AnimationCurve curve = new AnimationCurve();

        if (preset == CurvePresets.Constant)
        {
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 1), new Keyframe(1, 1) };
            curve.keys = keys;
        }
        else if (preset == CurvePresets.LinearIncrease)
        {
            // Slopes of 1 match the straight line from (0,0) to (1,1).
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1) };
            curve.keys = keys;
        }
        else if (preset == CurvePresets.LinearDecrease)
        {
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 1, -1, -1), new Keyframe(1, 0, -1, -1) };
            curve.keys = keys;
        }
        else if (preset == CurvePresets.InCurvedIncrease)
        {
            // Flat at the start and slope 2 at the end, so the value rises slowly at first, then
            // fast; the OutCurved presets mirror this.
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 2) };
            curve.keys = keys;
        }
        else if (preset == CurvePresets.InCurvedDecrease)
        {
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 1, -2, -2), new Keyframe(1, 0, 0, 0) };
            curve.keys = keys;
        }
        else if (preset == CurvePresets.OutCurvedIncrease)
        {
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 0, 2, 2), new Keyframe(1, 1, 0, 0) };
            curve.keys = keys;
        }
        else if (preset == CurvePresets.OutCurvedDecrease)
        {
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 1, 0, 0), new Keyframe(1, 0, -2, -2) };
            curve.keys = keys;
        }
        else if (preset == CurvePresets.InOutCurvedIncrease)
        {
            // Both ends are flat, giving an S-shaped rise.
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0) };
            curve.keys = keys;
        }
        else if (preset == CurvePresets.InOutCurvedDecrease)
        {
            Keyframe[] keys = new Keyframe[] { new Keyframe(0, 1, 0, 0), new Keyframe(1, 0, 0, 0) };
            curve.keys = keys;
        }

        // Any other preset value leaves the curve with no keys.
        return curve;
    }
}
