/*
 * Runs a floating health bar over a soldier. updateRefresh places the bar at a world point's UI
 * position, sets the green fill and level text, and arms the trailing BarEx fill, which Update
 * then drains toward the new health. showBloodBar switches to the detailed view, and Update drops
 * back to the compact Type view two real-time seconds after the last showBloodBar call. StartTimer
 * and CleanTimer drive a countdown fill on both Time sprites. A guide chain (steps 14 then 15),
 * started by GuiderTexieSoliderOver, freezes Time.timeScale and sets it back to 1 when step 15
 * ends.
 */
using UnityEngine;
using System;

public class BloodBar : MonoBehaviour
{
    /// <summary>
    /// True from showBloodBar until the two-second timeout. While true, further showBloodBar calls
    /// only refresh the timestamp and don't replay the scale tween.
    /// </summary>
    public bool _ifShow = false;
    bool _checkInsue = true;
    private float _curPosX;
    private float _curPosY;

    private int _type;
    private UILabel _solderName;
    private UILabel _level;
    /// <summary>
    /// Used in adjustPosAndScale, where a field of view above this minus 10 (above 60) counts as
    /// wide.
    /// </summary>
    private float _lastActive = 70;
    private UISprite _type_compare;
    private UISprite _types;
    private UISprite _greenBar;
    private UISprite _greenBarEx;
    private float _lastGreenHp;
    private float _barChangeTime;
    private float _timer;

    private TweenScale _playerAngle;
    private GameObject _type_bg;
    private GameObject _detail_bg;
    private float _lastShowTime;
    /// <summary>
    /// Compared against realtimeSinceStartup, so the timeout still runs while the guide has
    /// Time.timeScale at 0.
    /// </summary>
    private const float _toglleTime = 2;

    private bool _isGreenBarExChange = false;
    private float _changeValue = 0;
    /// <summary>
    /// Time in seconds for BarEx to catch up. If BarEx is at 0.8 and health drops to 0.5, the drain
    /// rate is 0.3 / 0.5 = 0.6 per second, so it arrives in about 0.5 s.
    /// </summary>
    private float _changeValueTime = 0.5f;

    private UILabel _tipLabel;

    //计时条
    private UISprite _BarType;
    private UISprite _DescriptionBar;

    void Awake()
    {
        _type_bg = transform.Find("Type").gameObject;
        _types = _type_bg.GetComponent<UISprite>();
        _type_bg.SetActive(true);

        _detail_bg = transform.Find("Detail").gameObject;
        _detail_bg.SetActive(false);

        _tipLabel = _detail_bg.transform.Find("tip").GetComponent<UILabel>();
        _solderName = _detail_bg.transform.Find("Name").GetComponent<UILabel>();
        _level = _detail_bg.transform.Find("Level").GetComponent<UILabel>();
        _type_compare = _detail_bg.transform.Find("Type").GetComponent<UISprite>();
        _greenBar = _detail_bg.transform.Find("Bar").GetComponent<UISprite>();
        _greenBarEx = _detail_bg.transform.Find("BarEx").GetComponent<UISprite>();
        // Tween added at runtime that grows the x scale from 0 to 1 over 0.3 s. It stays disabled
        // until PlayerTweenAna plays it.
        _playerAngle = gameObject.AddComponent<TweenScale>();
        _playerAngle.from = new Vector3(0, 1f, 1f);
        _playerAngle.to = new Vector3(1f, 1f, 1f);
        _playerAngle.duration = 0.3f; ;
        _playerAngle.enabled = false;


        //显示血条上的计时条
        _BarType = _type_bg.transform.Find("Time").GetComponent<UISprite>();
        _DescriptionBar = _detail_bg.transform.Find("Time").GetComponent<UISprite>();
        _DescriptionBar.fillAmount = 0;
        _BarType.fillAmount = 0;
        // _bg is declared lower in the class but must be cached here, because initShow writes its
        // sprite name.
        _bg = _detail_bg.transform.Find("Bg").GetComponent<UISprite>();
        EventManager.GetInstance().addEvent(EventKey.GuiderTexieSoliderOver, GuiderSoliderTag);
    }

    void Update()
    {
        // _lastShowTime starts at 0, so a bar that has never been shown falls to the compact view
        // once two seconds of real time have passed since startup. ShowAllInfo(false) keeps the
        // object active in that compact view.
        if (Time.realtimeSinceStartup - _lastShowTime > _toglleTime && gameObject.activeSelf)
        {
            ShowAllInfo(false);
            _ifShow = false;
        }

        //延迟播放一定的动画
        if ((_greenBarEx.fillAmount > _lastGreenHp) && _isGreenBarExChange)
        {
            _greenBarEx.fillAmount -= _changeValue * Time.deltaTime;
        }
        else
        {
            _isGreenBarExChange = false;
        }



        if (_timer > 0)
        {
            // Falls from 1 toward 0 over _barChangeTime seconds of scaled time. With a time of 4,
            // _timer loses 0.25 per second.
            _timer -= Time.deltaTime / _barChangeTime;
            // Only the Time sprites that are active are updated; the inactive one keeps its last
            // fill until the next frame in which it is active.
            if (_DescriptionBar.gameObject.activeSelf)
            {
                _DescriptionBar.fillAmount = _timer;
            }
            if (_BarType.gameObject.activeSelf)
            {
                _BarType.fillAmount = _timer;
            }
        }
    }

    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.GuiderTexieSoliderOver, GuiderSoliderTag);
    }


    //血条引导
    void GuiderSoliderTag(object param, int key)
    {
        // The guide starts only for this step check and only on an active bar; PlanTool calls
        // ClickGuiderType later under the named task.
        if (GuiderManager.StepCheck(14, 1, 1) && gameObject.activeSelf)
        {
            PlanTool.instance.AddFrameTask("waittoshowsolidertagguider", 2, ClickGuiderType);
        }
    }
    //玩家显示全局引导
    void ClickGuiderType(object param)
    {
        // Freezes scaled time until GuiderSoliderSkillBarOver sets it back to 1. The
        // realtime-based view timeout in Update keeps running.
        Time.timeScale = 0;
        GameObject guider = GuiderManager.CheckGuidClone(14, _type_bg.gameObject, true, GuiderSoliderTagOver);
        // Gives the guide clone a 1000 by 700 collider, so clicks across that area hit the clone.
        BoxCollider boxColl = guider.AddComponent<BoxCollider>();
        boxColl.size = new Vector3(1000, 700, 0);
    }
    //引导结束
    void GuiderSoliderTagOver(GameObject go)
    {
        GuiderSkillBar();
        //引导2
        EventManager.GetInstance().dispath(EventKey.GuiderBeginBlueBar);
    }
    //技能计数条引导 
    void GuiderSkillBar()
    {
        // Highlights whichever Time bar is visible, preferring the detailed one.
        GameObject needHigtShin = (_DescriptionBar.gameObject.activeSelf) ? _DescriptionBar.gameObject : _BarType.gameObject;
        GameObject guider = GuiderManager.CheckGuidClone(15, needHigtShin, true, GuiderSoliderSkillBarOver);
        UISprite sp = guider.GetComponent<UISprite>();
        if(sp!=null)
        {
            // The clone's fill is forced full so the whole bar is shown even when the countdown is
            // empty.
            sp.fillAmount = 1;
        }
        BoxCollider boxColl = guider.AddComponent<BoxCollider>();
        boxColl.size = new Vector3(1000, 700, 0);
    }
    //引导2结束
    void GuiderSoliderSkillBarOver(GameObject go)
    {
        GuiderBehavior.lastNeedRemove = null;
        GuiderManager.CleanGuider();
        Time.timeScale = 1f;

    }


    private void PlayerTweenAna(bool ifPositive = true)
    {
        if (ifPositive)
        {
            // Resetting first makes every show grow from zero width, even if the tween had already
            // finished.
            _playerAngle.ResetToBeginning();
            _playerAngle.PlayForward();
        }
        else
        {
            _playerAngle.PlayReverse();
        }
    }
    private void SetColor(Color color)
    {
        _tipLabel.color = color;
        _solderName.color = color;
        _level.color = color;
    }
    public void initShow(int type, Color color)
    {
        // type is a 1-based index into gl.soldierTypeNames. An out-of-range type is ignored and
        // leaves the previous name, background, icons and colours in place.
        if (type < 1 || type > gl.soldierTypeNames.Length) return;

        _type = type;
        _solderName.text = gl.soldierTypeNames[type - 1];

        // Type 1 gets the "jejeralbg" background and every higher type gets "specbg".
        _bg.spriteName = type > 1 ? "specbg" : "jejeralbg";
        _type_compare.spriteName = getTypeIconName(type);
        // Icon sprite names are just the type number as text, so type 3 uses sprite "3".
        _types.spriteName = getTypeIconName(type);
        SetColor(color);
    }

    // 显示完全的血条

    public void ShowAllInfo(bool isCommplex = true)
    {
        gameObject.SetActive(true);
        // True shows only the detailed panel; false shows only the compact type icon.
        _type_bg.SetActive(!isCommplex);
        _detail_bg.SetActive(isCommplex);
    }

    /// <summary>
    /// 开启计时
    /// </summary>
    /// <param name="time"></param>
    public void StartTimer(float time)
    {
        _barChangeTime = time;
        // The countdown runs from a full fill of 1, and Update lowers it at a rate set by time.
        _timer = 1f;
    }

    /// <summary>
    ///  清除计时
    /// </summary>
    public void CleanTimer()
    {
        _timer = 0f;
    }

    UISprite _bg;   //血条背景

    public void updateRefresh(Vector3 position, float greenHp, int action)
    {
        // The method returns without moving the bar while there is no enabled main camera or no UI
        // camera can be found.
        if (Camera.main == null)
        {
            return;
        }
        if (!Camera.main.enabled)
        {
            return;
        }
        // When NGUI has no last camera yet, the Camera under the first UIRoot is stored as
        // UICamera.lastCamera.
        if (UICamera.lastCamera == null)
        {
            UIRoot root = UIRoot.list[0];
            if (root == null)
            {
                return;
            }
            Camera camUI = root.transform.GetComponentInChildren<Camera>();
            UICamera.lastCamera = camUI;
            if (UICamera.lastCamera == null)
            {
                return;
            }
        }

        // Position is reassigned from the world point on every call, so the offset added by
        // adjustPosAndScale does not pile up between refreshes.
        transform.position = glFuncion.WorldToUI(position);

        _greenBar.fillAmount = greenHp;

        if (gl.isGuifuMode)   // 归附模式
        {
            string tmpStr;
            // In this mode the label shows enemyNum times action capped at 70. For example, 3 × 20
            // gives "60" and 4 × 20 gives "70".
            if (gl.enemyNum * action >= 70)
            {
                tmpStr = "70";
            }
            else
            {
                tmpStr = string.Empty + gl.enemyNum * action;
            }
            _level.text = tmpStr;
        }
        else
        {
            _level.text = action.ToString();
        }

        adjustPosAndScale();

        _lastGreenHp = greenHp;

        // Only a drop in health arms the trail. When health rises, BarEx is left where it is.
        if (_greenBarEx.fillAmount > _lastGreenHp)
        {
            _changeValue = (_greenBarEx.fillAmount - _lastGreenHp) / _changeValueTime;
            _isGreenBarExChange = true;
        }
    }

    public void checkBloodBar(bool  isInterval = true)
    {
        _checkInsue = isInterval;
    }

    /// <summary>
    /// 屏幕视野变化时同时改变血条的大小以及位置 
    /// </summary>
    private void adjustPosAndScale()
    {
        // A field of view above 60 or between 10 and 60 adds 15 to y. Only a view below 10 adds
        // 20.
        float changeScale = Camera.main.fieldOfView;
        Vector3 upP = transform.localPosition;
        if (changeScale > _lastActive - 10)
        {
            transform.localPosition = new Vector3(upP.x, upP.y + 15, upP.z);
            return;
        }
        if (changeScale < 10)
        {
            transform.localPosition = new Vector3(upP.x, upP.y + 20, upP.z);
            return;
        }

        transform.localPosition = new Vector3(upP.x, upP.y + 15, upP.z);

    }

    // 呈现镜头下的血条
    public void showBloodBar()
    {
        // The timestamp is refreshed on every call, so repeated calls keep the detailed view open.
        _lastShowTime = Time.realtimeSinceStartup;

        if (_ifShow)
        {
            return;
        }
        _ifShow = true;
        gameObject.SetActive(true);
        ShowAllInfo();
        PlayerTweenAna();
    }

    private string getTypeIconName(int type)
    {
        return type.ToString();
    }

    public int getType(string typeName)
    {
        // Maps a name back to its 1-based type. An unknown name returns 1, the same as the first
        // type.
        for (int i = 0; i < gl.soldierTypeNames.Length; i++)
        {
            if (string.Equals(gl.soldierTypeNames[i], typeName))
            {
                return i + 1;
            }
        }

        return 1;
    }

}
