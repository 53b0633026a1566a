/*
 * Declares three private static boolean flags and no methods.
 */
using UnityEngine;

public class NewBehaviourScript {
    static bool isOn;
    static bool tipInvisiable;
    static bool terrainRightEffecting;
    
}
