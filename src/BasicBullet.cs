using UnityEngine;

/// <summary>
/// Base type for pooled tracer bullets; AIFakeBullet derives from it.
/// </summary>
public class BasicBullet : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

}
