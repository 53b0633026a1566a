/*
 * Shows one weapon in an NGUI slot. Awake caches optional child widgets by name, and refresh fills
 * them from a WeaponData, or calls clean when given null. Also provides the static aptitude-name
 * tables and GetAptName, which PropUnion reads too, and ShowStar, which builds a reusable
 * five-star row. refresh is the only method that checks _weaponData for null; ShowAptitude,
 * RefreshRed and SetSelected(true) read it directly, so they need a weapon to have been assigned.
 * SetSelected moves the slot sideways and broadcasts the selected weapon's id through
 * EventManager.
 */
using UnityEngine;
using System;

public class WeaponUnion : MonoBehaviour
{
    /// <summary>
    /// Set by refresh and cleared to null by clean.
    /// </summary>
    public WeaponData _weaponData;
    private UILabel mUInameLabel;
    private UISprite mUIicon;
    private UILabel mUIloadPosLabel;
    private UISprite mUIloadPosIcon;
    private UILabel mUIpower;
    private UISprite mUIPowerBar;
    private UILabel mUIPriceLabel;
    private UISprite mUIType;
    private UILabel mUIDesLabel;
    private UILabel mUICaliberLabel;
    private UILabel mUIGunLenLabel;
    private UILabel mUIWeightLabel;
    private GameObject mUISpecFlag;
    private GameObject mUIAphitude;
    private GameObject mUIStarRoot;
    private GameObject mSelectedFlag;
    private GameObject mUIRedFlag;
    /// <summary>
    /// Both tables are 1-based through GetAptName (aptitude 1 → index 0). PropUnion also reads
    /// aptTitle[0] directly as its fallback.
    /// </summary>
    public static string[] aptType = new string[5] { "whiterect", "greenrect", "bluerect", "purplerect", "yellorect" };
    public static string[] aptTitle = new string[5] { "whitetitle", "greentitle", "bluetitle", "purpletitle", "yellotitle" };
    /// <summary>
    /// Each child is optional and a missing one leaves its field null. The selection marker starts
    /// hidden, so SetSelected controls when it appears.
    /// </summary>
    void Awake()
    {

        Transform tmpTran = transform.Find("SpecFlag");
        if (tmpTran != null)
        {
            mUISpecFlag = tmpTran.gameObject;
        }
        Transform redTran = transform.Find("Red");
        if (redTran != null)
        {
            mUIRedFlag = redTran.gameObject;
        }
        Transform powerTran = transform.Find("PowerBar");
        if (powerTran != null)
        {
            mUIPowerBar = powerTran.GetComponent<UISprite>();
        }

        Transform tmpTran2 = transform.Find("Star");
        if (tmpTran2 != null)
        {
            mUIStarRoot = tmpTran2.gameObject;
        }
        Transform aptitude = transform.Find("Aptitude");
        if (aptitude != null)
        {
            mUIAphitude = aptitude.gameObject;
        }
        Transform typeTran = transform.Find("Type");
        if (typeTran != null)
        {
            mUIType = typeTran.GetComponent<UISprite>();
        }
        Transform descTran = transform.Find("Des");
        if (descTran != null)
        {
            mUIDesLabel = descTran.GetComponent<UILabel>();
        }

        Transform tmpTran3 = transform.Find("Name");
        if (tmpTran3 != null)
        {
            mUInameLabel = tmpTran3.GetComponent<UILabel>();
        }
        Transform tmpTran4 = transform.Find("Icon");
        if (tmpTran4 != null)
        {
            mUIicon = tmpTran4.GetComponent<UISprite>();
        }
        Transform selectedTran = transform.Find("Selected");
        if (selectedTran != null)
        {
            mSelectedFlag = selectedTran.gameObject;
            mSelectedFlag.SetActive(false);
        }

        Transform loadPosTran = transform.Find("LoadPos");
        if (loadPosTran != null)
        {
            mUIloadPosLabel = loadPosTran.GetComponent<UILabel>();
            // Both component types are requested from the same node, so either the text or the
            // icon branch in refresh applies, depending on which component the prefab carries.
            mUIloadPosIcon = loadPosTran.GetComponent<UISprite>();
        }
        Transform tmpTran5 = transform.Find("Power");
        if (tmpTran5 != null)
        {
            mUIpower = tmpTran5.GetComponent<UILabel>();
        }
        Transform tmpTran6 = transform.Find("Price");
        if (tmpTran6 != null)
        {
            mUIPriceLabel = tmpTran6.GetComponent<UILabel>();
        }

        Transform caliberTran = transform.Find("Caliber");
        if (caliberTran != null)
        {
            mUICaliberLabel = caliberTran.GetComponent<UILabel>();
        }

        Transform gunLenTran = transform.Find("Gunlen");
        if (gunLenTran != null)
        {
            mUIGunLenLabel = gunLenTran.GetComponent<UILabel>();
        }

        Transform weightTran = transform.Find("Weight");
        if (weightTran != null)
        {
            mUIWeightLabel = weightTran.GetComponent<UILabel>();
        }
    }

    public WeaponData getWeaponData()
    {
        return _weaponData;
    }

    /// <summary>
    /// A null weapon is routed to clean. Otherwise every present widget is filled, and the
    /// aptitude, star and red-flag parts follow, relying on the non-null weapon.
    /// </summary>
    public void refresh(WeaponData data,int selectWeaponid=-1)
    {
        _weaponData = data;
        if (_weaponData == null)
        {
            clean();
            return;
        }
        if (mUInameLabel != null)
        {
            mUInameLabel.text = data.name;
        }
        if (mUISpecFlag != null)
        {
            mUISpecFlag.SetActive(_weaponData.isBroken);
        }
        if (mUIloadPosLabel != null)
        {
            // The main-hand text is the default. loadPos back switches to the off-hand text, and
            // loadPos no blanks the label.
            string tmp_str = "主手";
            if (data.loadPos == (int)WeaponData.LoadPos.back)
            {
                tmp_str = "副手";
            }
            if (data.loadPos == (int)WeaponData.LoadPos.no)
            {
                tmp_str = "";
            }
            mUIloadPosLabel.text = tmp_str;
        }
        if (mUIloadPosIcon != null)
        {
            string tmp_str2 = "mainicon";
            if (data.loadPos == (int)WeaponData.LoadPos.back)
            {
                tmp_str2 = "backicon";
            }
            if (data.loadPos == (int)WeaponData.LoadPos.no)
            {
                tmp_str2 = "";
            }
            mUIloadPosIcon.spriteName = tmp_str2;
        }
        if(mUIpower!=null)
        {
            mUIpower.text = data.huolizhi.ToString();
        }
        if (mUIPowerBar != null)
        {
            // The bar fills by progress steps. For example, if fullStarCount were 5 and the config
            // allows breaking, count becomes 5+1+1 = 7; a bought, unbroken 3-star weapon gives now
            // = 4, so the fill is 4/7 ≈ 0.57.
            int count = 0;
            if (data.IfCanBreakCfg())
            {
                count = WeaponData.fullStarCount+1;
            }
            else
            {
                count = WeaponData.fullStarCount;
            }
            count++;//1全亮
            int breno = data.isBroken ? 1 : 0;
            int buyno = data.buyFlag ? 1 : 0;//购买为1
            int now = data.Star + breno + buyno;
            mUIPowerBar.fillAmount = (float)now / (float)count;
        }
        if (mUIicon != null)
        {
            mUIicon.spriteName = data.id.ToString();
            if (data.isBroken)
            {
                // Broken weapons switch to a separate sprite made of the id plus "b", e.g. 12
                // becomes "12b".
                mUIicon.spriteName = data.id + "b";
            }
        }
        if (mUIDesLabel != null)
        {
            mUIDesLabel.text = data.desc;
        }
        if (mUIPriceLabel != null)
        {
            // The Price label is filled from ammunition, Weight from wheelBase and Gunlen from
            // granenadeLen.
            mUIPriceLabel.text = data.ammunition.ToString();
        }
        if (mUIWeightLabel != null)
        {
            mUIWeightLabel.text = data.wheelBase;
        }
        if (mUICaliberLabel != null)
        {
            mUICaliberLabel.text = data.caliber;
        }
        if (mUIGunLenLabel != null)
        {
            mUIGunLenLabel.text = data.granenadeLen;
        }
        if (mUIType != null)
        {
            // Type 2 uses "snipertype", type 3 uses "spectype", and every other value falls back
            // to "tujitype".
            int tmp_type = data.type;
            string tmp_str3 = "tujitype";
            if (tmp_type == 2)
            {
                tmp_str3 = "snipertype";
            }
            if (tmp_type == 3)
            {
                tmp_str3 = "spectype";
            }
            mUIType.spriteName = tmp_str3;
        }
        // Both calls below read _weaponData without checking it, which is fine only because the
        // null case returned earlier.
        ShowAptitude();
        if (mUIStarRoot != null)
        {
            ShowStar(mUIStarRoot, _weaponData.Star);
        }

        RefreshRed(selectWeaponid);
    }

    /// <summary>
    /// Blanks the text, icons and power bar and hides the broken and red flags. The price label,
    /// aptitude sprites, stars and selection marker keep their previous state.
    /// </summary>
    public void clean()
    {
        _weaponData = null;
        if (mUISpecFlag != null)
        {
            mUISpecFlag.SetActive(false);
        }
        if (mUInameLabel != null)
        {
            mUInameLabel.text = string.Empty;

        }
        if (mUIloadPosLabel != null)
        {
            mUIloadPosLabel.text = string.Empty;
        }
        if (mUIpower != null)
        {
            mUIpower.text = string.Empty;
        }
        if (mUIicon != null)
        {
            mUIicon.spriteName = string.Empty;
        }
        if (mUIDesLabel != null)
        {
            mUIDesLabel.text = string.Empty;
        }
        if (mUIloadPosIcon != null)
        {
            mUIloadPosIcon.spriteName = string.Empty;
        }
        if (mUIWeightLabel != null)
        {
            mUIWeightLabel.text = string.Empty;
        }
        if (mUICaliberLabel != null)
        {
            mUICaliberLabel.text = string.Empty;
        }
        if (mUIGunLenLabel != null)
        {
            mUIGunLenLabel.text = string.Empty;
        }

        if (mUIType != null)
        {
            mUIType.spriteName = string.Empty;
        }

        if (mUIPowerBar != null)
        {
            mUIPowerBar.fillAmount = 0f;
        }
        if (mUIRedFlag != null)
        {
            mUIRedFlag.SetActive(false);
        }
    }


    /// <summary>
    /// Temporary text for the power label; the next refresh writes huolizhi back.
    /// </summary>
    public void showSpecalPower(string msg)
    {
        if (mUIpower != null)
        {
            mUIpower.text = msg;
        }
    }

    /// <summary>
    /// Expects "Rect" and "Title" children under the Aptitude node. gunAptitude 3 sets them to
    /// "bluerect" and "bluetitle".
    /// </summary>
    public void ShowAptitude()
    {
        if (mUIAphitude == null)
        {
            return;
        }
        UISprite type = mUIAphitude.transform.Find("Rect").GetComponent<UISprite>();
        string typename = GetAptName(_weaponData.gunAptitude);
        type.spriteName = GetAptName(_weaponData.gunAptitude);
        UISprite title = mUIAphitude.transform.Find("Title").GetComponent<UISprite>();
        title.spriteName = GetAptName(_weaponData.gunAptitude, true);

    }
    /// <summary>
    /// Valid aptitudes are 1 to aptType.Length (5). For example, 1 gives "whiterect", or
    /// "whitetitle" when isTitle is true; 0 or 6 gives an empty string.
    /// </summary>
    public static string GetAptName(int aptitude, bool isTitle = false)
    {
        if (aptitude < 1 || aptitude > aptType.Length)
        {
            return string.Empty;
        }
        if (isTitle)
        {
            return aptTitle[aptitude - 1];
        }
        return aptType[aptitude - 1];
    }
    /// <summary>
    /// 公用接口库
    /// </summary>
    public static void ShowStar(GameObject root, int num)
    {
        // Uses the "Union" child as a star template. On the first call, when the grid is empty, it
        // clones the template five times, and every call then colours the first num stars yellow
        // and the rest black (num 3: three yellow, two black; 0 or less: all black).
        if (root == null)
        {
            return;
        }
        UIGrid grid = root.transform.Find("Grid").GetComponent<UIGrid>();
        if (grid == null)
        {
            return;
        }
        GameObject unionNode = root.transform.Find("Union").gameObject;
        // The template itself stays hidden so that only its clones appear in the grid.
        unionNode.SetActive(false);
        if (unionNode == null)
        {
            return;
        }
        if (grid.transform.childCount == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, unionNode);
                // Clones copy the template's inactive state, so each one is switched on
                // explicitly.
                obj.SetActive(true);
            }
            grid.Reposition();
        }
        // GetChild assumes the grid holds at least five children, which the first-call fill
        // guarantees when it starts empty.
        for (int i = 1; i <= 5; i++)
        {
            GameObject starobj = grid.transform.GetChild(i - 1).gameObject;
            UISprite sprite = starobj.GetComponent<UISprite>();

            if (i <= num)
            {
                sprite.spriteName = "staryellow";
            }
            else
            {
                sprite.spriteName = "starblack";
            }
        }

    }



    /// <summary>
    /// Does nothing unless the prefab has a Selected child. Selecting shifts the slot to x = 20.79
    /// and deselecting returns it to x = 0, keeping y and z, and only selecting broadcasts
    /// weaponSelectd with the weapon id.
    /// </summary>
    public void SetSelected(bool val = true)
    {
        if (mSelectedFlag != null)
        {
            mSelectedFlag.SetActive(val);
            Vector3 tempVec = transform.localPosition;
            float tmp_x = val?20.79f:0;
            transform.localPosition = new Vector3(tmp_x, tempVec.y, tempVec.z);
            if (val)
            {
                EventManager.GetInstance().dispath(EventKey.weaponSelectd, null, _weaponData.id);
            }
        }
    }

    /// <summary>
    /// The red flag shows when the weapon can be made, have its star raised or be broken; the
    /// checks short-circuit at the first true result.
    /// </summary>
    public void RefreshRed(int selectWeaponid)
    {
        if (mUIRedFlag == null)
        {
            return;
        }
        bool value = _weaponData.CanMake(false)||_weaponData.CanUpStar()||_weaponData.CanBreak(false);
        mUIRedFlag.SetActive(value);
    }

}
