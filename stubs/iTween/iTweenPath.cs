// Stand-in for iTween's path editor component (iTweenPath); the game only declares a field of this type.
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
}
