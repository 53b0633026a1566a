// 购买类型：金币 10201、能量 10202，即 PropData.SpecialPropId 的另一个名字
global using BuyType = PropData.SpecialPropId;
