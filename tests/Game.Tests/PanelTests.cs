// The gift panels, the endless menu and its wave results, and the arsenal's gun model, as a player reaches them.
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
    [Fact]
    public void GunModelShownByWeaponIdTurnsWhenDraggedAndSpinsOnFromThere()
    {
        GameObject models = Make("GunModel");
        foreach (string id in new[] { "1020002", "1020007" }) { GameObject m = Make(id, models); Make(id + "g", m); Make(id + "g_tupo", m); }
        UIGunModelManager manager = models.AddComponent<UIGunModelManager>();
        manager.ShowWeapon(1020007, 0, UIGunModelManager.ShowPos.UIDetail, true);
        Transform gun = models.transform.Find("1020007");
        Assert.True(gun.gameObject.activeSelf);
        Assert.False(models.transform.Find("1020002").gameObject.activeSelf);
        Assert.True(gun.Find("1020007g_tupo").gameObject.activeSelf);
        Assert.False(gun.Find("1020007g").gameObject.activeSelf);

        Engine.Step();
        Assert.Equal(0.2f, gun.localEulerAngles.y, 2);
        UICamera.currentTouch = new UICamera.MouseOrTouch(); // NGUI's camera hands the drag on
        gun.gameObject.SendMessage("OnDrag", new Vector2(-60, 0));
        gun.gameObject.SendMessage("OnDragEnd");
        Assert.Equal(30.2f, gun.localEulerAngles.y, 2);
        Engine.Step();
        Assert.Equal(30.4f, gun.localEulerAngles.y, 2);
    }
}
