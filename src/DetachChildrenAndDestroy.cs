/*
 * Detaches all children, which therefore survive, then destroys its own object at Start.
 */
using UnityEngine;

public class DetachChildrenAndDestroy : MonoBehaviour
{
    void Start()
    {
        transform.DetachChildren();
        Destroy(gameObject);
    }
}
