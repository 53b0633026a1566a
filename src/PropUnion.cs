/*
 * Shows one item in an NGUI row. Awake looks up optional child widgets by fixed names and caches
 * them. refreshUI later copies a PropData's name, counts, price, description and config-driven
 * sprites into whichever of those widgets were found. Each widget write is guarded by a null
 * check, so the script works on prefabs that contain only some of the children. Awake must run
 * before refreshUI, otherwise every cached field is still null and nothing is drawn; border
 * sprites come partly from WeaponUnion's static tables.
 */
using UnityEngine;

public class PropUnion : MonoBehaviour
{
    private UILabel mUInameLabel;
    private UILabel mUIhasnumLabel;
    private UILabel mUInumLbl;

    private UILabel mUIpriceLbl;
    private UILabel mUIdesLabel;
    private UISprite mUIicon;
    private UISprite mUIpriceType;
    /// <summary>
    /// Indexed directly by the config aptitude with no range check, so aptitude must be 0–5: 0
    /// gives "bdgrey", 2 gives "bdgreen".
    /// </summary>
    private static string[] boderColors = { "bdgrey", "bdwhite", "bdgreen", "bdblue", "bdpurple", "bdyellow" };
    private UISprite mUIBD;
    private UILabel mUINumEx;
    private UISprite mUIAptTitle;
    private UISprite mUIAptBd;
    /// <summary>
    /// Replaced on every refreshUI call, including with null.
    /// </summary>
    public PropData mCurPropData;

    /// <summary>
    /// Each lookup is optional; a missing child leaves its field null, and refreshUI skips that
    /// widget.
    /// </summary>
    private void Awake()
    {
        Transform tmpTran = transform.Find("PriceType");
        if (tmpTran != null)
        {
            mUIpriceType = tmpTran.GetComponent<UISprite>();
        }

        Transform apt = transform.Find("Apt");
        if (apt != null)
        {
            mUIAptBd = apt.GetComponent<UISprite>();
        }

        Transform bd = transform.Find("Bd");
        if (bd != null)
        {
            mUIBD = bd.GetComponent<UISprite>();
        }
        Transform numex = transform.Find("NumEx");
        if (numex != null)
        {
            mUINumEx = numex.GetComponent<UILabel>();
        }


        Transform titleTran = transform.Find("Title");
        if (titleTran != null)
        {
            mUIAptTitle = titleTran.GetComponent<UISprite>();
        }


        Transform nameTran = transform.Find("Name");
        if (nameTran != null)
        {
            mUInameLabel = nameTran.GetComponent<UILabel>();
        }
        Transform tmpTran3 = transform.Find("Num");
        if (tmpTran3 != null)
        {
            mUInumLbl = tmpTran3.GetComponent<UILabel>();
        }
        Transform tmpTran4 = transform.Find("HasNum");
        if (tmpTran4 != null)
        {
            mUIhasnumLabel = tmpTran4.GetComponent<UILabel>();
        }
        Transform tmpTran5 = transform.Find("Price");
        if (tmpTran5 != null)
        {
            mUIpriceLbl = tmpTran5.GetComponent<UILabel>();
        }
        Transform desTran = transform.Find("Des");
        if (desTran != null)
        {
            mUIdesLabel = desTran.GetComponent<UILabel>();
        }
        Transform TmpTran2 = transform.Find("Icon");
        if (TmpTran2 != null)
        {
            mUIicon = TmpTran2.GetComponent<UISprite>();
        }
    }
    /// <summary>
    /// On null data this returns after storing null, and every label and sprite keeps whatever the
    /// previous refresh wrote.
    /// </summary>
    public void refreshUI(PropData data)
    {
        mCurPropData = data;
        // Config is read before the null check so the field is reset even when data is null;
        // mUIpriceType below is only set when the config exists.
        PropCfgData propdata = data != null ? mCurPropData.GetCfg() : null;
        if (data == null)
        {
            return;
        }
        if (mUInameLabel != null)
        {
            mUInameLabel.text = data.curName;
        }
        if (mUInumLbl != null)
        {
            // Both count labels are shown and filled here; the block at the end of the method then
            // blanks one of them.
            mUInumLbl.gameObject.SetActive(true);
            mUInumLbl.text = "*" + data.num.ToString();
        }
        if (mUINumEx != null)
        {
            mUINumEx.gameObject.SetActive(true);
            mUINumEx.text = data.num.ToString();
        }
        if (mUIhasnumLabel != null)
        {
            mUIhasnumLabel.text = data.CurPlayerNum().ToString();
        }
        if (mUIpriceLbl != null)
        {
            mUIpriceLbl.text = data.price.ToString();
        }
        if (mUIpriceType != null && propdata != null)
        {
            // A config mptype of 1 selects "moneya"; any other value selects "energyicon".
            mUIpriceType.spriteName = (propdata.mptype == 1) ? "moneya" : "energyicon";
        }
        if (mUIdesLabel != null)
        {
            mUIdesLabel.text = data.desText;
        }
        if (mUIicon != null)
        {
            // The icon atlas is keyed by the numeric id, so id 7 uses sprite "7".
            mUIicon.spriteName = data.id.ToString();
        }

        if (mUIAptTitle != null)
        {
            string tmp_title = string.Empty;
            // Only ids 1, 2 and 3 have a title sprite; any other id sets an empty sprite name.
            switch (data.id)
            {
                case 1:
                    tmp_title = "shouleititle";
                    break;
                case 2:
                    tmp_title = "rpgtitle";
                    break;
                case 3:
                    tmp_title = "yiliaotitle";
                    break;
                default:
                    break;
            }
            mUIAptTitle.spriteName = tmp_title;
        }
        if (mUIBD != null)
        {
            if (propdata == null)
            {
                mUIBD.spriteName = boderColors[0];
            }
            else
            {
                // Aptitude 2 picks boderColors[2] = "bdgreen". This matches WeaponUnion's 1-based
                // tables, where aptitude 2 is also green.
                int tmpAp = mCurPropData.GetCfg().aptitude;
                mUIBD.spriteName = boderColors[tmpAp];
            }
        }
        if (mUIAptBd != null)
        {
            if (propdata == null)
            {
                mUIAptBd.spriteName = WeaponUnion.aptTitle[0];
            }
            else
            {
                // GetAptName is 1-based: aptitude 2 gives "greentitle", and 0 or anything above 5
                // gives an empty name.
                mUIAptBd.spriteName = WeaponUnion.GetAptName(mCurPropData.GetCfg().aptitude, true);
            }
        }

        // This runs only when both labels exist. For num 5, coin and energy keep NumEx showing "5"
        // and blank the starred label; every other id keeps "*5" and blanks NumEx.
        if (mUInumLbl != null && mUINumEx != null)
        {
            if (mCurPropData.id == PropCfgMag.coin || mCurPropData.id == PropCfgMag.energy)
            {
                mUInumLbl.text = string.Empty;
            }
            else
            {
                mUINumEx.text = string.Empty;
            }

        }
    }

    /// <summary>
    /// Overrides the name written by refreshUI until the next refresh.
    /// </summary>
    public void CustomName(string txt)
    {
        if (mUInameLabel != null)
        {
            mUInameLabel.text = txt;
        }
    }
    /// <summary>
    /// Replaces the starred count text; a later refreshUI writes "*" plus the count again.
    /// </summary>
    public void CustomNum(string txt)
    {
        if (mUInumLbl != null)
        {
            mUInumLbl.text = txt;
        }
    }
}
