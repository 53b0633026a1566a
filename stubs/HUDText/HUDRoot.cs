// Stand-in for HUD Text's HUDRoot: the object under which the floating texts are made, known to all through a static.
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;

    private void Awake() { go = gameObject; }
}
