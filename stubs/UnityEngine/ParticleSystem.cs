// A plain stand-in for the Unity engine: a particle system holds its settings, its playing state and
// whether particles are still alive; no particles are simulated or drawn.
namespace UnityEngine
{
    /// <summary>
    /// TwoConstants is 2 here, but 3 in Unity, where TwoCurves is 2.
    /// </summary>
    public enum ParticleSystemCurveMode { Constant, Curve, TwoConstants }
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors }
    /// <summary>
    /// These numbers differ from Unity's, where Hemisphere, Cone and Box are 2, 4 and 5, so enums
    /// stored as numbers do not match.
    /// </summary>
    public enum ParticleSystemShapeType { Sphere, Hemisphere, Cone, Box, Rectangle }
    public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard }
    public enum WeightedMode { None }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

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
        public MainModule main { get; private set; }
        public EmissionModule emission { get; private set; } = new EmissionModule();
        public ShapeModule shape { get; private set; } = new ShapeModule();
        public ColorOverLifetimeModule colorOverLifetime { get; private set; } = new ColorOverLifetimeModule();
        public SizeOverLifetimeModule sizeOverLifetime { get; private set; } = new SizeOverLifetimeModule();
        /// <summary>
        /// Starts false and only Play sets it; Unity plays a new system on awake by default.
        /// </summary>
        public bool isPlaying { get; private set; }
        /// <summary>Particles stay alive after a stop that does not clear them, until the next frame.</summary>
        private bool alive;
        private float time;

        public ParticleSystem() => main = new MainModule { system = this };

        public void Play()
        {
            if (!isPlaying) time = 0;
            isPlaying = alive = true;
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            // withChildren is ignored; Unity also stops child systems when it is true.
            isPlaying = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) alive = false;
        }

        /// <summary>A system that does not loop stops once its duration has passed.</summary>
        internal void Advance(float deltaTime)
        {
            // Live particles end one frame after a stop here; in Unity they last out their
            // lifetime.
            if (!isPlaying) { alive = false; return; }
            time += deltaTime;
            if (!main.loop && time >= main.duration) isPlaying = false;
        }

        internal override Component Clone(GameObject owner)
        {
            ParticleSystem copy = (ParticleSystem)base.Clone(owner);
            copy.main = (MainModule)main.Copy();
            copy.main.system = copy;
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
            internal ParticleSystem system;
            private float length = 5;

            /// <summary>As in Unity, refused while the system plays or still has live particles.</summary>
            public float duration
            {
                get => length;
                set
                {
                    if (system.isPlaying || system.alive) Debug.LogError("Setting the duration while system is still playing is not supported.");
                    else length = value;
                }
            }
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

            /// <summary>As in Unity, the one scalar of the size curve: its multiplier, or its (upper) constant.</summary>
            public float sizeMultiplier
            {
                get => size.mode == ParticleSystemCurveMode.Curve ? size.curveMultiplier : size.constantMax;
                set { if (size.mode == ParticleSystemCurveMode.Curve) size.curveMultiplier = value; else size.constantMax = value; }
            }
        }

        public class MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax, curveMultiplier;
            /// <summary>As in Unity, the constant is the upper constant.</summary>
            public float constant { get => constantMax; set => constantMax = value; }
            /// <summary>Null unless set, as in Unity's constant modes.</summary>
            public AnimationCurve curve;
        }

        public class MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color color = Color.white, colorMin = Color.white, colorMax = Color.white;
            public Gradient gradient = new Gradient();
        }
    }
}
