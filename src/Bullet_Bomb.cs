/*
 * Drives a player-launched bomb that homes straight onto an enemy chosen by UI_View, or spins
 * along a random curve when there is none. Start reads the launch point, moves the bomb under the
 * BASE object, caches the player, audio and UI components by tag and fetches the target. Update
 * then steers and moves the bomb until it hits or four seconds pass. A trigger contact with an
 * enemyPlane and the target's z falling below the bomb's both lead to enemyKO, which updates
 * shared score and combo state in BaseState and FlyControl.
 */
using UnityEngine;

public class Bullet_Bomb : MonoBehaviour
{

    public Transform terget;
    private Bezier myBezier;
    public GameObject WeiYan;
    
    private Vector3 mySpeed;
    private float speedDown;

    private float KillMe;
    public GameObject FireBomb;
    private FlyControl flyControl;
    private Transform bulletTransform;
    private Vector3 start;
    private Vector3 end;
    private Vector3[] vec;
    private int nextOne;
    public GameObject Yellowline;
    private LineRenderer YellowlineRenderer;
    private int FangXiang;
    private int BombName;
    private UI_View uiView;
    private int rotateX;
    private int rotateY;
    private Vector3 vecO;
    private float DistanceOfTwoD;

    private float speed = 600;
    /// <summary>
    /// bullet高度
    /// </summary>
    private float hightM = 50;

    private int maxPointNum = 80;
    private float curPoint = 0.25f;
    private int timeInterval = 1;
    private AudioBase audioBase;
	void Start () {
        // Random.Range on ints excludes 30, so rolls 0–9 give a pitch of -2, rolls 21–29 give -1
        // and rolls 10–20 give 0 degrees per frame for the untargeted spin.
        int roll= Random.Range(0, 30);
        if (roll<10)
        {
            rotateX = -2;
        }
        else if (roll>20)
        {
            rotateX = -1;
        }
        else
        {
            rotateX = 0;
        }
        // The parent name must be read before the reparenting below. A bomb launched from
        // bulletPositionR yaws +1 degree per frame when untargeted, and one from any other launch
        // point yaws -1.
        if (transform.parent.name.Equals("bulletPositionR"))
        {
            rotateY = 1;
        }
        else
        {
            rotateY = -1;
        }
        transform.parent = GameObject.FindWithTag("BASE").transform;
        BaseState.BombName++;
        BombName = BaseState.BombName;
        flyControl = GameObject.FindWithTag("Player").GetComponent<FlyControl>();       
        audioBase= GameObject.FindWithTag("audio").GetComponent<AudioBase>();
        uiView = GameObject.FindWithTag("Camera").GetComponent<UI_View>();
        terget = uiView.getBombTarget();
        if (terget != null)
        {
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
            myBezier.initBezier(start, new Vector3(hightM, hightM, 0), new Vector3(0, 0, 0), end);
        }
    }
    void Update()
    {
        // Lifetime counts before the pause check, so a paused bomb still expires after four
        // seconds.
        KillMe += Time.deltaTime;
        if (KillMe>4)
        {
            Destroy(gameObject);
        }
        if (BaseState.isPause)
        {
            return;
        }
        bulletTransform = transform;
        if (terget != null)
        {
            start = bulletTransform.position;
            end = terget.position;
            transform.LookAt(end);
            // The bomb heads straight at the target, so the target's z dropping below the bomb's
            // counts as a hit even without a collider contact.
            if (end.z < start.z)
            {
                enemyKO(terget);
            }
        }
        else
        {
            bulletTransform.Rotate(new Vector3(rotateX,rotateY, 0));
        }
        
            bulletTransform.Translate(new Vector3(0, 0, speed * Time.deltaTime));
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("enemyPlane"))
        {
            enemyKO(col.transform);

        }
        else if (col.tag.Equals("Mountion"))
        {
            Destroy(gameObject);
        }
    }
    void enemyKO(Transform hitPlane)
    {
        uiView.killEnemyNum++;
        audioBase.PlaysSound_APE();
        Destroy(gameObject);
        // Destroy is deferred to the end of the frame, so the scoring and knock-out steps after it
        // still run.
        uiView.KOTureBig = true;
        
        BaseState.enemyKONum++;
        BaseState.enemyScore += 210;
        //连击
        if (BaseState.BatterCan)
        {
            // A new combo loads its time window and count from the current tier in m_DicCRs and
            // restarts the per-combo kill count at zero.
            BaseState.BatterTime = BaseState.m_DicCRs[BaseState.CurBatter].NeedContinueTime;
            if (BaseState.CurBatter == 1)
            {
                BaseState.BatterNum = 0;
            }

            BaseState.BatterNum = BaseState.m_DicCRs[BaseState.CurBatter].Count;
            flyControl.BatterNum = BaseState.BatterNum;
            flyControl.CurBatterTime = BaseState.m_DicCRs[BaseState.CurBatter].NeedContinueTime;
            flyControl.CurBatterNum = 0;
            BaseState.BatterCan = false;
        }
        else if (flyControl.CurBatterNum == 0 && flyControl.CurBatterTime <= 0)
        {
            // When no combo is in progress and its timer has run out, the window is restarted from
            // the current tier.
            BaseState.BatterTime = BaseState.m_DicCRs[BaseState.CurBatter].NeedContinueTime;
            BaseState.BatterNum = BaseState.m_DicCRs[BaseState.CurBatter].Count;
            flyControl.CurBatterTime = BaseState.BatterTime;
            flyControl.BatterNum = BaseState.BatterNum;
        }
        
        flyControl.CurBatterNum++;
        if (hitPlane != null)
        {
            // The trail is handed to the plane's parent and counted down so it outlives the bomb.
            // The plane is moved 1000 units back along z rather than destroyed.
            WeiYan.transform.parent = hitPlane.parent;
            WeiYan.AddComponent<DestroyMySelf>();
            WeiYan.GetComponent<DestroyMySelf>().isCountDown = true;
            Instantiate(FireBomb, hitPlane.position, Quaternion.identity);
            hitPlane.position = new Vector3(hitPlane.position.x, hitPlane.position.y, hitPlane.position.z - 1000);
        }
    }
}
