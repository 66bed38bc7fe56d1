/*
 * Flies an enemy bomb toward the player's PlaneBody along a Bezier curve that is rebuilt every
 * frame, then subtracts blood and shakes the camera on contact. Update skips its first call and
 * spends one frame drifting downward. It then sets a sideways launch curve and a random end
 * offset. After that, each frame re-curves from the bomb to the offset player position, adjusts
 * speed by the z gap and re-aims at a point sliding along the curve. The curve's bulge shrinks
 * with the square of the remaining distance, scaled by the inverse of the starting distance stored
 * in Start.
 */
using UnityEngine;

public class Bullet_BombEnemy : MonoBehaviour
{
    #region 成员变量
    public Transform terget;
    private GameObject tergetGameObject;
    private Bezier myBezier;
    public GameObject WeiYan;
    private float speed = 300;
    private float speedDown = -0.05f;
    public float BulletAndPlayerM;
    bool xian = true;
    bool OnlyOneMiao = true;
    private float KillMe;
    public GameObject FireBomb;
    private Vector3 endPosRan;
    /// <summary>
    /// 子弹飞行时间
    /// </summary>
    private float flyTimeD = 0;
    private Transform bulletTransform;

    /// <summary>
    /// bullet高度
    /// </summary>
    private float hightM = 50;

    private int maxPointNum = 100;
    public float endPosRanX = 3;
    public float endPosRanY = 2;
    private float curPoint = 0.15f;
    private int timeInterval = 1;
    private Vector3 start;
    private Vector3 end;
    private float sampleStep;
    private Vector3[] curvePoints;
    private int nextOne;
    public GameObject Yellowline;
    private LineRenderer YellowlineRenderer;
    /// <summary>
    /// 方向
    /// </summary>
    private int FangXiang;
    private UI_View uiView;
    public float DDBaseDamage;
    private Vector3 aimPoint;
    private float DistanceOfTwoD;
    private float attenuation = 1;
    AudioBase audioBase;
    private FlyControl flyControl;
    #endregion
    // Use this for initialization
    void Start()
    {
        audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
        transform.localScale = new Vector3(5, 5, 3);
        uiView = GameObject.FindWithTag("Camera").GetComponent<UI_View>();
        tergetGameObject = GameObject.FindWithTag("PlaneBody");
        terget = tergetGameObject.transform;
        if (terget!=null)
        {
            // With maxPointNum 100, sampleStep is 0.01, so curvePoints holds the curve samples at t = 0.01
            // .. 1.00.
            sampleStep = 1f / maxPointNum;
            start = transform.position;
            end = terget.position;
            if (end.x>start.x)
            {
                FangXiang = 1;
            }
            else
            {
                FangXiang = -1;
            }
            myBezier = GetComponent<Bezier>();
            myBezier.initBezier(start, new Vector3(hightM,hightM,0), new Vector3(0, 0, 0), end);

            curvePoints=new Vector3[maxPointNum];
            for (int i = 1; i <= maxPointNum; i++)
            {
                curvePoints[i-1] = myBezier.GetPointAtTime(i * sampleStep);
            }

		 }
        // attenuation is the inverse of the launch distance, so 1000 units gives 0.001, which
        // later scales the curve bulge.
        attenuation=1/Vector3.Distance(start,end);
    }

    void  Update()
    {
        // timeInterval starts at 1, so the first Update only clears it and every later call runs
        // the flight logic.
        if (timeInterval==0)
        {
            bulletTransform = transform;
            terget = tergetGameObject.transform;
            if (xian == true)
            {
                // flyTimeD is 0 on the first pass, so one frame moves the bomb with speedDown
                // -0.05 before the launch curve is built on the next frame.
                if (flyTimeD++>0)
                {
                    speedDown = 0;
                    xian = false;
                    if (terget != null)
                    {
                        start = bulletTransform.position;
                        end = terget.position;
                        DistanceOfTwoD = Vector3.Distance(start, end);
                        // The launch curve's control offset is the current distance times
                        // BaseState.bulletBombQX, pushed toward the target's x side and downward
                        // by the same amount.
                        DistanceOfTwoD *= BaseState.bulletBombQX;
                        myBezier.initBezier(start, new Vector3(DistanceOfTwoD * FangXiang,  -DistanceOfTwoD, 0), new Vector3(0, 0, 0), end);
                        // maxPointNum * curPoint * sampleStep equals curPoint, so the bomb first
                        // looks at t = 0.15 on the curve.
                        aimPoint = myBezier.GetPointAtTime(maxPointNum * curPoint * sampleStep);
                        transform.LookAt(aimPoint);
                        // This is a fixed random offset around the player, at most ±3 in x, ±2 in
                        // y and 1 or 2 in z, so bombs don't all converge on one point.
                        endPosRan = new Vector3(Random.Range(-endPosRanX, endPosRanX), Random.Range(-endPosRanY, endPosRanY), Random.Range(1, 3));
                    }
                }		
            }
            else if (xian == false && terget != null)
            {
                start = bulletTransform.position;
                end = terget.position + endPosRan;
                // Worked example: a launch distance of 1000 and a current distance of 500 give
                // 500² × 0.001 × 0.2 = 50. The control offset is then (50 × FangXiang, -1, 0), so
                // the curve straightens as the bomb closes in.
                DistanceOfTwoD = Vector3.Distance(start, end);
                DistanceOfTwoD = DistanceOfTwoD * DistanceOfTwoD;
                DistanceOfTwoD *= attenuation;
                DistanceOfTwoD *= 0.2f;
                myBezier.initBezier(start, new Vector3(DistanceOfTwoD * FangXiang,- DistanceOfTwoD*0.02f, 0), new Vector3(0, 0, 0), end);
                // BulletAndPlayerM is only the z gap to the offset target, not the full distance.
                BulletAndPlayerM = start.z - end.z;

                // Inside a 100-unit gap, speed drops 10 per frame while it is above 100, so from
                // 300 it settles at 100 after 20 frames. Between 100 and 200, it drops 5 per frame
                // while it is above 200.
                if (BulletAndPlayerM < 100)
                {
                    if (speed > 100)
                    {
                        speed -= 10;
                    }

                }
                else if (BulletAndPlayerM < 200 && speed > 200)
                {
                    speed -= 5;
                }
                // Within BaseState.bulletBombMZ the bomb stops steering and gains 3 speed per
                // frame. Farther out, curPoint creeps 0.01 per frame toward the curve's end and
                // the bomb aims at it.
                if (BulletAndPlayerM < BaseState.bulletBombMZ)
                {
                    speed += 3;
                }
                else if (curPoint < 1)
                {
                    curPoint += 0.01f;
                }
                if (BulletAndPlayerM > BaseState.bulletBombMZ)
                {
                    aimPoint = myBezier.GetPointAtTime(curPoint);
                    bulletTransform.LookAt(aimPoint);
           
                }
            }
            bulletTransform.Translate(new Vector3(0, speedDown, speed * Time.deltaTime));
            KillMe += Time.deltaTime;
           
            // The 4-second lifetime counts only flight frames, starting after the skipped first
            // call.
            if (KillMe > 4)
            {
                Destroy(gameObject);
            }
        }else{
            timeInterval = 0;
        }
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("PlaneBody"))
        {
            flyControl = GameObject.FindWithTag("Player").GetComponent<FlyControl>();
            // A drawEnemyStar value of exactly 1000 makes the bomb pass through with no effect.
            if (flyControl && flyControl.drawEnemyStar==1000)
            {
                return;
            }
            // Hits are ignored during game over, during a pause or while flyControl.turnKO is set,
            // and the bomb survives such a contact.
            if (BaseState.isGameOver || flyControl.turnKO || BaseState.isPause)
            {
                return;
            }
            else
            {
                // The trail is moved to the hit body's parent and counted down, so it is not
                // removed along with the bomb.
                WeiYan.transform.parent = col.transform.parent;
                WeiYan.GetComponent<DestroyMySelf>().isCountDown = true;
                audioBase.PlaysSound_ADH();
                Destroy(gameObject);
                UI_ViewBlood bloodView = GameObject.FindWithTag("bloodBody").GetComponent<UI_ViewBlood>();
                BaseState.playerBlood -= DDBaseDamage;
                // Zeroing the damage means any further trigger call before the deferred Destroy
                // takes effect subtracts nothing.
                DDBaseDamage = 0;
                bloodView.ViewBlood();
                CameraShake cameraShake = GameObject.FindWithTag("MainCamera").GetComponent<CameraShake>();    
                cameraShake.shakeNum=25;                
                cameraShake.canShake=true;
            }
        }
        else if (col.tag.Equals("Mountion"))
        {
            Destroy(gameObject);
        }
    }
}
