// A plain stand-in for the Unity engine: a particle system holds its settings and its playing state;
// no particles are simulated or drawn.
namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant, Curve, TwoConstants }
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors }
    public enum ParticleSystemShapeType { Sphere, Hemisphere, Cone, Box, Rectangle }
    public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard }
    public enum WeightedMode { None }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent, inWeight, outWeight;
        public WeightedMode weightedMode;

        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
            inWeight = outWeight = 0;
            weightedMode = WeightedMode.None;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
    }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode;
        public float lengthScale = 2;
        public SpriteMaskInteraction maskInteraction;
    }

    /// <summary>
    /// The modules are objects held by their system, so that writing to one writes through to it.
    /// </summary>
    public class ParticleSystem : Component
    {
        public MainModule main { get; private set; } = new MainModule();
        public EmissionModule emission { get; private set; } = new EmissionModule();
        public ShapeModule shape { get; private set; } = new ShapeModule();
        public ColorOverLifetimeModule colorOverLifetime { get; private set; } = new ColorOverLifetimeModule();
        public SizeOverLifetimeModule sizeOverLifetime { get; private set; } = new SizeOverLifetimeModule();
        public bool isPlaying { get; private set; }
        private float time;

        public void Play()
        {
            if (!isPlaying) time = 0;
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;

        /// <summary>A system that does not loop stops once its duration has passed.</summary>
        internal void Advance(float deltaTime)
        {
            if (!isPlaying) return;
            time += deltaTime;
            if (!main.loop && time >= main.duration) isPlaying = false;
        }

        internal override Component Clone(GameObject owner)
        {
            ParticleSystem copy = (ParticleSystem)base.Clone(owner);
            copy.main = (MainModule)main.Copy();
            copy.emission = (EmissionModule)emission.Copy();
            copy.shape = (ShapeModule)shape.Copy();
            copy.colorOverLifetime = (ColorOverLifetimeModule)colorOverLifetime.Copy();
            copy.sizeOverLifetime = (SizeOverLifetimeModule)sizeOverLifetime.Copy();
            return copy;
        }

        public abstract class Module
        {
            internal Module Copy() => (Module)MemberwiseClone();
        }

        public class MainModule : Module
        {
            public float duration = 5;
            public bool loop = true;
            public bool prewarm;
            public MinMaxCurve startLifetime = new MinMaxCurve(), startSpeed = new MinMaxCurve(), startSize = new MinMaxCurve();
            public MinMaxGradient startColor = new MinMaxGradient();
            public float gravityModifier;
            public int maxParticles = 1000;
        }

        public class EmissionModule : Module
        {
            public bool enabled = true;
            public MinMaxCurve rateOverTime = new MinMaxCurve();
        }

        public class ShapeModule : Module
        {
            public bool enabled = true;
            public ParticleSystemShapeType shapeType = ParticleSystemShapeType.Cone;
            public float angle, radius = 1;
            public Vector3 rotation = Vector3.zero, scale = Vector3.one;
        }

        public class ColorOverLifetimeModule : Module
        {
            public bool enabled;
            public MinMaxGradient color = new MinMaxGradient();
        }

        public class SizeOverLifetimeModule : Module
        {
            public bool enabled;
            public MinMaxCurve size = new MinMaxCurve();
            public float sizeMultiplier = 1;
        }

        public class MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constant, constantMin, constantMax;
            /// <summary>No keys unless set, never null.</summary>
            public AnimationCurve curve = new AnimationCurve();
        }

        public class MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color color = Color.white, colorMin = Color.white, colorMax = Color.white;
            public Gradient gradient = new Gradient();
        }
    }
}
