// Stand-in for Unity's UnityEngine.EventSystems namespace: AIGun imports it and uses nothing from it.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
