/*
 * Serializable color setting that ToMinMaxGradient turns into a Unity MinMaxGradient: one color, a
 * two-key gradient, or two colors picked between at random.
 */
using System;
using UnityEngine;

[Serializable]
public class MinMaxGradientRaw
{
    /// <summary>
    /// Member order must match the first three values of ParticleSystemGradientMode, since
    /// getPSGradientMode casts the number directly.
    /// </summary>
    public enum GradientMode
    {
        Color,
        Gradient,
        TwoColors
    }

    public GradientMode _Mode;
    public Color _ColorMax;
    public Color _ColorMin;

    public MinMaxGradientRaw()
    {
        _Mode = GradientMode.Color;
        _ColorMax = new Color(1, 1, 1, 1);
        _ColorMin = new Color(1, 1, 1, 1);
    }

    public ParticleSystem.MinMaxGradient ToMinMaxGradient()
    {
        ParticleSystem.MinMaxGradient minMaxGradient = new ParticleSystem.MinMaxGradient();
        minMaxGradient.mode = getPSGradientMode();

        if (minMaxGradient.mode == ParticleSystemGradientMode.Color)
        {
            minMaxGradient.color = _ColorMax;
        }
        else if (minMaxGradient.mode == ParticleSystemGradientMode.Gradient)
        {
            // The gradient runs from _ColorMin at time 0 to _ColorMax at time 1; only color keys
            // are set.
            minMaxGradient.gradient = new Gradient();
            GradientColorKey[] keys = new GradientColorKey[]
            {
                new GradientColorKey(_ColorMin, 0),
                new GradientColorKey(_ColorMax, 1)
            };
            minMaxGradient.gradient.colorKeys = keys;
        }
        else if (minMaxGradient.mode == ParticleSystemGradientMode.TwoColors)
        {
            minMaxGradient.colorMax = _ColorMax;
            minMaxGradient.colorMin = _ColorMin;
        }

        return minMaxGradient;
    }

    private ParticleSystemGradientMode getPSGradientMode()
    {
        // An out-of-range value is cast unchanged and matches none of the branches in
        // ToMinMaxGradient, leaving the gradient at its defaults.
        return (ParticleSystemGradientMode)_Mode;
    }
}
