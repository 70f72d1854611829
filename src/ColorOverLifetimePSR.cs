/*
 * Serializable color-over-lifetime settings: an enable flag plus one gradient.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorOverLifetimePSR : ModuleBase
{
    public MinMaxGradientRaw _Color;

    public ColorOverLifetimePSR()
    {
        _Color = new MinMaxGradientRaw();
    }
}
