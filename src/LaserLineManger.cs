/*
 * Points a laser line object from this transform toward the area around the player.
 * StartRandomLaserLineMode creates the laser as a child if none exists, starts a chain of iTween
 * rotations to random points near the player and starts the FindPlayer coroutine. Each rotation's
 * oncomplete callback starts the next rotation. After FindPlayerTime seconds LockFindPlayer is
 * set, the next onupdate callback stops the tween, and Update then aims the laser straight at the
 * player every frame. CloseLaserLine stops the coroutine and the tween and destroys the laser.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserLineManger : MonoBehaviour
{
    public GameObject Player;
    public GameObject LaserLine;
    public bool RandomLaserLineMode;
    public bool DirectLaserLineMode;
    public float FindPlayerTime = 4f;
    //激光线发射时间
    public float UnitTime = 0.5f;
    Vector3 findposition = new Vector3(0f, 0f, 0f);//射线定位左右跳动
    public GameObject laslin;
    bool FindPlayerTagert = true;//射线跟踪目标
    bool LaserLineRotationEnd = true;
    List<Vector3> hitsgopos = new List<Vector3>();
    int LaserLineRotationCnt = 1;
    public float scantime = 0.4f;
    int FindPlayerint = 0;//射线扫描状态
    bool LockFindPlayer = false;

    Hashtable hash = new Hashtable();
    /// <summary>
    /// The lock flag is cleared so that a restart sweeps randomly again before locking on.
    /// </summary>
    public void StartRandomLaserLineMode()
    {
        LockFindPlayer = false;//锁扫射
        if (laslin == null)
        {
            // The initial rotation looks along the random target's world position, not along the
            // direction from this transform to it.
            laslin = (GameObject)Instantiate(LaserLine, transform.position, Quaternion.LookRotation(RandomTartgetPosion()));//创建射线
            laslin.transform.parent = transform;
        }
        ItweenRoation(RandomOneRoation());
        StartCoroutine("FindPlayer");
    }
    //生成射线的参数
    Vector3 RandomOneRoation()
    {
        Quaternion rotation;
        // Turns a random point near the player into the Euler angles that make the laser face it
        // from here.
        Vector3 tar = RandomTartgetPosion() - transform.position;//随机产生射线转动方向
        rotation = Quaternion.LookRotation(tar);
        return rotation.eulerAngles;
    }

    //生成射线自动转动算法
    void ItweenRoation(Vector3 r)
    {

        hash.Clear();
        hash.Add("rotation", r);
        hash.Add("time", scantime);
        hash.Add("easetype", iTween.EaseType.easeInOutSine);
        hash.Add("onupdate", "ItweenRoationUpdate");
        hash.Add("onupdatetarget", transform.gameObject);
        hash.Add("oncomplete", "ItweenRoationcomplete");
        hash.Add("oncompletetarget", transform.gameObject);
        iTween.RotateTo(laslin.transform.gameObject, hash);
    }
    //如果射线跟踪目标 关闭自动旋转射线 锁定跟踪目标
    void ItweenRoationUpdate()
    {
        if (LockFindPlayer)
        {
            iTween.Stop(laslin.transform.gameObject);
            hash.Clear();
            findposition = Player.transform.position - laslin.transform.position;
            if (laslin != null)
            {
                laslin.transform.rotation = Quaternion.LookRotation(findposition);
            }
            // Once the tween is stopped its oncomplete never fires, so the random sweep chain ends
            // here.
            LaserLineRotationCnt = 0;
        }
    }
    //射线自动旋转
    void ItweenRoationcomplete()
    {
        // Each completed sweep starts the next one toward a new random point.
        LaserLineRotationCnt++;
        iTween.Stop(laslin.transform.gameObject);
        ItweenRoation(RandomOneRoation());
    }
    //关闭射线 停止协程
    public void CloseLaserLine()
    {
        if (laslin)
        {
            // The coroutine was started by name, so it can be stopped by name here.
            StopCoroutine("FindPlayer");
            LockFindPlayer = false;
            iTween.Stop(laslin.transform.gameObject);
            hash.Clear();
            Destroy(laslin);
            laslin = null;
        }
    }
    private void Start()
    {
    }
    void Update()
    {
        if (LockFindPlayer && laslin != null)
        {
            findposition = Player.transform.position - laslin.transform.position;
            laslin.transform.rotation = Quaternion.LookRotation(findposition);
        }
    }
    //获取玩家位置

    public Vector3 RandomTartgetPosion()
    {
        float ip = 0f;
        float ipp = 0f;
        Vector3 hitspos = new Vector3(0f, 0f, 0f);//玩家位置
        //射线跟踪传过来的左右上下位置
        ip = Random.Range(-2f, 2f);
        ipp = Random.Range(-1f, 1f);

        //设置射线跟踪的位置
        hitspos.z += Player.transform.position.z + ip;
        hitspos.y += Player.transform.position.y + ipp;
        // x matches the player's x, y is offset by up to 1 and z by up to 2. For example, a player
        // at (5, 1, 10) with offsets 1.5 and -0.5 gives (5, 0.5, 11.5).
        hitspos.x = Player.transform.position.x;


        return hitspos;
    }

    IEnumerator FindPlayer()
    {
        yield return new WaitForSeconds(FindPlayerTime);
        LockFindPlayer = true;
    }
}
