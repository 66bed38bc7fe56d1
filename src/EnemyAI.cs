/*
 * Controls one enemy plane. It picks the plane's model, steers it along one of several route types
 * toward the player, reports it to the radar and lock-on reticle, fires at the player, and parks
 * it far away when it leaves range or hits a mountain. Start activates one of the four PlaneDi
 * models and calls initF, which caches the player, radar and UI by tag and samples a Bezier path
 * for routes 3 and 4. Update adjusts speed by distance, applies the route's steering, then moves
 * forward and refreshes radar and reticle, or else resets the plane with routeNum -1 and speed 0.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public Transform targetStart;
    public GameObject Yellowline;
    private LineRenderer YellowlineRenderer;
    

    public Bezier myBezier;
    //曲线

    public Vector3 linePianZhuan;
    //偏转
    public Vector2 WToS;
    public Vector2 targetStartWToS;
    public bool canShootGun;
    public bool canShootDD;
    public bool CanDrawFS;
    public float DDBaseDamage;
    public float GunBaseDamage;

    public float hightMX;
    public float hightMY;
    public float hightMZ;
    public float hightMXQ;
    public float hightMYQ;
    public float hightMZQ;
    public GameObject bullet;
    public GameObject DD;
    
    private UI_View uiView;
    private Vector2 PingMuCha;
    private GameObject player;
    private Transform curOne;
    private Vector3 playerBodyPos;
    private Vector3 playerPos;
    private RadarPoint radarPoint;
    public GameObject[] PlaneDi;
    private float pointStep;
    public float XiangDuiJuLi;
    public int randomA;

    /// <summary>
    /// 速度
    /// </summary>
    public float speed;
    public float speedX;
    public int ZhiXingJianGe;
    public float enemyPosX;
    public float enemyPosY;
    public int timeR;
    public int routeNum;
    private int feijileibie;
    private FlyControl flyControl;
    private float juli;
    private int indexMiao;
    private int indexCome;
    private bool canZhunXing;//准心
    private Vector3[] routePoints;
    /// <summary>
    /// 轨迹
    /// </summary>
    private int maxPointNum = 50;
    private int nextPoint=0;
    public float selfScale = 2;//敌机大小
    public int turnCount = 0;
    public int HouZhuan = 1;
    public float enemyPosZ = 600;
    public int arc = 1;
    private bool playMusic = true;
    void Start()
    {
        // Random.Range(-10, 10) on ints gives -10..9. Values 1..9 pick PlaneDi[0], or [2] in scene
        // 99, and values -10..0 pick [1], or [3].
        feijileibie = Random.Range(-10, 10);
        for (int i = 0; i < 4; i++)
        {
            PlaneDi[i].SetActive(false);
        }
        if (feijileibie>0)
        {
            if (BaseState.curScence==99)
            {
                PlaneDi[2].SetActive(true);  
            }
            else
            {
                PlaneDi[0].SetActive(true);    
            }
            

        }
        else
        {
            if (BaseState.curScence == 99)
            {
                PlaneDi[3].SetActive(true); 
            }
            else
            {
                PlaneDi[1].SetActive(true);
            }
        }
        initF();
    }
    /// <summary>
    /// initF builds routing from the current routeNum, arc, linePianZhuan and hightM fields, so
    /// those must be set before it runs.
    /// </summary>
    public void initF()
    {
        flyControl = GameObject.FindWithTag("Player").GetComponent<FlyControl>();
        radarPoint = GameObject.FindWithTag("RadarPoint").GetComponent<RadarPoint>();
        uiView = GameObject.FindWithTag("Camera").GetComponent<UI_View>();
        PingMuCha = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        player = GameObject.FindWithTag("Player");
        playerBodyPos = GameObject.FindWithTag("PlaneBody").transform.position;
        playerPos = player.transform.position;
        curOne = transform;
        CanDrawFS = false;
        routePoints = new Vector3[maxPointNum];
        randomA = Random.Range(-1,1);
        if (routeNum==3)
        {
            pointStep = 1f / maxPointNum;
            // Route 3 bulges the curve by half the distance to the player, in x (times arc) and in
            // z. At 400 units the control offset is (200 × arc, hightMY, -200).
            hightMX = Vector3.Distance(transform.position,player.transform.position)*0.5f;
            hightMZ =hightMX;
            myBezier = new Bezier(transform.position, new Vector3(hightMX*arc, hightMY,-hightMZ),
                                        new Vector3(hightMXQ, hightMYQ, hightMZQ),
                                        player.transform.position + linePianZhuan);
           for (int i=1;i<=maxPointNum;i++)
           {
               // Points are stored relative to the player's position at this moment and re-added
               // to the live player position in Update, so the route travels with the player.
               routePoints[i-1]=myBezier.GetPointAtTime(i*pointStep)-playerPos;
           }
        }
        else
            if (routeNum==4)
        {
            pointStep = 1f / maxPointNum;
            // Route 4 uses 0.8 of the distance in x and half of that in z, so 400 units gives (320
            // × arc, hightMY, -160).
            hightMX=Vector3.Distance(transform.position,player.transform.position)*0.8f;
            hightMZ = hightMX*0.5f;
            myBezier = new Bezier(transform.position, new Vector3(hightMX*arc, hightMY,-hightMZ),
                                        new Vector3(hightMXQ, hightMYQ, hightMZQ),
                                        player.transform.position + linePianZhuan);
            for (int i=1;i<=maxPointNum;i++)
            {
                routePoints[i-1]=myBezier.GetPointAtTime(i*pointStep)-playerPos;
            }
        }else
            if (routeNum==5)
        {
            // Route 5 only sets an initial heading 700 units ahead in z and 40–90 units off in x,
            // in the direction opposite to arc's sign. Update then rolls and pitches it.
            curOne.LookAt(playerPos+new Vector3(Random.Range(arc*-90,arc*-40),Random.Range(1,5),700));
        }

    }
    void Update()
    {
        // A pause stops enemies here.
        if (BaseState.isPause)
        {
            canZhunXing = true;
            return;
        }
        curOne = transform;
        playerPos = player.transform.position;
        XiangDuiJuLi = Vector3.Distance(curOne.position, playerPos);

        // Beyond 1500 units the plane is hidden from radar and reticle and left where it is,
        // skipping all movement and the reset below.
        if (XiangDuiJuLi > 1500 || XiangDuiJuLi < -100)
        {

            radarPoint.makePoint(gameObject.name, new Vector3(9990, 0, 9990));
            uiView.ViewXing(gameObject,new Vector2(9999,9999),indexMiao,indexCome);
            return;
           
        }
        // Closing speed grows per frame, not per second: +7 under 300 units, +4 under 500 and +0.1
        // under 600. Route 5 is excluded from all three.
        if (XiangDuiJuLi < 300)
        {
            if (routeNum != 5)
            {
                speed += 7;
            }
        }
        else
        {
            if (XiangDuiJuLi < 500)
            {
                if (routeNum != 5)
                {
                    speed += 4;
                }
            }
            else
            {
                if (XiangDuiJuLi < 600)
                {
                    if (routeNum != 5)
                    {
                        speed += 0.1f;
                    }
                }
            }
        }
        // A speed of exactly 0, as left by a reset, keeps the plane parked at 9999, 9999 in local
        // space.
        if (speed == 0)
        {
            curOne.localPosition = new Vector3(9999, 9999, 0);
        }
        ZhiXingJianGe++;

        if (XiangDuiJuLi < 1000 && XiangDuiJuLi > -20)
        {
            transform.localScale = new Vector3(selfScale,selfScale,selfScale);
            // Lock-on compares the screen distance in pixels between the plane and
            // flyControl.targetStar against drawEnemyStar.
            WToS = (Vector2)Camera.main.WorldToScreenPoint(curOne.position);
            targetStartWToS = (Vector2)Camera.main.WorldToScreenPoint(flyControl.targetStar.position);
            juli = Vector2.Distance(WToS,targetStartWToS);
            if (juli < flyControl.drawEnemyStar)
            {
                // playMusic is never set back, so the lock sound plays once per enemy object.
                if (playMusic)
                {
                    playMusic = false;
                    GameObject.FindWithTag("audio").GetComponent<AudioBase>().PlayABMiao();
                }
                CanDrawFS = true;
                indexMiao = 1;
            }
        }
        else if (XiangDuiJuLi > 1200 || XiangDuiJuLi < 100)
        {

            // Beyond 1000 units the reticle flags are cleared only past 1200. Between 1000 and
            // 1200, and inside 1000 when not locked on, the previous state is kept.
            CanDrawFS = false;
            indexMiao = -1;
            indexCome = -1;
        }
        if (routeNum == 0)
        {
            // Within 80 units, route 0 rolls 3 degrees per frame toward z 270 or 90, depending on
            // which side of the player it is on. After that it pitches -2 degrees per frame while
            // its yaw or pitch is in the checked range.
            if (XiangDuiJuLi>-5&&XiangDuiJuLi<80)
            {
                if (curOne.position.x>playerPos.x)
                {
                    if (curOne.localEulerAngles.z<270)
                    {
                        curOne.Rotate(new Vector3(0,0,3));
                    }else
                        if (curOne.localEulerAngles.y<200||curOne.localEulerAngles.x<10)
                        {
                            curOne.Rotate(new Vector3(-2,0,0));
                        }
                }else
                {
                    if (curOne.localEulerAngles.z>90)
                    {
                        curOne.Rotate(new Vector3(0,0,-3));
                    }else
                        if (curOne.localEulerAngles.y>140||curOne.localEulerAngles.x<10)
                        {
                            curOne.Rotate(new Vector3(-2,0,0));
                        }
                }
                
            }else{
                try
                {
                    // Outside that range the plane aims at the player offset by (1, 1, -36).
                    transform.LookAt(playerPos + new Vector3(1, 1,
                        -36));
                }
                catch (System.Exception)
                {
                }
            }
            
        }
        else
            if (routeNum == 1 || routeNum == 2)
        {
            if (XiangDuiJuLi > -20)
            {
                // Routes 1 and 2 aim straight at the player plus linePianZhuan every frame.
                curOne.LookAt(playerPos + linePianZhuan);
            }
        }
        else
            if (routeNum == 3 || routeNum == 4)
        {
            // nextPoint advances while the stored point at nextPoint lies at or beyond the plane's
            // z. The first point with a smaller z stops the scan and becomes the aim.
            while (nextPoint<maxPointNum)
            {
                if (curOne.position.z - (routePoints[nextPoint].z+playerPos.z) <= 0)
                {
                    nextPoint++;
                }else{
                    break;
                }
                nextPoint++;
            }
            if (nextPoint<maxPointNum)
            {
                curOne.LookAt(routePoints[nextPoint]+playerPos);
            }
            // The roll is then forced to 120 × arc degrees, whatever the aim produced.
            curOne.localEulerAngles = new Vector3(curOne.localEulerAngles.x, curOne.localEulerAngles.y, 120 * arc);
        }
        else
            if (routeNum==5)
            {
                // Route 5 accelerates 0.5 per frame. Beyond 20 units it rolls arc degrees per
                // frame for turnCount 1–79, then pitches -1 degree per frame for 80–149, so arc 1
                // gives 79 degrees of roll and 70 of pitch.
                speed += 0.5f;
                if (XiangDuiJuLi>20)
                {
                    turnCount++;
                    if (turnCount<80)
                    {
                        curOne.Rotate(new Vector3(0,0,arc));
                    }else if (turnCount<150)
                    {
                        curOne.Rotate(new Vector3(-1,0,0));
                    }
                }
            }
        // Leaving range, or passing -80 in local z, parks the plane. It is moved under the
        // player's parent at 9999, 9999, stopped, and given routeNum -1 so no steering branch
        // runs, and its radar point is sent far off.
        if (XiangDuiJuLi < -80 || XiangDuiJuLi > 1200||curOne.localPosition.z<-80)
        {
            CanDrawFS = false;
            indexMiao = -1;
            indexCome = -1;
            speed = 0;
            speedX = 2000;
            curOne.parent=player.transform.parent;
            curOne.localPosition = new Vector3(9999, 9999, 0);
            curOne.localEulerAngles = new Vector3(0, 0, 0);
            routeNum = -1;
            ZhiXingJianGe = 0;
            hightMX = hightMY = hightMZ = 0;
            nextPoint = 0;
            radarPoint.makePoint(gameObject.name, new Vector3(999900, 0, 999900));
        }
        else
        {
            curOne.Translate(0, 0, speed * Time.deltaTime);


            // The radar gets the plane's position relative to the player, keyed by the object's
            // name.
            radarPoint.makePoint(gameObject.name, curOne.position - playerPos);

            // In the 800–840 band the gun fires one bullet on every frame while canShootGun is
            // set. The bomb fires only once, because canShootDD is cleared.
            if( XiangDuiJuLi>800&&XiangDuiJuLi<840)
            {
                GameObject shot;
                if (canShootGun == true)
                {
                    shot=Instantiate(bullet, transform.position
                                        ,Quaternion.identity) as GameObject;

                    shot.transform.LookAt(new Vector3(Random.Range(-30,30), 0, Random.Range(0, 50)) + playerPos);
                    shot.GetComponent<EnemyBooletAI>().GunBaseDamage = GunBaseDamage;
                }
                if (canShootDD==true)
                {
                    shot=Instantiate(DD, transform.position,Quaternion.identity) as GameObject;
                    canShootDD=false;
                    shot.GetComponent<Bullet_BombEnemy>().DDBaseDamage = DDBaseDamage;
                    shot.transform.LookAt(playerPos);
                }
            }
        }
        if (CanDrawFS == true)
        {
            // Subtracting half the screen size turns the screen point into an offset from the
            // screen centre. On a 1920×1080 screen, a point at (1200, 600) becomes (240, 60).
            uiView.ViewXing(gameObject,WToS - PingMuCha,indexMiao,indexCome);
        }
        else
        {
            uiView.ViewXing(gameObject,new Vector2(9999,9999),indexMiao, indexCome);
        }

        
    }
    
    void OnTriggerEnter(Collider col)
    {
        // A mountain contact applies the same park-and-reset as leaving range.
        if (col.tag.Equals("Mountion"))
        {
            CanDrawFS = false;
            indexMiao = -1;
            indexCome = -1;
            curOne.parent = player.transform.parent;
            curOne.localEulerAngles = new Vector3(0, 0, 0);
            curOne.localPosition = new Vector3(9999, 9999, 0);
            speed = 0;
            speedX = 2000;
            routeNum = -1;
            ZhiXingJianGe = 0;
            hightMX = hightMY = hightMZ = 0;
            nextPoint = 0;
            radarPoint.makePoint(gameObject.name, new Vector3(999900, 0, 999900));
        }
    }
}
