/*
 * Sets the enabled state of every BoxCollider on a GameObject and its descendants, inactive ones
 * included; a null object is ignored.
 */
using UnityEngine;

public class UI_Tools  {

    public static void enableUI(GameObject obj, bool _flag = true)
    {
        if(obj == null) return;

        BoxCollider[] boc = obj.GetComponentsInChildren<BoxCollider>(true);

        for (int i = 0; i < boc.Length; i++)
        {
            boc[i].enabled = _flag;
        }
    }
}
