/*
 * Keeps the player's level, experience and four stats as static properties stored in PlayerPrefs
 * under fixed keys. Every setter updates the field and writes the key at once. The level and
 * experience getters load from PlayerPrefs only while the field holds its default, and the stat
 * getters read PlayerPrefs every time. Several alias properties route to the same level or
 * experience storage.
 */
using UnityEngine;

public class pl
{
    private static int playerlevelexp;
    private static int playerlevel = 1;
    private static float playerHP;
    private static float playerDEF;
    private static float playerSpeed;
    private static float playerCrit;


    public static int nowLevelExp
    {
        get
        {
            // Here 0 also means "not loaded", so a stored experience of 0 is read again on each
            // get.
            if (playerlevelexp == 0)
            {
                playerlevelexp = PlayerPrefs.GetInt("playerlevelexp", 0);
            }
            return playerlevelexp;
        }
        set
        {
            playerlevelexp = value;
            PlayerPrefs.SetInt("playerlevelexp", playerlevelexp);
        }
    }

    public static int nowLevel
    {
        get
        {
            // Likewise, 1 means "not loaded" for the level, which defaults to 1 if the key is
            // missing.
            if (playerlevel == 1)
            {
                playerlevel = PlayerPrefs.GetInt("playerlevel", 1);
            }
            return playerlevel;
        }
        set
        {
            playerlevel = value;
            PlayerPrefs.SetInt("playerlevel", playerlevel);
        }
    }


    public static float nowPlayerHP
    {
        get
        {
            // Always reads PlayerPrefs, defaulting to 0; the field only mirrors the last read or
            // write.
            playerHP = PlayerPrefs.GetFloat("playerHP", 0);
            return playerHP;
        }
        set
        {
            playerHP = value;
            PlayerPrefs.SetFloat("playerHP", playerHP);
        }
    }

    public static float nowPlayerDEF
    {
        get
        {
            playerDEF = PlayerPrefs.GetFloat("playerDEF", 0);
            return playerDEF;
        }
        set
        {
            playerDEF = value;
            PlayerPrefs.SetFloat("playerDEF", playerDEF);
        }
    }


    public static float nowPlayerSpeed
    {
        get
        {
            playerSpeed = PlayerPrefs.GetFloat("playerSpeed", 0);
            return playerSpeed;
        }
        set
        {
            playerSpeed = value;
            PlayerPrefs.SetFloat("playerSpeed", playerSpeed);
        }
    }

    public static float nowPlayerCrit
    {
        get
        {
            playerCrit = PlayerPrefs.GetFloat("playerCrit", 0);
            return playerCrit;
        }
        set
        {
            playerCrit = value;
            PlayerPrefs.SetFloat("playerCrit", playerCrit);
        }
    }

    /// <summary>
    /// lv and exp are short names for the level and the experience.
    /// </summary>
    public static int lv { get { return nowLevel; } set { nowLevel = value; } }
    public static int exp { get { return nowLevelExp; } set { nowLevelExp = value; } }
    // init loads the player's stats by this index, which is the player's level.
    public static int SelectPlayerIndex { get { return nowLevel; } set { nowLevel = value; } }
    // The menu's names for the player's level and experience
    public static int MainPlayer { get { return nowLevel; } set { nowLevel = value; } }
    /// <summary>
    /// Every level alias here, myClassID included, reads and writes the same playerlevel key, so
    /// they never hold different values.
    /// </summary>
    public static int myClassID { get { return nowLevel; } set { nowLevel = value; } }
    public static int currentLV { get { return nowLevel; } set { nowLevel = value; } }
    /// <summary>
    /// Shares the experience key with exp.
    /// </summary>
    public static int experience { get { return nowLevelExp; } set { nowLevelExp = value; } }
}
