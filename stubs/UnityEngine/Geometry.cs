// Stand-ins for Unity's Rect, Bounds, Vector4 and LayerMask: plain value types with Unity's arithmetic.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        /// <summary>
        /// Fields print in the float's default form here; Unity's Rect shows each one with two
        /// decimals.
        /// </summary>
        public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
    }

    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public Bounds(Vector3 center, Vector3 size) : this() { this.center = center; extents = size * 0.5f; }

        public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        /// <summary>
        /// Unity prints each component with one decimal; this stub prints the full float text.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ", " + w + ")"; }
    }

    public struct LayerMask
    {
        // The project's layers: Unity's built-in ones, then the user layers that the scripts name.
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "NGUI"; names[9] = "TeXie"; names[10] = "Ememy"; names[11] = "talkRangerLayer"; names[12] = "listhenLayer";
        }

        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
    }
}
