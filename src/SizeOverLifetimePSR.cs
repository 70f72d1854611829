/*
 * Adds a single size curve to the module base, toggled by presets through _Enabled.
 */
using System;

[Serializable]
public class SizeOverLifetimePSR : ModuleBase {
    public MinMaxCurveRaw _Size = new MinMaxCurveRaw();
}
