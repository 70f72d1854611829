/*
 * Tests that a ParticleSystemRaw description, and the curve and gradient descriptions inside it,
 * become matching ParticleSystem settings through PSR2ParticleSystem, and that the named presets
 * survive a trip through JSON files via JSONBuilder. Build is the shared path: a fresh GameObject
 * gets the description applied with a fixed material array, and its ParticleSystem is returned for
 * the asserts. As a SceneTest, each test starts on an emptied data folder, so the JSON files read
 * back are only those the test has just written.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace ScriptTests
{
    /// <summary>Jobs 3 and 4: a description turned into a particle system, presets and JSON files.</summary>
    public class DescriptionTests : SceneTest
    {
        /// <summary>
        /// Twelve materials named m0 to m11, so the renderer's material name shows which index the
        /// description chose, for example m1 for Sparks.
        /// </summary>
        private static readonly Material[] Materials = Enumerable.Range(0, 12).Select(i => new Material { name = "m" + i }).ToArray();

        private static ParticleSystem Build(ParticleSystemRaw raw)
        {
            GameObject go = new GameObject("effect");
            // The call is expected to leave a configured ParticleSystem on the object, which
            // GetComponent then hands back.
            PSR2ParticleSystem.SetParticleSystemFromRaw(go, raw, Materials);
            return go.GetComponent<ParticleSystem>();
        }

        [Fact]
        public void DescriptionSetsEveryModuleOfTheSystem()
        {
            ParticleSystem ps = Build(ParticleSystemRaw.Sparks());
            ParticleSystemRenderer renderer = ps.GetComponent<ParticleSystemRenderer>();

            Assert.True(ps.isPlaying);
            Assert.Equal((0.1f, false, 10000, 1f), (ps.main.duration, ps.main.loop, ps.main.maxParticles, ps.main.gravityModifier));
            Assert.Equal(2f, ps.main.startLifetime.constant);
            Assert.Equal(new Color(1f, 1f, 0.5f, 1f), ps.main.startColor.color);
            Assert.Equal(100f, ps.emission.rateOverTime.constant);
            Assert.Equal((ParticleSystemShapeType.Cone, 30f, 0.5f), (ps.shape.shapeType, ps.shape.angle, ps.shape.radius));
            Assert.Equal(new Vector3(-60, 90, 0), ps.shape.rotation);
            Assert.False(ps.colorOverLifetime.enabled);
            Assert.True(ps.sizeOverLifetime.enabled);
            // Size falls from 1 at time 0 to 0 at time 1, leaving the start with slope -2 and
            // ending flat.
            Assert.Equal(new[] { (0f, 1f, -2f), (1f, 0f, 0f) }, ps.sizeOverLifetime.size.curve.keys.Select(k => (k.time, k.value, k.outTangent)));
            Assert.Equal((ParticleSystemRenderMode.Stretch, "m1", 2f), (renderer.renderMode, renderer.material.name, renderer.lengthScale));

            // Applying Fire to the same object changes the duration seen through the system
            // already read, so a second call reconfigures the existing component.
            PSR2ParticleSystem.SetParticleSystemFromRaw(ps.gameObject, ParticleSystemRaw.Fire(), Materials);
            Assert.Equal(4.2f, ps.main.duration);
            // With no mode given, the size curve is constant and takes _ConstantMax, here 2.
            Assert.Equal(2f, Build(new ParticleSystemRaw { _SizeOverLifetimePSR = { _Size = { _ConstantMax = 2 } } }).sizeOverLifetime.size.constant);
        }

        [Fact]
        public void BoxAndRectangleAreScaledByTheRadius()
        {
            // Box and Rectangle take the radius as a uniform scale, 0.4 on every axis; the default
            // shape keeps a scale of one whatever the radius.
            foreach (ShapePSR.ShapeTypeRaw type in new[] { ShapePSR.ShapeTypeRaw.Box, ShapePSR.ShapeTypeRaw.Rectangle })
                Assert.Equal(Vector3.one * 0.4f, Build(new ParticleSystemRaw { _ShapePSR = { _ShapeTypeRaw = type, _Radius = 0.4f } }).shape.scale);
            Assert.Equal(Vector3.one, Build(new ParticleSystemRaw { _ShapePSR = { _Radius = 0.4f } }).shape.scale);
        }

        [Fact]
        public void CurveModesAndPresets()
        {
            var two = new MinMaxCurveRaw { _Mode = MinMaxCurveRaw.MinMaxCurveRawMode.TwoConstants, _ConstantMin = 0.1f, _ConstantMax = 0.3f }.ToMinMaxCurve();
            Assert.Equal((ParticleSystemCurveMode.TwoConstants, 0.1f, 0.3f), (two.mode, two.constantMin, two.constantMax));

            // Without a mode the description is constant, uses _ConstantMax alone and builds no
            // curve.
            var constant = new MinMaxCurveRaw { _ConstantMax = 4 }.ToMinMaxCurve();
            Assert.Equal((ParticleSystemCurveMode.Constant, 4f), (constant.mode, constant.constant));
            Assert.Null(constant.curve);

            (MinMaxCurveRaw.CurvePresets preset, float start, float end, float startSlope, float endSlope)[] presets =
            {
                (MinMaxCurveRaw.CurvePresets.Constant, 1, 1, 0, 0), (MinMaxCurveRaw.CurvePresets.LinearIncrease, 0, 1, 1, 1),
                (MinMaxCurveRaw.CurvePresets.LinearDecrease, 1, 0, -1, -1), (MinMaxCurveRaw.CurvePresets.InCurvedIncrease, 0, 1, 0, 2),
                (MinMaxCurveRaw.CurvePresets.InCurvedDecrease, 1, 0, -2, 0), (MinMaxCurveRaw.CurvePresets.OutCurvedIncrease, 0, 1, 2, 0),
                (MinMaxCurveRaw.CurvePresets.OutCurvedDecrease, 1, 0, 0, -2), (MinMaxCurveRaw.CurvePresets.InOutCurvedIncrease, 0, 1, 0, 0),
                (MinMaxCurveRaw.CurvePresets.InOutCurvedDecrease, 1, 0, 0, 0),
            };
            // Each preset yields two keys at times 0 and 1 with multiplier 1, and only the
            // in-tangent at time 0 and the out-tangent at time 1 are checked. LinearIncrease goes
            // from 0 to 1 over one unit of time, giving slope 1 at both ends. Each curved preset
            // has slope 0 at one end and 2 or -2 at the other, and the InOut presets are flat at
            // both ends.
            foreach (var p in presets)
            {
                var curve = new MinMaxCurveRaw { _Mode = MinMaxCurveRaw.MinMaxCurveRawMode.Curve, _CurvePreset = p.preset }.ToMinMaxCurve();
                Keyframe[] keys = curve.curve.keys;
                Assert.Equal((1f, 0f, p.start, p.startSlope, 1f, p.end, p.endSlope), (curve.curveMultiplier, keys[0].time, keys[0].value, keys[0].inTangent, keys[1].time, keys[1].value, keys[1].outTangent));
            }
        }

        [Fact]
        public void GradientModes()
        {
            Color min = new Color(0, 0, 1, 1), max = new Color(1, 0, 0, 1);
            var color = new MinMaxGradientRaw { _ColorMin = min, _ColorMax = max }.ToMinMaxGradient();
            // The default Color mode shows only _ColorMax; _ColorMin is ignored.
            Assert.Equal((ParticleSystemGradientMode.Color, max), (color.mode, color.color));

            var gradient = new MinMaxGradientRaw { _Mode = MinMaxGradientRaw.GradientMode.Gradient, _ColorMin = min, _ColorMax = max }.ToMinMaxGradient();
            Assert.Equal(ParticleSystemGradientMode.Gradient, gradient.mode);
            // Gradient mode puts _ColorMin at time 0 and _ColorMax at time 1.
            Assert.Equal(new[] { (min, 0f), (max, 1f) }, gradient.gradient.colorKeys.Select(k => (k.color, k.time)));

            var two = new MinMaxGradientRaw { _Mode = MinMaxGradientRaw.GradientMode.TwoColors, _ColorMin = min, _ColorMax = max }.ToMinMaxGradient();
            Assert.Equal((ParticleSystemGradientMode.TwoColors, min, max), (two.mode, two.colorMin, two.colorMax));
        }

        [Fact]
        public void PresetsWrittenAsJsonReadBackTheSame()
        {
            foreach (string preset in new[] { "Fire", "Sparks", "Rain", "Smoke", "Snow" })
            {
                // Each name is a public static parameterless method of ParticleSystemRaw, so it is
                // called by reflection with no target and no arguments.
                ParticleSystemRaw raw = (ParticleSystemRaw)typeof(ParticleSystemRaw).GetMethod(preset).Invoke(null, null);
                JSONBuilder.BuildJSON(preset, raw, true);
                string written = Read(preset + ".json");
                // The three-argument BuildJSON is expected to write the same pretty JSON both to
                // the data folder and under Assets/JSONs.
                Assert.Equal(written, Read("Assets/JSONs/" + preset + ".json"));
                // Reading the file back and serialising it again with pretty print must reproduce
                // the text exactly, so the round trip neither loses nor changes a field.
                Assert.Equal(written, JsonUtility.ToJson(JSONBuilder.GetPSRFromJSON(Path.Combine(Data, preset + ".json")), true));
            }
            // The folder-and-name overload writes toUnity/0-0-1.json, the same form LoadGrid uses
            // for grid files, and Rain's length scale of 7 must survive it.
            JSONBuilder.BuildJSON(Path.Combine(Data, "toUnity"), "0-0-1", ParticleSystemRaw.Rain());
            Assert.Equal(7f, JSONBuilder.GetPSRFromJSON(Path.Combine(Data, "toUnity/0-0-1.json"))._Renderer._LengthScale);
        }
    }
}
