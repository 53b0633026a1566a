// Stand-in for Unity 4's shortcut properties on Component and GameObject (camera, renderer, ...) and StaticBatchingUtility.
namespace UnityEngine
{
    public partial class Component
    {
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }

    public sealed partial class GameObject
    {
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public static class StaticBatchingUtility
    {
        // Batching only speeds up drawing, which the stand-in does not do.
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
