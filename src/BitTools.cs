using UnityEngine;

public class BitTools
{

    /// <summary>
    /// 返回 某一位二进制数据值  
    /// </summary>
    /// <param name="value"> int型 数据 </param>
    /// <param name="index"> 下标值 0开始</param>
    /// <returns> true表示1 false表示0 </returns>
    public static bool GetBitValue(int value, int index)
    {
        // Indices outside 0..31 read as 0 rather than throwing.
        if (index > 31 || index < 0)
        {
            return false;
        }

        // Example: index 3 gives mask 8, so value 13 (1101b) returns true.
        int mask = (int)Mathf.Pow(2, index);
        int val = mask & value;
        return val == mask;
    }

    /// <summary>
    /// 设置某一位二进制的数据
    /// </summary>
    /// <param name="oldValue">源数据</param>
    /// <param name="index"> 下标值 0开始</param>
    /// <param name="val"> true表示设置1.false表示设置0</param>
    /// <returns> 返回设置后的值 int类型</returns>
    public static int SetBitValue(int oldValue, int index, bool val)
    {
        // Indices outside 0..31 return the input unchanged.
        if (index > 31 || index < 0)
        {
            return oldValue;
        }

        int data = 0;
        int mask = (int)Mathf.Pow(2, index);
        if (val)
        {
            data = mask | oldValue;
        }
        else
        {
            // Clears just this bit. Example: 13 with index 2 gives 13 & ~4 = 9.
            data = oldValue & (~mask);
        }
        return data;
    }

    public static void TestAB()
    {
    }



}
