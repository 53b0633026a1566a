/*
 * Test harness for two overlapping textures. Pressing A plays their position and scale tweens
 * forward, and pressing S plays them back. After 0.1 s the depths switch, so the texture on top
 * changes partway through the motion.
 */
using UnityEngine;
using System.Collections;

public class UITest : MonoBehaviour
{
    public UITexture left;
    public UITexture right;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            left.GetComponent<TweenPosition>().PlayForward();
            left.GetComponent<TweenScale>().PlayForward();
            right.GetComponent<TweenPosition>().PlayForward();
            right.GetComponent<TweenScale>().PlayForward();
            StartCoroutine(AdjustDepth(0.1f, 20, 30));
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            left.GetComponent<TweenPosition>().PlayReverse();
            left.GetComponent<TweenScale>().PlayReverse();
            right.GetComponent<TweenPosition>().PlayReverse();
            right.GetComponent<TweenScale>().PlayReverse();
            StartCoroutine(AdjustDepth(0.1f, 30, 20));
        }
    }

    /// <summary>
    /// In NGUI a higher depth draws on top, so after A the right texture (30) is in front and after
    /// S the left one is.
    /// </summary>
    IEnumerator AdjustDepth(float delayTime, int leftDepth, int rightDepth)
    {
        yield return new WaitForSeconds(delayTime);
        left.depth = leftDepth;
        right.depth = rightDepth;
    }
}
