// 任务记录里 specsingle 类型的数据编号：金币和能量上报的是当前总数，任务取出现过的最大值（TaskData.UpdateSpec 中的 7、8）
public enum DataEnum
{
    Money = 7,
    Energe = 8,
}
