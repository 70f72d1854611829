/*
 * Applies a deserialized ParticleSystemRaw to a GameObject's particle system, adding one if it is
 * missing. The system is stopped and cleared first. The renderer, main, emission, shape,
 * color-over-lifetime and size-over-lifetime settings are then written in turn, and the system is
 * played again.
 */
using UnityEngine;

public class PSR2ParticleSystem
{
    public static void SetParticleSystemFromRaw(GameObject go, ParticleSystemRaw raw, Material[] materials)
    {
        ParticleSystem partSys = go.GetComponent<ParticleSystem>();
        // Adding a ParticleSystem also adds its ParticleSystemRenderer, which SetRenderer then
        // fetches.
        if (partSys == null) partSys = go.AddComponent<ParticleSystem>();

        // Stopped and cleared first because duration cannot be changed while playing or while
        // particles are still alive.
        partSys.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);

        ParticleSystemRenderer renderer = go.GetComponent<ParticleSystemRenderer>();
        SetRenderer(ref renderer, raw._Renderer, materials);

        SetMain(ref partSys, raw);

        SetEmission(ref partSys, raw._EmissionPSR);

        SetShape(ref partSys, raw._ShapePSR);

        SetColorOverLifetime(ref partSys, raw._ColorOverLifetimePSR);

        SetSizeOverLifetime(ref partSys, raw._SizeOverLifetimePSR);

        partSys.Play();
    }

    private static void SetRenderer(ref ParticleSystemRenderer renderer, ParticleSystemRendererRaw raw, Material[] materials)
    {
        // The index must fall within the materials array passed in by the caller.
        int idx = raw.getMaterialIndex();
        renderer.material = materials[idx];
        renderer.renderMode = raw.getPSRenderMode();
        renderer.lengthScale = raw._LengthScale;
    }

    private static void SetMain(ref ParticleSystem particleSystem, ParticleSystemRaw raw)
    {
        // Module structs forward writes to the particle system, so assigning through this local
        // copy changes the system itself.
        var main = particleSystem.main;

        main.duration = raw._Duration;
        main.loop = raw._Looping;
        main.prewarm = raw._Prewarm;
        main.startLifetime = raw._StartLifetime.ToMinMaxCurve();
        main.startSpeed = raw._StartSpeed.ToMinMaxCurve();
        main.startSize = raw._StartSize.ToMinMaxCurve();
        main.startColor = raw._StartColor.ToMinMaxGradient();
        main.gravityModifier = raw._GravityModifier;
        // The particle cap is fixed at 10000, whatever the model says.
        main.maxParticles = 10000;
    }

    private static void SetEmission(ref ParticleSystem particleSystem, EmissionPSR raw)
    {
        var emission = particleSystem.emission;

        emission.enabled = raw._Enabled;
        // The rate is written even when emission is disabled, so enabling it later uses this rate.
        emission.rateOverTime = raw._RateOverTime.ToMinMaxCurve();
    }

    private static void SetShape(ref ParticleSystem particleSystem, ShapePSR raw)
    {
        var shape = particleSystem.shape;

        shape.enabled = raw._Enabled;
        shape.shapeType = raw.getPSShapeType();
        // Angle, radius and rotation are written for every shape type, whether or not it uses
        // them.
        shape.angle = raw._Angle;
        shape.radius = raw._Radius;
        shape.rotation = raw._Rotation;
        // Box and rectangle sizes come from scale, so the radius is reused as a uniform scale:
        // radius 2 gives scale (2, 2, 2).
        if (shape.shapeType == ParticleSystemShapeType.Box || shape.shapeType == ParticleSystemShapeType.Rectangle)
        {
            shape.scale = Vector3.one * shape.radius;
        }
    }

    private static void SetColorOverLifetime(ref ParticleSystem particleSystem, ColorOverLifetimePSR raw)
    {
        var colorOverLifetime = particleSystem.colorOverLifetime;

        colorOverLifetime.enabled = raw._Enabled;
        colorOverLifetime.color = raw._Color.ToMinMaxGradient();
    }

    private static void SetSizeOverLifetime(ref ParticleSystem particleSystem, SizeOverLifetimePSR raw)
    {
        var sizeOverLifetime = particleSystem.sizeOverLifetime;

        sizeOverLifetime.enabled = raw._Enabled;
        sizeOverLifetime.size = raw._Size.ToMinMaxCurve();
        // The multiplier shares one value with the constants, so only a curve gets it.
        if (sizeOverLifetime.size.mode == ParticleSystemCurveMode.Curve) sizeOverLifetime.sizeMultiplier = 1;
    }
}
