// Stand-ins for Unity's renderers, materials, shaders, meshes, lights and particle systems: they keep the values the game sets and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = { new Material(Shader.Find("Diffuse")) };

        public bool enabled { get; set; } = true;
        // Like Unity, material and materials give this renderer its own copies the first time; sharedMaterial is the one it was given.
        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) mats[i] = Own(mats[i]); return mats; }
            set { mats = value; }
        }
        public Material material { get { return mats.Length > 0 ? mats[0] = Own(mats[0]) : null; } set { mats = new[] { value }; } }
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; } }

        Material Own(Material m)
        {
            return m == null || m.owner == this ? m : new Material(m) { owner = this, name = m.name + " (Instance)" };
        }
    }

    public class LineRenderer : Renderer
    {
        // The stand-in's own: the points and widths that the game set, for a test to read.
        public List<Vector3> positions = new List<Vector3>();
        public float startWidth, endWidth;

        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(Vector3.zero);
            positions[index] = position;
        }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh { get; set; }
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
    }

    public class Material : Object
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        internal Renderer owner;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; renderQueue = source.renderQueue; values = new Dictionary<string, object>(source.values); }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) ? (T)v : fallback; }
        public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetColor(string propertyName, Color value) { values[propertyName] = value; }
        public Color GetColor(string propertyName) { return Get(propertyName, new Color(0f, 0f, 0f, 0f)); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { values[propertyName + "#offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "#offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { values[propertyName + "#scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "#scale", new Vector2(1f, 1f)); }
    }

    public class Shader : Object
    {
        // Every shader name is found: the stand-in has no shader files to miss.
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];

        // Like Unity, reading gives a copy and setting recomputes the bounds.
        public Vector3[] vertices
        {
            get { return (Vector3[])verts.Clone(); }
            set
            {
                verts = (Vector3[])value.Clone();
                Bounds b = new Bounds(verts.Length > 0 ? verts[0] : Vector3.zero, Vector3.zero);
                foreach (Vector3 v in verts) b.Encapsulate(v);
                bounds = b;
            }
        }
        public Bounds bounds { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        GameObject startedOn;
        float playedAt;

        public float startSize { get; set; } = 1f;
        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public bool loop { get; set; } = true;

        // Plays on awake: a system (or a copy of it) starts the first time it is used on its object.
        void Wake()
        {
            if (startedOn == gameObject) return;
            startedOn = gameObject;
            playedAt = Time.time;
        }

        // Moves the system t seconds on from its start (from now when restarting).
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            Wake();
            playedAt = (restart ? Time.time : playedAt) - t;
        }
        // A looping system lives on; a one-shot one until its last particle would die.
        public bool IsAlive(bool withChildren = true)
        {
            Wake();
            if (withChildren)
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this && child.IsAlive(false)) return true;
            return loop || Time.time - playedAt < duration + startLifetime;
        }
    }
}
