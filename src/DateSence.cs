/*
 * Holds one row of the level scene settings: the view fields and camera sensitivities for
 * squatting and for scoped rifle and sniper aim, and the left, right, up and down look limits at
 * three covers. SetSenceDate fills an instance from the row's columns in one call, and the public
 * fields are read directly afterwards.
 */
using UnityEngine;

/// <summary>
/// 一行关卡场景设置（levelSettingDate）：蹲下和开镜时的视野、镜头灵敏度
/// </summary>
public class DateSence {
    public float cameraFov;   //蹲下视野
    public float cfqShootCamField;         //冲锋枪/步枪开镜视野
    public float sniperShootCamField;         //狙击枪开镜视野
    public float squatCamMoveSens;           //蹲下镜头灵敏度
    public float cfqCamMoveSens;           //冲锋枪/步枪开镜灵敏度
    public float sniperCamMoveSens;           //狙击枪开镜灵敏度
    // The row's id and the look limits at covers 01-03 (truck, car, wood), for PlayerViewClamp
    public int RowID;
    public float HideTruckLeftViewCamp, HideTruckRightViewCamp, HideTruckUptViewCamp, HideTruckDownViewCamp;
    public float HideCarLeftViewCamp, HideCarRightViewCamp, HideCarUptViewCamp, HideCarDownViewCamp;
    public float HideWoodLeftViewCamp, HideWoodRightViewCamp, HideWoodUpdViewCamp, HideWoodDownViewCamp;

    /// <summary>
    /// Takes the row in column order and copies the squat, scoped-rifle and sniper values and the
    /// limits of covers 01 to 03; until this runs, every field reads 0.
    /// </summary>
    public void SetSenceDate(int ID, int Level, float SquatCamField, float CFQShootCamField, float SniperShootCamFiled,
        float SquatCamMoveSens, float CFQCamMoveSens, float SniperCamMoveSens, float CharRunSpeedBase, int CharBarrNum,
        float CharBarr01, int CharBarr01_Left, int CharBarr01_Right, int CharBarr01_Up, int CharBarr01_Down,
        float CharBarr02, int CharBarr02_Left, int CharBarr02_Right, int CharBarr02_Up, int CharBarr02_Down,
        float CharBarr03, int CharBarr03_Left, int CharBarr03_Right, int CharBarr03_Up, int CharBarr03_Down,
        float CharBarr04, float CharBarr04_Left, float CharBarr04_Right, float CharBarr04_Up, float CharBarr04_Down)
    {
        // The squat view field is stored as cameraFov, so readers of the squat view use that name.
        cameraFov = SquatCamField;
        cfqShootCamField = CFQShootCamField;
        sniperShootCamField = SniperShootCamFiled;
        squatCamMoveSens = SquatCamMoveSens;
        cfqCamMoveSens = CFQCamMoveSens;
        sniperCamMoveSens = SniperCamMoveSens;
        RowID = ID;
        // The cover limits arrive as ints and widen to float. Cover 01 is the truck, 02 the car
        // and 03 the wood, so a CharBarr02_Left of 30 gives HideCarLeftViewCamp 30f.
        HideTruckLeftViewCamp = CharBarr01_Left; HideTruckRightViewCamp = CharBarr01_Right; HideTruckUptViewCamp = CharBarr01_Up; HideTruckDownViewCamp = CharBarr01_Down;
        HideCarLeftViewCamp = CharBarr02_Left; HideCarRightViewCamp = CharBarr02_Right; HideCarUptViewCamp = CharBarr02_Up; HideCarDownViewCamp = CharBarr02_Down;
        HideWoodLeftViewCamp = CharBarr03_Left; HideWoodRightViewCamp = CharBarr03_Right; HideWoodUpdViewCamp = CharBarr03_Up; HideWoodDownViewCamp = CharBarr03_Down;
    }
}
