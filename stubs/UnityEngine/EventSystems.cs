// Stand-in for Unity's UnityEngine.EventSystems namespace, which AIGun names but does not call into.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
