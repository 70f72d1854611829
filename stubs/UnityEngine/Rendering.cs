// A plain stand-in for the Unity engine: camera, raycasts, renderers and masks. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A plain camera: a screen point maps straight to the world point with the same x and y.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    /// <summary>An axis-aligned box of the given size around its object's position, scaled with it.</summary>
    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;

        internal bool Holds(float x, float y)
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            return System.Math.Abs(x - p.x) <= size.x * s.x / 2 && System.Math.Abs(y - p.y) <= size.y * s.y / 2;
        }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active object with a BoxCollider whose box holds the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            BoxCollider hit = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>())
                .Where(b => b is not null && b.transform.position.z >= ray.origin.z && b.Holds(ray.origin.x, ray.origin.y))
                .OrderBy(b => b.transform.position.z).FirstOrDefault();
            hitInfo = new RaycastHit { transform = hit?.transform };
            return hit is not null;
        }
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
        public static int PropertyToID(string name) => Ids.TryGetValue(name, out int id) ? id : Ids[name] = Ids.Count + 1;
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<int, Color> colors = new Dictionary<int, Color>();
        public void SetColor(int nameID, Color value) => colors[nameID] = value;
        public Color GetColor(int nameID) => colors.TryGetValue(nameID, out Color c) ? c : new Color(0, 0, 0, 0);
    }

    public class Renderer : Component
    {
        public Material material;
        private Dictionary<int, Color> block = new Dictionary<int, Color>();

        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.colors = new Dictionary<int, Color>(block);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = new Dictionary<int, Color>(properties.colors);
    }

    public class SpriteMask : Renderer { }

    public enum SpriteMaskInteraction { None, VisibleInsideMask }
}
