/*
 * Drives one difficulty button on a level-select screen. It reads the stored unlock flag for its
 * difficulty type and button id from LevelDataManager, maps the flag to a LevelState, and shows
 * the lock, spinning circle, white flash and mask sprites to match. Clicking the bg mask while the
 * button can be unlocked plays the unlock, writes 2 back to the hard or nightmare flag array and
 * selects that difficulty. Clicking the button itself selects its difficulty, for hard and
 * nightmare only once unlocked. Animations are stopped when the object is destroyed.
 */
using UnityEngine;

public class LevelUnlock : MonoBehaviour
{
    //
    //  动作状态
    //
    public enum LevelState
    {
        /// <summary>
        /// setState maps the stored flags 0, 1 and 2 to unlock, canUnlock and hasUnLocked.
        /// </summary>
        unlock = 0,     // 不能解锁
        canUnlock,      // 可以解锁
        clickUnlock,    // 已经点击
        hasUnLocked,    // 已解锁
    };
    //
    //  副本枚举
    //
    public enum LevelType
    {
        general = 0,    // 普通关卡
        hard,           // 炼狱关卡
        Emeng,          // 噩梦关卡
    };
    //  粒子动画
    private UISprite m_LevelLock = null;    // 锁
    private UISprite m_LevelCircle = null;  // 闪烁粒子
    private UISprite m_LevelWhite = null;   // 白MASK
    private GameObject m_LevelMask = null;  // 半透明MASK
    private TweenAlpha m_curTweenAlpha = null; // alpha动画
    private TweenRotation m_curTweenRotation = null; // 旋转动画
    //  解锁状态
    public LevelState m_curState;
    public LevelType m_curType;
    //  按键ID
    private int m_buttonID = 1;
    //
    //  Mono
    //
    void Awake()
    {
        // Each child is optional, and a missing one leaves its field null. handleShowOrHide does
        // nothing unless lock, circle and white all exist.
        Transform tempLock = this.transform.Find("lock");
        if (tempLock != null)
        {
            m_LevelLock = tempLock.GetComponent<UISprite>();
            // The lock wobbles between -30 and 30 degrees every 0.1 seconds in ping-pong. It stays
            // disabled until playUnlockAna turns it on.
            m_curTweenRotation = m_LevelLock.gameObject.AddComponent<TweenRotation>();
            m_curTweenRotation.from = new Vector3(0.0f, 0.0f, -30.0f);
            m_curTweenRotation.to = new Vector3(0.0f, 0.0f, 30.0f);
            m_curTweenRotation.duration = 0.1f;
            m_curTweenRotation.style = UITweener.Style.PingPong;
            m_curTweenRotation.enabled = false;
        }
        Transform tempCricle = this.transform.Find("circle");
        if (tempCricle != null)
        {
            m_LevelCircle = tempCricle.GetComponent<UISprite>();
        }
        Transform tempWhite = this.transform.Find("white");
        if (tempWhite != null)
        {
            m_LevelWhite = tempWhite.GetComponent<UISprite>();
            // The white flash fades from 1 to 0 over 0.6 seconds, and its finish callback re-runs
            // handleShowOrHide.
            m_curTweenAlpha = m_LevelWhite.gameObject.AddComponent<TweenAlpha>();
            m_curTweenAlpha.from = 1.0f;
            m_curTweenAlpha.to = 0.0f;
            m_curTweenAlpha.duration = 0.6f;
            EventDelegate.Add(m_curTweenAlpha.onFinished, this.tweenFinish);
        }
        Transform tempMask = this.transform.Find("bg");
        if (tempMask != null)
        {
            m_LevelMask = tempMask.gameObject;
            // Clicking the bg mask tries to unlock, while clicking the root object selects the
            // difficulty.
            UIEventListener.Get(tempMask.gameObject).onClick = this.clicklockBtn;
        }
        UIEventListener.Get(this.gameObject).onClick = this.clickBtn;
    }
    //  销毁清理
    void OnDestroy()
    {
        this.cleariTween();
    }

    //
    //  状态\激活状态处理
    //
    private void handleShowOrHide()
    {
        if (m_LevelCircle == null || m_LevelLock == null || m_LevelWhite == null)
        {
            return;
        }
        // The mask is shown first. The clickUnlock and hasUnLocked branches below hide it again.
        if (m_LevelMask != null)
        {
            m_LevelMask.SetActive(true);
        }
        //  不能解锁状态
        if (m_curState == LevelState.unlock)
        {
            m_LevelLock.enabled = true;
            m_LevelCircle.enabled = false;
            m_LevelWhite.gameObject.SetActive(false);
        }
        //  可以解锁状态
        if (m_curState == LevelState.canUnlock)
        {
            m_LevelLock.enabled = true;
            m_LevelCircle.enabled = true;
            m_LevelWhite.gameObject.SetActive(false);
        }
        //  点击解锁状态
        if (m_curState == LevelState.clickUnlock)
        {
            m_LevelLock.enabled = false;
            m_LevelCircle.enabled = false;
            if (m_LevelMask != null)
            {
                m_LevelMask.SetActive(false);
            }
            m_LevelWhite.gameObject.SetActive(true);
        }
        //  已解锁
        if (m_curState == LevelState.hasUnLocked)
        {
            if (m_LevelMask != null)
            {
                m_LevelMask.SetActive(false);
            }
            m_LevelWhite.gameObject.SetActive(false);
            m_LevelLock.enabled = false;
            m_LevelCircle.enabled = false;
        }
    }

    /// <summary>
    /// id 从1开始
    /// </summary>
    /// <param name="id"></param>
    public void updateButtonState(int id = 1)
    {
        // Skips the work when the same button is already unlocked. id is 1-based, so id 3 reads
        // index 2 of the flag array. The range is checked against the length of isLevelHard.
        if (m_curState == LevelState.hasUnLocked && id == m_buttonID)
        {
            return;
        }
        if (id < 1 || id > LevelDataManager.GetInstance().isLevelHard.Length)
        {
            return;
        }
        m_buttonID = id;
        // General difficulty counts as unlocked without any stored flag and returns before any
        // sprite change.
        if (m_curType == LevelType.general)
        {
            m_curState = LevelState.hasUnLocked;
            return;
        }
        int state = LevelDataManager.GetInstance().isLevelHard[m_buttonID - 1];
        if (m_curType == LevelType.Emeng)
        {
            state = LevelDataManager.GetInstance().isLevelEmeng[m_buttonID - 1];
        }
        // The state is set first, so the visuals and animation below reflect the flag just read.
        this.setState(state);
        this.handleShowOrHide();
        this.playAna();
    }
    //
    //  播放状态所需动画
    //
    private void playAna()
    {
        // 可以解锁
        if (m_curState == LevelState.canUnlock)
        {
            this.playUnlockAna();
        }
    }
    //
    //  点击锁按钮
    //
    private void clicklockBtn(GameObject target)
    {
        // Unlocking only proceeds from canUnlock, so further clicks on the mask do nothing once it
        // has run.
        if (m_curState == LevelState.canUnlock)
        {
            m_curState = LevelState.clickUnlock;
            this.playClickUnlockAna();
        }
    }
    //
    //  点击难度图标
    //
    private void clickBtn(GameObject target)
    {
        // General always selects normal difficulty. Hard and nightmare select theirs only once
        // unlocked.
        if (m_curType == LevelType.general)
        {
            this.enterGeneral();
            return;
        }
        else if (m_curState == LevelState.hasUnLocked)
        {
            if (m_curType == LevelType.hard)
            {
                this.enterHard();
            }
            if (m_curType == LevelType.Emeng)
            {
                this.enterEmeng();
            }
        }
    }
    //
    private void enterGeneral()
    {
        LevelDataManager.GetInstance().levelDiff = LevelDataManager.levelDifficulty.normal;
    }
    private void enterHard()
    {
        LevelDataManager.GetInstance().levelDiff = LevelDataManager.levelDifficulty.hard;
    }
    private void enterEmeng()
    {
        LevelDataManager.GetInstance().levelDiff = LevelDataManager.levelDifficulty.nightmare;
    }
    /// <summary>
    /// 不一样效果
    /// </summary>
    /// <param name="state"></param>
    private void setState(int state)
    {
        // 锁1.透明 2.可解锁 3.已解锁
        if (state == 0)
        {
            // Stored values other than 0, 1 and 2 leave the state unchanged.
            m_curState = LevelState.unlock;
        }
        if (state == 1)
        {
            m_curState = LevelState.canUnlock;
        }
        if (state == 2)
        {
            m_curState = LevelState.hasUnLocked;
        }
    }

    /// <summary>
    /// 初始化工作
    /// id 默认是第一个按钮
    /// </summary>
    public void initButton(LevelType type)
    {
        m_curType = type;
        // Starts at button 1, the default id.
        this.updateButtonState();
    }
    //
    //  播放未解锁动画 
    //
    public void playUnlockAna()
    {
        if (m_LevelLock == null || m_LevelCircle == null)
        {
            return;
        }
        // The circle spins without end in 90-degree steps with linear easing. This spin and the
        // lock wobble are both stopped in cleariTween.
        iTween.RotateBy(m_LevelCircle.gameObject, iTween.Hash("speed", 200, "amount", new Vector3(0, 0, 90), "looptype", "loop", "easetype", "linear"));
        m_curTweenRotation.enabled = true;
    }
    //
    //  播放已解锁
    //
    public void playClickUnlockAna()
    {
        // Setting clickUnlock makes handleShowOrHide hide the lock, circle and mask and show the
        // white flash. The state then switches to hasUnLocked, so the flash's finish callback
        // hides the white sprite.
        m_curState = LevelState.clickUnlock;
        this.cleariTween();
        this.handleShowOrHide();
        m_curState = LevelState.hasUnLocked;
        this.updateData();
        // startsActive marks this button's UIToggle as the active one at start.
        UIToggle tempToggle = this.transform.GetComponent<UIToggle>();
        tempToggle.startsActive = true;
    }
    //
    //  透明变换结束
    //
    private void tweenFinish()
    {
        this.handleShowOrHide();
    }
    //
    //  更新数据
    //
    private void updateData()
    {
        m_curState = LevelState.hasUnLocked;
        if (m_curType == LevelType.hard)
        {
            // 2 is the flag that setState reads back as hasUnLocked, so the button stays unlocked
            // on later refreshes. The matching difficulty is then selected.
            LevelDataManager.GetInstance().isLevelHard[m_buttonID - 1] = 2;
            this.enterHard();
        }
        if (m_curType == LevelType.Emeng)
        {
            LevelDataManager.GetInstance().isLevelEmeng[m_buttonID - 1] = 2;
            this.enterEmeng();
        }
    }
    //
    //  清理动画状态
    //
    private void cleariTween()
    {
        // The null checks cover children that were not found in Awake.
        if (m_LevelLock != null)
        {
            iTween.Stop(m_LevelLock.gameObject);
        }
        if (m_LevelCircle != null)
        {
            iTween.Stop(m_LevelCircle.gameObject);
        }
        if (m_curTweenRotation != null)
        {
            m_curTweenRotation.enabled = false;
        }
    }
}
