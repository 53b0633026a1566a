// Stand-in for HUD Text's UIFollowTarget: holds the world object that the text would follow on screen; draws nothing.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
}
