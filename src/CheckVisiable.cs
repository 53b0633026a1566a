/*
 * Tracks whether four edge markers are on screen so that movement toward an edge can be blocked.
 * Each instance is set to one side, and Unity's visibility callbacks write that side's static
 * flag. The static CanMover methods return true while that side's marker is not visible. The flags
 * are shared, so if two instances use the same side, the latest callback decides.
 */
using UnityEngine;

/// <summary> 检测视野是否可见
/// </summary>
public class CheckVisiable : MonoBehaviour {

    public enum Pos { left=1,right=2,up=3,down=4}
    public Pos posValue = Pos.left;

    // 视野是否可见
    public  static bool isLeftVisiable = false;
    public  static bool isRightVisiable = false;
    public  static bool isUpVisiable = false;
    public  static bool isDownVisiable = false;

    /// <summary>
    /// Unity sends this and OnBecameInvisible only to objects with a Renderer, and counts any
    /// camera that renders it.
    /// </summary>
    void OnBecameVisible()
    {        
        SetValue(true);
    }

    void OnBecameInvisible() 
    {
        SetValue(false);
    }

    void SetValue(bool value) 
    {
        switch (posValue)
        {
            case Pos.left:
                isLeftVisiable = value;
                break;
            case Pos.right:
                isRightVisiable = value;
                break;
            case Pos.up:
                isUpVisiable = value;
                break;
            case Pos.down:
                isDownVisiable = value;
                break;
            default:
                break;
        }  
    }
    /// <summary>
    /// For example, while the left marker is on screen, isLeftVisiable is true and CanMoverLeft
    /// returns false.
    /// </summary>
    public  static bool CanMoverLeft()
    {
        return !isLeftVisiable;
    }
    public  static bool CanMoverRight()
    {
        return !isRightVisiable;
    }
    public   static bool CanMoverUp()
    {
        return !isUpVisiable;
    }
    public  static bool CanMoverDown()
    {
        return !isDownVisiable;
    }

}
