/*
 * A single tooltip popup, loaded from the "UITips" resource and parented under the first UIRoot.
 * addTips hooks a button's press so the tip shows at the button while it is held and hides on
 * release. ShowTips and showTipsObj set the text of the "Tip/Name" label.
 */
using UnityEngine;
/// <summary>
/// 对button进行泛化
/// </summary>
public class UI_Tip : MonoBehaviour
{
    private UILabel _nameLabel;

    /// <summary>
    /// Created once on demand; later calls reuse it.
    /// </summary>
    private static UI_Tip instance;
    private static float countTickTime;
    static float _closeTime=0.2f;
    public static UI_Tip getInstance()
    {
        if (instance == null)
        {
            // When loading fails this returns null, and every static caller then does nothing.
            GameObject inst = UILoader.GetInstance().resourceLoad("UITips");
            if (inst == null)
            {
                return null;
            }

            // Needs at least one UIRoot; the scale is reset after reparenting.
            inst.transform.parent = UIRoot.list[0].transform;
            inst.transform.localScale = Vector3.one;

            instance = inst.AddComponent<UI_Tip>();
        }
        return instance;
    }

    public static void addTips(GameObject obj)//放到需要提示的按钮对象上
    {
        UI_Tip ins = getInstance();

        if (ins == null)
        {
            return;
        }

        // The tip starts hidden at the button's position until the button is pressed.
        ins.gameObject.SetActive(false);
        ins.transform.position = obj.transform.position;

        // Assigning with = replaces any onPress handler the button already had.
        UIEventListener.Get(obj).onPress = pressShowTips;
    }

    private static void adjustTipsPos(UI_Tip tips,GameObject obj)
    {
        tips.transform.position = obj.transform.position;
    }

    /// <summary>
    /// ///用于直接调用
    /// 框架的通用提示框
    /// </summary>
    /// <param name="value"></param>
    /// <param name="paren"></param>
    public static void ShowTips(string value,string paren)
    {
        UI_Tip tips = UI_Tip.getInstance();
        if (tips == null)
        {
            return;
        }

        tips.showTipsObj(value);
    }

    public static void pressShowTips(GameObject go, bool tf)//控制提示的显示和隐藏
    {
        UI_Tip tips = UI_Tip.getInstance();

        if (tips == null)
        {
            return;
        }

        // tf is true on press and false on release, so the tip is visible only while the button is
        // held.
        tips.gameObject.SetActive(tf);

        adjustTipsPos(tips, go);
    }

    void Awake()
    {
        // The prefab must have a "Tip/Name" child with a UILabel, or this line throws.
        _nameLabel = transform.Find("Tip/Name").GetComponent<UILabel>();
    }

    public void showTipsObj(string value)
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = value;
        }
    }
}
