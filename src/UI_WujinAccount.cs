/*
 * Shows the result of an endless-mode round: Start clears gl combat values and fills the wave
 * label, Update keeps the score label current, and confirm moves on to the next battle scene.
 */
using UnityEngine;

public class UI_WujinAccount : MonoBehaviour {
    private UILabel waveText;
    private UILabel scoreText;
    private GameObject confirmBut;

    private bool isScene2;

	// Use this for initialization
	void Start () {
        gl.shootSpeedScale = 0;
        gl.kill = 0;
        gl.isCanMove = false;
        gl.isPause = false;
        waveText = transform.Find(" wave").GetComponent<UILabel>();
        scoreText = transform.Find("score").GetComponent<UILabel>();
        confirmBut = transform.Find("confirm").gameObject;
        UIEventListener.Get(confirmBut).onClick = GotoWujinScene2;
        // Total waves shown: for example, wujinWaveTotal 3, curWave 2 and LevelStatusCount 5 give
        // 3 + 1 * 5 = 8.
        waveText.text = "" + (gl.wujinWaveTotal + (gl.curWave - 1) * gl.LevelStatusCount);
	}
	
	// Update is called once per frame
	void Update () {
        scoreText.text = "" + gl.wujinScore;

    }

    void GotoWujinScene2(GameObject g) {
        EventManager.GetInstance().dispath(EventKey.BgmFade, null, 1);
        gl.Boss1IsComing = false;
        gl.curWave++;

        // Odd battles load wujin101 and even ones wujin102, as UI_WujinAwardFail picks them.
        if (gl.curWave % 2 == 1) {
            Loading.GetInstance().loadScene("wujin101");
        }
        else if (gl.curWave % 2 == 0) {
            Loading.GetInstance().loadScene("wujin102");
        }
    }
}
