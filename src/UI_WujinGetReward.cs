/*
 * Reward popup that listens for WuJin_ShowPropAward and renders the received PropData through a
 * PropUnion component. While active, it scrolls a mask texture on three decoration objects. The
 * listener is registered in Awake and removed in OnDestroy. The get button only hides the popup.
 */
using UnityEngine;
//无尽山谷模式--领取宝箱
public class UI_WujinGetReward : MonoBehaviour
{
    private GameObject getButton;
    private UILabel t_des;
    private UISprite t_icon;
    private float t_tmpSL = 0.0f;

    private GameObject RWHD_T1, RWHD_T2, RWHD_T3;

    void Awake()
    {
        getButton = transform.Find("getButton").gameObject;
        t_des = transform.Find("Des").GetComponent<UILabel>();

        t_icon = transform.Find("Icon").GetComponent<UISprite>();

        RWHD_T1 = transform.Find("RWHD/Beijing").gameObject;
        RWHD_T2 = transform.Find("RWHD/Xian").gameObject;
        RWHD_T3 = transform.Find("RWHD/ZiTi").gameObject;

        UIEventListener.Get(getButton).onClick = this.Close;

        // Awake runs on first activation. UI_WujinEvery activates this panel before dispatching,
        // so the listener is in place for the first award.
        EventManager.GetInstance().addEvent(EventKey.WuJin_ShowPropAward, ShowPropAward);
    }

    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.WuJin_ShowPropAward, ShowPropAward);
    }

    void Update()
    {
        UpdateSlArg();
    }

    /// <summary>
    /// Payloads that are not PropData are ignored, and so is missionKey.
    /// </summary>
    private void ShowPropAward(object data, int missionKey)
    {
        if (data is PropData)
        {
            PropData d = (data as PropData);
            ShowProp(d);
        }
    }

    private void ShowProp(PropData data)
    {
        // Adds PropUnion the first time and reuses it on later awards.
        PropUnion p = this.gameObject.GetComponent<PropUnion>();
        if (p == null)
        {
            p = this.gameObject.AddComponent<PropUnion>();
        }
        p.refreshUI(data);
    }

    private void UpdateSlArg()
    {
        if (!this.gameObject.activeSelf)
            return;
        // Starts at 0, so the first frame wraps to 1. It then falls 0.01 per frame, so the scroll
        // speed depends on frame rate.
        t_tmpSL -= 0.01f;
        if (t_tmpSL < 0)
        {
            t_tmpSL = 1;
        }
        SetSlValue(RWHD_T1, t_tmpSL);
        SetSlValue(RWHD_T2, t_tmpSL);
        SetSlValue(RWHD_T3, t_tmpSL);
    }
    private void SetSlValue(GameObject obj, float tmpF)
    {
        Renderer render = obj.GetComponent<Renderer>();
        if (render != null)
        {
            // Renderer.materials returns this renderer's own instances, so the offset does not
            // change other objects that share the material. The shader must have a _Mask texture.
            Material mt = render.materials[0];
            mt.SetTextureOffset("_Mask", new Vector2(tmpF, tmpF));
        }
    }
    private void Close(GameObject obj)
    {
       // Only hides the popup; the item was already granted by the sender.
       this.gameObject.SetActive(false);
    }
}
