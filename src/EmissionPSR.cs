/*
 * Serializable emission settings: an enable flag plus a rate over time.
 */
using System;
using UnityEngine;

[Serializable]
public class EmissionPSR : ModuleBase
{
    public MinMaxCurveRaw _RateOverTime;

    public EmissionPSR()
    {
        _RateOverTime = new MinMaxCurveRaw();
    }
}
