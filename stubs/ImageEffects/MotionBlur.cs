// Stand-in for Unity's Standard Assets image effect MotionBlur; the game only declares fields of this type. Draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
