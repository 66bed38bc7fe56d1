/*
 * Flies a player aircraft forward and steers it from a virtual joystick, with a following camera,
 * two weapons, a barrel-roll move and a level intro panel. Start calls init, which sets up the
 * level's scenery, sky and fog from BaseState.curScence, shows the chosen plane model, resets all
 * flight values and loads the bomb stock. The joystick event handlers only store the two stick
 * axes. Update reads them each frame, turns them into target offsets for the aim point, the plane
 * model and the camera, and eases all of these with one shared progress value, lerpNum, which
 * restarts whenever the stick changes direction. While a roll is running (turnKO) it takes the
 * place of normal steering. Bombs, the held machine gun and the skill all share the muzzle
 * alternation and the timers kept in Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlyControl : MonoBehaviour
{
    /// <summary>
    /// The current stick direction on each axis. Changing either one sets lerpNum back to 0, so
    /// every eased move starts again from where things are now.
    /// </summary>
    FlyControl.WS curDirectionWS;
    FlyControl.AD curDirectionAD;

    public GameObject Countdown;
    GameObject CountdownCopy;
    public GameObject DaylightWater1;
    public GameObject DaylightWaterHH;
    public GameObject NightSD;
	/// <summary>
	/// Taken from the legacy Component.rigidbody shortcut in init, so the Rigidbody must be on this
	/// same object. Update sets its velocity every frame.
	/// </summary>
	Rigidbody planeBody;
    public GameObject Island;

	/// <summary>
	/// Forward speed along world z, applied as the whole velocity each frame, so physics can never
	/// keep any sideways or vertical velocity.
	/// </summary>
	public float speed;
    private float speedX;
    private float speedScale;
    private float targetUpDownY = 0;

    public Material MateSunny1;
    public Material MateTerrain;
    public Material MateHH;
    public GameObject HHSun;
    public GameObject SunSun;

    //飞机核心
        public Transform target;
        /// <summary>
        /// The aim point. Its local x and y ease toward the stick, while its local z is kept at the
        /// value captured in init.
        /// </summary>
        public Transform targetStar;
        /// <summary>
        /// plane is shifted sideways or up and turned to look at target. planeT, its child here,
        /// carries the bank angle and the pitch tilt, and it is the transform that spins during a
        /// roll.
        /// </summary>
        public Transform plane;
        public Transform planeT;
        public Transform cameraEye;
        /// <summary>
        /// Pointer that is turned toward enemyTarget on every frame in which one is set.
        /// </summary>
        public GameObject arrows;
    public GameObject enemyTarget;

        public GameObject Cannon;
        public GameObject SkillMax;
        public GameObject MyBullet;
    public  GameObject TxMaxJN;
    /// <summary>
    /// Only the entry whose GameObject name equals BaseState.curPlane stays active. If no name
    /// matches, every model is hidden.
    /// </summary>
    public GameObject[] Planes;
    public GameObject[] Scences;
    public GameObject ScencesSea;
        /// <summary>
        /// Rod is the stick graphic that is put back at its origin on release. RodP's local
        /// position is cached once into RodPVec3 as the centre used to hit-test a press.
        /// </summary>
        public Transform Rod;
        public Transform RodP;
    /// <summary>
    /// Compared directly with Input.mousePosition, which is in screen pixels, using a 50-pixel
    /// radius.
    /// </summary>
    public Vector2 RodPVec3;
    public float RodPVec3Dis;
    /// <summary>
    /// Caches the screen aspect ratio in BaseState.WVH the first time only, because 0 means it is
    /// not set yet. It then picks the NGUI reference height: 4:3 (1.33) is below 1.5 and gets 960,
    /// while 16:9 (1.78) gets 720.
    /// </summary>
    void Awake()
    {
        if (BaseState.WVH == 0)
        {
            BaseState.WVH = (float)Screen.width / Screen.height;
        }
        if (BaseState.WVH < 1.5f)
        {
            GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight = 960;
        }
        else 
        {
            GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight = 720;
        }
        

    }
    /// <summary>
    /// Runs once from Start. It sets up the level scenery, resets every flight, camera and roll
    /// value, wires the NGUI button handlers, finds the map, picks the plane model and loads the
    /// bomb count and refill time for that plane.
    /// </summary>
    void init()
    {
        // -1 means no level has been chosen yet, so the provisional one is used instead.
        if (BaseState.curScence == -1){
             BaseState.curScence = BaseState.provisionalScence;
        }
        // On each pass the loop hides one scene and then applies the level's settings again. The
        // chosen scene is re-enabled right after its own pass hides it, so at the end only that
        // one is active. If Scences is empty, no level setup runs at all, not even the skybox.
        for (int i = 0; i < Scences.Length; i++)
        {
            Scences[i].SetActive(false);
            // Level 99 reuses Scences[0] and leaves the skybox and fog as they are.
            if (BaseState.curScence == 99)
            {
                Scences[0].SetActive(true);              
                NightSD.SetActive(false);
            }
            else if (BaseState.curScence == 1003)
            {
                // Level 1003 uses the terrain skybox with fog turned off and night water.
                DaylightWater1.SetActive(false); 
                NightSD.SetActive(true);
                ScencesSea.SetActive(false);
                Scences[2].SetActive(true);
                RenderSettings.skybox = MateTerrain;
                RenderSettings.fog = false; 
            }
            else if (BaseState.curScence == 1002)
            {
                DaylightWater1.SetActive(true);
                NightSD.SetActive(false);
                RenderSettings.fog = true;
                Scences[1].SetActive(true);
                RenderSettings.skybox = MateSunny1;
                // For this level the island is placed relative to the player, 4000 units ahead.
                // The other levels instead push it 5000 units further from wherever it already
                // stands, once, on the loop's first pass.
                Island.transform.position = new Vector3(Island.transform.position.x, Island.transform.position.y, this.transform.position.z + 4000);
            }
            else if (BaseState.curScence == 1001)
            {
                DaylightWater1.SetActive(true);
                DaylightWaterHH.SetActive(false);
                NightSD.SetActive(false);
                RenderSettings.fog = true;
                RenderSettings.skybox = MateSunny1;               
                Scences[0].SetActive(true);
                if (i == 0) Island.transform.position = new Vector3(Island.transform.position.x, Island.transform.position.y, Island.transform.position.z + 5000);
            }
            else if (BaseState.curScence == 1004)
            {
                DaylightWater1.SetActive(false);
                DaylightWaterHH.SetActive(true);
                // Only level 1004 swaps the two sun objects. The other levels leave them in their
                // scene state.
                HHSun.SetActive(true);
                SunSun.SetActive(false);
                NightSD.SetActive(false);
                RenderSettings.fog = true;
                RenderSettings.skybox = MateHH;
                Scences[0].SetActive(true);
                if (i == 0) Island.transform.position = new Vector3(Island.transform.position.x, Island.transform.position.y, Island.transform.position.z + 5000);
            }
        }
            planeBody = rigidbody;
            speedScale = 1f;
            // move_speed starts at 0.1 so lerpNum grows slowly until the first stick input sets it
            // to moveSpeedStart (0.5) or moveSpeedEnd (10).
            lerpNum = 0f;
            move_speed = 0.1f;
            moveSpeedStart = 0.5f;
            moveSpeedEnd = 10f;
            targetStar_X=0f;
            targetStar_Y=0f;
            addDown=0f;
            // Kept so that every later rewrite of targetStar keeps its original depth.
            targetStar_Z = targetStar.localPosition.z;
            target_Z = 300f;
            planeAngleTarget = 180f;
            plane_X=0f;
            plane_Y=0f;
            // The plane model's local depth is fixed at 150 in every rewrite of
            // plane.localPosition.
            plane_Z = 150f;
            screenH=Screen.height;
            screenW=Screen.width;
            screenWHalf = screenW * 0.5f;
            moveDeadZone = 0.1f;
            planeT_EngleX=10f;
            planeEngleX=0f;
            // Altitude band in world units. Update snaps ziji's y back inside 100 to 200.
            planeHigh=200f;
            planeLow=100f;
            cameraFieldNum = 80;
            cameraFollowX = 0f;
            cameraFollowY = 0f;
            cameraFollowZ = 0f;
            cameraMoveX = 0.2f;
            cameraMoveZ = 0f;
            targetUpDownY = 0f;
            // The heading change in Update is turningRadiusParameter * (180 - planeAngleTarget).
            // Nothing else in this class assigns this value, so with 0 here the bank target tilts
            // the model but never turns the heading.
            turningRadiusParameter = 0f;
            btnDown = false;
            // The cached own transform. All world pitch, heading and altitude changes go through
            // it.
            ziji = transform;
            // Cannon clicks drop a bomb, MyBullet press and release switch the machine gun on and
            // off, and SkillMax clicks start the skill.
            UIEventListener.Get(Cannon).onClick = fire;
            UIEventListener.Get(MyBullet).onPress = fireGunPress;
            UIEventListener.Get(SkillMax).onClick = SkillMaxIn;
            planeStatus = 0;
            planeStatusY = 0;
            // A missing "map" object leaves mapControl null. The scenery shift in Update checks for null
            // before calling it.
            try
            {
                mapControl = GameObject.FindWithTag("map").GetComponent<MapControl>();
            }
            catch (Exception)
            {

                mapControl = null;
            }
            // Starting point for the map shift that happens every 18000 units of travel.
            planeLastZ = transform.position.z;
            RodPVec3 = RodP.localPosition;
            // Starts at -1 so the first shot flips it to 1 and leaves from the left muzzle. Bombs
            // and gun shots share it, so they alternate muzzles across both weapons.
            muzzleSide = -1;
            if (Application.platform == RuntimePlatform.Android)
            {
                Input.multiTouchEnabled = true;
            }
            
            // BaseState.curPlane is compared by name, so the model objects must be named exactly
            // like the plane keys.
            for (int i = 0; i < Planes.Length; i++)
            {
                if (Planes[i].name.Equals(BaseState.curPlane))
                {
                    Planes[i].SetActive(true);
                }
                else 
                {
                    Planes[i].SetActive(false);
                }
            }

            // The full bomb count is the base damage plus the growing damage times the saved
            // level, and PlayerPrefs.GetInt returns 0 when the key is absent. For example, base 3,
            // growing 1 and level 2 give 5 bombs. The "" + curPlane turns the key into a string.
            BuQiTimeZong = BaseState.dicPlanes["" + BaseState.curPlane].UpBombTime;
            DDNumZong = (int)BaseState.dicPlanes["" + BaseState.curPlane].DDBaseDamage + (int)BaseState.dicPlanes["" + BaseState.curPlane].DDGrowingDamage * PlayerPrefs.GetInt("Plane_" + BaseState.curPlane + "_CurLevel");
            DDNum = DDNumZong;
           
            // The inverse of the refill time turns the time left into a 0-to-1 fill. If UpBombTime
            // is 0, float division gives infinity here instead of throwing.
            BuQiTimeZongFen = 1f/BuQiTimeZong;

            ZD_zi.text = "X "+DDNum;
    }
	/// <summary>
	/// Order matters here. The combo timer, velocity, cached values, map shift, lock arrow, press
	/// test, roll gesture, stick mapping, release reset, altitude clamp, roll or steering, camera,
	/// bombs and skill, gun, intro panel and refill run in that sequence. Two early returns (a
	/// press away from the stick, and the gun during pause) skip everything after them for that
	/// frame.
	/// </summary>
	void Update () {
           // Combo tracking: while CurBatterTime is still counting down, reaching BatterNum hits
           // (5 by default) while BaseState.BatterCan is false raises the combo by one and clears
           // the hit count. Once the timer runs out, the combo drops back to 1. Nothing in this
           // class raises the timer or the hit count.
           if (CurBatterTime > 0)
           {
               CurBatterTime -= Time.deltaTime;
               if (!BaseState.BatterCan && CurBatterNum >= BatterNum) 
               {
                   BaseState.CurBatter++;
                   CurBatterNum = 0;
                   BaseState.BatterCan = true;
               }
           }
           else if (CurBatterTime <= 0)
           {
               BaseState.CurBatter = 1;
               CurBatterNum = 0;
           }

        planeBody.velocity = new Vector3(0, 0, speed);
        
        // Values read here before this frame rewrites them, so later lerps start from the
        // positions at the start of the frame.
        targetStarPos = targetStar.localPosition;//*****************对目标的各种缓存
        targetPos = target.localPosition;
        zijiPos = ziji.position;
        zijiRot = ziji.eulerAngles;
        
              // Each time the plane gets 18000 units past the last mark, the map is told to move
              // and the mark moves up. For example, starting at z 0, the shift happens at z 18001
              // and the next one comes after 36001.
              if (zijiPos.z - planeLastZ > 18000&&mapControl!=null)
              {
                  planeLastZ = zijiPos.z;
                  mapControl.moveDD(planeLastZ);
              }
        //是否远程锁定目标
              if (enemyTarget)
              {
                  // Unity's object truth test makes a destroyed enemy count as absent, so the
                  // arrow stops turning toward it.
                  arrows.transform.LookAt(enemyTarget.transform);
              }
        

        ///******************************移动鼠标控制飞机
        if (Input.GetMouseButtonDown(0)&&!BaseState.isGameOver)
        {

            // A press within 50 pixels of the stick centre records where it started. Any other
            // press clears the start point and ends Update for this frame, so steering, camera,
            // firing and refill all skip one frame.
            if (Vector2.Distance(Input.mousePosition,RodPVec3)<50)
            {
                Rod.localPosition = RodPVec3 - moveEndPoint;
                moveStartPoint.x = Input.mousePosition.x;
                moveStartPoint.y = Input.mousePosition.y;
            }
            else
            {
                moveStartPoint.x = 0;
                moveStartPoint.y = 0;
                return;
            }
               
        }
        
        // Roll gesture: a hard sideways push (beyond 0.9) moves selfRotate from 0 to 1, a hard up
        // push moves 1 to 2, and then a hard right push gives 4 or a hard left push gives 3,
        // arming canRotate. For example, right, up, right makes 4. Because X above 0.9 is tested
        // first, a diagonal push past 0.9 on both axes counts as sideways.
        if (joyPositionX > 0.9)
        {
            if (selfRotate == 0)
            {
                selfRotate = 1;
            }
            else if (selfRotate == 2)
            {
                selfRotate = 4;
                canRotate = true;
            }
        }
        else if (joyPositionY > 0.9)
        {
            if (selfRotate == 1)
            {
                selfRotate = 2;
            }
        }
        else if (joyPositionX < -0.9)
        {
            if (selfRotate == 2)
            {
                selfRotate = 3;
                canRotate = true;
            }
            else if (selfRotate ==0)
            {
                selfRotate = 1;
            }
        }
          // After game over the stick mapping stops. The release reset, clamp, camera and timers
          // below still run.
          if (!BaseState.isGameOver)
	      {
                      // Right push, beyond the 0.1 dead zone: the bank target is 90, the model
                      // moves 20 right, the aim x becomes 12 scaled by the stick, and the camera
                      // side offset steps 1 per frame down to -10.
                      if (joyPositionX > moveDeadZone)
                      {
                          if (curDirectionAD != FlyControl.AD.Right)
                          {
                              curDirectionAD = FlyControl.AD.Right;
                              lerpNum = 0;
                          }
                          // planeStatus also sets the vertical ease factor to 0.1. The Y block
                          // below may raise it to 0.25 in the same frame.
                          if (planeStatus != 2)
                          {
                              planeStatus = 2;
                              lerpNum = 0;
                              upDownParameter = 0.1f;
                          }

                          targetStar_X = 12;
                          plane_Y = 0;
                          plane_X = 20;
                          cameraMoveX = 9;
                          if (cameraMoveRL > -10)
                          {
                              cameraMoveRL--;
                          }
                          // planeAngleTarget is the local z angle that planeT eases toward. Left
                          // uses 270, right uses 90 and centred uses 180.
                          planeAngleTarget = 90;
                          move_speed = moveSpeedStart;
                          cameraMove = true;
                          DeflectionCoefficient = 30;
                          if (zijiPos.x > 1000)
                          {
                              speedX = 0;
                          }
                      }
                      else if (joyPositionX < -moveDeadZone)
                      {
                          
            
                        if (curDirectionAD != FlyControl.AD.Left)
                        {
                            curDirectionAD = FlyControl.AD.Left;
                            lerpNum = 0;
                        }
                        if (planeStatus != 1)
                        {
                            planeStatus = 1;
                            lerpNum = 0;
                            upDownParameter = 0.1f;
                        }


                          targetStar_X =12;
                          plane_Y = 0;
                          plane_X = -20;
                          cameraMoveX = 9;
                          if (cameraMoveRL < 10)
                          {
                              cameraMoveRL++;
                          }
                          planeAngleTarget = 270;
                          DeflectionCoefficient = -30;
                          move_speed = moveSpeedStart;
                          cameraMove = true;
                          if (zijiPos.x < -1000)
                          {
                              speedX = 0;
                          }
                      }
                      else
                      {
                          // Centred X: cameraMoveX drops to 1 and lerpNum is cleared every frame.
                          // Steering then adds deltaTime * 10, so at 60 fps lerpNum is about 0.17
                          // on every frame, with no build-up.
                          cameraMoveX = 1;
                          if (curDirectionAD != FlyControl.AD.Center)
                          {
                              curDirectionAD = FlyControl.AD.Center;
                              lerpNum = 0;
                          }
                          
                          speedX = 0;
                          plane_X = 0;
                          targetStar_X = 0;
                          planeAngleTarget = 180;
                          cameraMove = false;
                          DeflectionCoefficient = 0;
                          cameraMoveRL = 0;
                          move_speed = moveSpeedEnd;
                          lerpNum = 0;
                          cameraT_Y = 0;
                      }

                      // The Y block runs after the X block. A purely sideways push therefore still
                      // falls into the centred-Y branch, which ends the frame with move_speed at
                      // moveSpeedEnd and lerpNum at 0.
                      if (joyPositionY > moveDeadZone)
                      {
                          if (curDirectionWS != FlyControl.WS.Up)
                          {
                              curDirectionWS = FlyControl.WS.Up;
                              lerpNum = 0;
                          }
                          if (planeStatusY != 3)
                          {
                              planeStatusY = 3;
                              lerpNum = 0;
                          }

                          cameraMoveY = 0;
                          if (cameraMoveZ > -5)
                          {
                              cameraMoveZ -= 0.2f;
                          }
                          cameraTurnX = 360;
                          cameraTurnChu = 345;
                          // Pulling up: the model rises to y 12, the aim y becomes 2 scaled by the
                          // stick, the camera pulls back up to 5 units at 0.2 per frame, and the
                          // planeT tilt moves from 10 toward -10 by 0.1 per frame, taking 200
                          // frames.
                          targetUpDownY = 5;
                          upDownParameter = 0.25f;
                          targetStar_Y = 2;
                          if (planeT_EngleX > -10)
                          {
                              planeT_EngleX -= 0.1f;
                          }
                          plane_Y = 12;
                          move_speed = moveSpeedStart;
                          cameraT_Y = 0.03f;
                      }
                      else if (joyPositionY < -moveDeadZone)
                      {


                          if (curDirectionWS != FlyControl.WS.Down)
                          {
                              curDirectionWS = FlyControl.WS.Down;
                              lerpNum = 0;
                          }
                          if (planeStatusY != 4)
                          {
                              planeStatusY = 4;
                              lerpNum = 0;
                          }
                          cameraMoveY = 0;
                          if (cameraMoveZ > -5)
                          {
                              cameraMoveZ -= 0.1f;
                          }
                          cameraTurnX = 0;
                          cameraTurnChu = 15;
                          // Pushing down: the model drops to y -8 and the camera pulls back more
                          // slowly, by 0.1 per frame.
                          targetUpDownY = -5;
                          upDownParameter = 0.25f;
                          targetStar_Y = 2;
                          cameraT_Y = -0.05f;
                          plane_Y = -8;
                          move_speed = moveSpeedStart;
                      }
                      else
                      {
                          targetStar_Y = 0;
                          plane_Y = 0;
                          targetUpDownY = 0;
                          if (curDirectionWS != FlyControl.WS.Center)
                          {
                              curDirectionWS = FlyControl.WS.Center;
                              lerpNum = 0;
                          }
                          lerpNum = 0;
                          move_speed = moveSpeedEnd;
                          if (cameraMoveZ < 0)
                          {
                              cameraMoveZ += 0.2f;
                          }

                          cameraT_Y = 0;
                      }
	      
          }
          // Both axes reading exactly 0 count as released. The reset runs after the branches
          // above.
          if (joyPositionX == 0 && joyPositionY == 0)
              {

                  targetStar_Y = 0;
                  plane_Y = 0;
                  targetUpDownY = 0;






                  addDown = 0;
                  // Puts the planeT tilt straight back to its starting value of 10 instead of
                  // easing it.
                  planeT_EngleX = 10;



                  speedX = 0;
                  targetStar_X = 0f;
                  planeAngleTarget = 180;
                  cameraMove = false;
                  DeflectionCoefficient = 0;
                  cameraMoveRL = 0;
                  if (curDirectionWS != FlyControl.WS.Center)
                  {
                      curDirectionWS = FlyControl.WS.Center;
                      lerpNum = 0;
                  }
                  if (curDirectionAD != FlyControl.AD.Center)
                  {
                      curDirectionAD = FlyControl.AD.Center;
                  }
                  move_speed = moveSpeedEnd;
                  if (cameraMoveZ < 0)
                  {
                      cameraMoveZ += 0.2f;
                  }
                  cameraT_Y = 0;
                  btnDown = false;
                  planeStatus = 0;
              
                  Rod.localPosition = new Vector3(0f,0f,0);
                  // A roll that is already running keeps its selfRotate, so releasing the stick
                  // does not stop the roll halfway.
                  if (!turnKO)
                  {
                      selfRotate = 0;
                  }
                 
              }
              // Keeps the altitude between 100 and 200 by snapping ziji's y, whichever way it
              // moved.
              if (zijiPos.y < planeLow)
              {
                  ziji.position = new Vector3(zijiPos.x, planeLow, zijiPos.z);
              }
              else if (zijiPos.y > planeHigh)
              {
                  ziji.position = new Vector3(zijiPos.x, planeHigh, zijiPos.z);
              }
                   // A roll starts from the T key or from canRotate, which the gesture or the
                   // skill sets. canRotate is used up here, so one arming starts one roll.
                   if (Input.GetKeyDown(KeyCode.T) || canRotate) 
                   {
                       turnKO = true;
                       canRotate = false;
                       cameraSelf.GetComponent<MotionBlur>().blurAmount = 0.2f;
                   }
              ///************************************************
                   if (turnKO) {
                        // During a roll the aim point eases back to the centre and normal steering
                        // is skipped. If turnKO is set while selfRotate is neither 3 nor 4, as
                        // after T from rest, no branch below ends the roll, so steering stays off
                        // until a gesture sets 3 or 4.
                        targetStar_X = targetStar_Y = 0;
                       targetStar.localPosition = new Vector3(Mathf.Lerp(targetStarPos.x, targetStar_X, lerpNum * 0.4f), Mathf.Lerp(targetStarPos.y, targetStar_Y, lerpNum * 0.2f),targetStar_Z); //***目标走的远点设置并且到位
                         // Left roll: RotateNum is the degrees turned per frame and ZongNum is
                         // their running total. Until 180 the rate grows by 0.3 per frame and the
                         // field of view widens to 120. From a rate of 0, the total passes 180
                         // after about 34 frames. After that the rate shrinks by 0.3 per frame and
                         // the view narrows to 60, and the roll finishes when the total reaches
                         // 360. The first roll starts from 0.2 and later rolls start from 0.
                         if (selfRotate == 3)
                         {
                             planeT.Rotate(0, 0, RotateNum * 1);
                             if (ZongNum < 180)
                             {
                                 RotateNum += 0.3f;
                                 if (cameraSelf.fieldOfView < 120)
                                 {
                                     cameraSelf.fieldOfView += 2;
                                 }
                             }
                             else if (ZongNum > 180 && RotateNum > 0.3f)
                             {
                                 RotateNum -= 0.3f;
                                 if (cameraSelf.fieldOfView > 60)
                                 {
                                     cameraSelf.fieldOfView -= 2;
                                 }
                             }
                             else if (ZongNum >= 360)
                             {
                                 RotateNum = 0;
                                 turnKO = false;
                                 if (turnKOMax)
                                 {
                                     turnKOMax = false;
                                 }
                                 selfRotate = 0;

                                 cameraSelf.GetComponent<MotionBlur>().blurAmount = 0;
                                 ZongNum = 0;
                                
                             }

                             ZongNum += RotateNum;
                         }
                         else if (selfRotate == 4) 
                         {
                             planeT.Rotate(0, 0, RotateNum * 1);
                             if (ZongNum > -180)
                             {
                                 RotateNum -= 0.3f;
                                 if (cameraSelf.fieldOfView < 120)
                                 {
                                     cameraSelf.fieldOfView += 2;
                                 }
                             }
                             else if (ZongNum < -180 && RotateNum < -0.3f)
                             {
                                 RotateNum += 0.3f;
                                 if (cameraSelf.fieldOfView > 60)
                                 {
                                     cameraSelf.fieldOfView -= 2;
                                 }
                             }
                             else if (ZongNum <=0)
                             {
                                 RotateNum = 0;
                                 turnKO = false;
                                 if (turnKOMax)
                                 {
                                     turnKOMax = false;
                                 }
                                 selfRotate = 0;

                                 cameraSelf.GetComponent<MotionBlur>().blurAmount = 0;
                                 ZongNum = 0;

                             }

                             ZongNum += RotateNum;
                         }
                    }
                    else if(!turnKO)
                    {
                        // Normal steering: eases only while target and the aim point are more than
                        // 0.01 apart. lerpNum then grows by deltaTime * move_speed and may
                        // slightly pass 1.
                        plane.LookAt(target);
                  
                        if (Vector3.Distance(target.position, targetStar.position) > 0.01f)//*离目标还有一点距离
                        {
                            if (lerpNum < 1)
                            {
                                lerpNum += Time.deltaTime * move_speed;
                            }
                            // The aim point eases toward 12 times the stick on x at 0.6 * lerpNum
                            // and toward 2 times the stick on y at 0.3 * lerpNum. For example,
                            // half right aims at x 6.
                            targetStar.localPosition = new Vector3(Mathf.Lerp(targetStarPos.x, targetStar_X * joyPositionX, lerpNum * 0.6f), Mathf.Lerp(targetStarPos.y, targetStar_Y * joyPositionY, lerpNum * 0.3f), targetStar_Z);//*走到拉杆方向目标所在
                            // The model eases sideways at 0.1 * lerpNum and vertically at
                            // upDownParameter * lerpNum. Its depth stays at plane_Z.
                            plane.localPosition = new Vector3(Mathf.Lerp(plane.localPosition.x, plane_X, lerpNum * 0.1f), Mathf.Lerp(plane.localPosition.y, plane_Y, lerpNum * upDownParameter), plane_Z);
                            planeT.localEulerAngles = new Vector3(planeT_EngleX, 0, Mathf.Lerp(planeT.localEulerAngles.z, planeAngleTarget, lerpNum * 0.1f));
                        }
                        // planeEngleX is set only to 0 in this class, so this branch runs while
                        // banked. Pitch stays pinned if it sits in the 45 to 46 or 325 to 326
                        // windows, and the heading changes by the turning term.
                        if (planeEngleX != 0 || planeAngleTarget != 180)
                        {
                            if (zijiRot.x > 45 && zijiRot.x < 46)
                            {
                                ziji.eulerAngles = new Vector3(45, zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }
                            else if (zijiRot.x < 326 && zijiRot.x > 325)
                            {
                                ziji.eulerAngles = new Vector3(325, zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }
                            else
                            {
                                ziji.eulerAngles = new Vector3(zijiRot.x + planeEngleX * 0.1f, zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }

                        }
                        else if (zijiRot.x > 359f || zijiRot.x < 1f)
                        {
                            ziji.eulerAngles = new Vector3(0, zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                        }
                        else if (!btnDown)
                        {
                            // Returns the pitch toward level by 0.4 degrees per frame. Above 180
                            // means a negative pitch, so it counts up toward 360.
                            if (zijiRot.x > 180)
                            {
                                ziji.eulerAngles = new Vector3(zijiRot.x + 0.4f, zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }
                            else
                            {
                                ziji.eulerAngles = new Vector3(zijiRot.x - 0.4f, zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }
                        }
                        else if (zijiRot.x < 180)
                        {
                            if (zijiPos.y > planeLow)
                            {
                                ziji.eulerAngles = new Vector3(ziji.eulerAngles.x, zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }
                            else
                            {
                                ziji.eulerAngles = new Vector3(Mathf.Lerp(ziji.eulerAngles.x, 0, lerpNum * 0.5f), zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }
                        }
                        else
                        {
                            if (zijiPos.y < planeHigh)
                            {
                                ziji.eulerAngles = new Vector3(ziji.eulerAngles.x, zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }
                            else
                            {
                                ziji.eulerAngles = new Vector3(Mathf.Lerp(ziji.eulerAngles.x, 360, lerpNum * 0.5f), zijiRot.y + turningRadiusParameter * (180 - planeAngleTarget), 0);
                            }
                        }
                        // The camera heading follows the plane using the short way around 0/360.
                        // For example, camera 10 and plane 350 give a target of -10 instead of
                        // 350. The camera roll follows the bank plus twice DeflectionCoefficient,
                        // which is ±60 while turning.
                        cameraFollowX = zijiRot.x;
                        cameraFollowZ = Mathf.Lerp(camera.eulerAngles.z, planeT.localEulerAngles.z + DeflectionCoefficient * 2, lerpNum * 0.5f);
                        if (camera.eulerAngles.y < 90 && zijiRot.y > 270)
                        {
                            cameraFollowY = Mathf.Lerp(camera.eulerAngles.y, zijiRot.y - 360, lerpNum * 0.5f);
                        }
                        else if (camera.eulerAngles.y > 270 && zijiRot.y < 90)
                        {
                            cameraFollowY = Mathf.Lerp(camera.eulerAngles.y, zijiRot.y + 360, lerpNum * 0.5f);
                        }
                        else
                        {
                            cameraFollowY = Mathf.Lerp(camera.eulerAngles.y, zijiRot.y, lerpNum * 0.3f);
                        }
                        if (cameraFollowX > 44.5f)
                        {
                            cameraFollowX = 45;
                        }
                        // LookAt sets the pitch toward cameraEye, then the heading and roll are
                        // replaced by the follow values while LookAt's pitch is kept.
                        camera.LookAt(cameraEye);
                        camera.eulerAngles = new Vector3(camera.eulerAngles.x, cameraFollowY, cameraFollowZ);
                    }

              // Runs in both the roll path and the steering path. The camera's x eases toward
              // cameraT plus the side offset at cameraMoveX * lerpNum, which is 9 while turning
              // and 1 when centred. Its z is set directly to cameraT's z plus the pull-back of 0
              // to -5.
              camera.position = new Vector3(Mathf.Lerp(camera.position.x, cameraT.position.x+cameraMoveRL, lerpNum * cameraMoveX), Mathf.Lerp(camera.position.y, cameraT.position.y, lerpNum * cameraMoveY), cameraT.position.z+cameraMoveZ);

                   // The F key uses the same bomb path as the Cannon button.
                   if (Input.GetKeyDown(KeyCode.F))
                   {
                       fire(null);
                   }
                   fireInterval += Time.deltaTime;
                       maxInterval += Time.deltaTime;
                       // After the skill sets drawEnemyStar to 1000, fire(Cannon) is called every
                       // frame and limited to one bomb per 0.2 s. After 2 s the effect moves out
                       // of view and maxCan is cleared. Nothing in this class sets maxCan again,
                       // so the auto-fire runs for one use.
                       if (maxCan)
                       {
                           if (drawEnemyStar == 1000)
                           {
                               fire(Cannon);
                               if (maxInterval > 2f)
                               {
                                   TxMaxJN.transform.localPosition = new Vector3(9990, 0, 0);
                                   maxCan = false;
                                   audioBase.PlaysSound_APM();
                                   drawEnemyStar = 50;
                               }
                               
                           }
                       }
                   //***************射速处理
                   fireGunInterval += Time.deltaTime;
                   // The machine gun fires every 0.1 s while held, alternating muzzles. A pause
                   // returns here and ends Update for the frame.
                   if (isFireGun && fireGunInterval > 0.1)
                   {
                       if (BaseState.isPause)
                       {
                           return;
                       }
                       audioBase.PlaysSound_AGS();
                       fireGunInterval = 0;
                       muzzleSide = -muzzleSide;
                       Transform shot;
                       if (muzzleSide == 1)
                       {
                           shot = (Instantiate(bulletGun, bulletPositionL.position, Quaternion.identity) as GameObject).transform;
                       }
                       else
                       {
                           shot = (Instantiate(bulletGun, bulletPositionR.position, Quaternion.identity) as GameObject).transform;
                       }
                       // Gun shots are parented to ziji, so they travel with the plane. Bombs are
                       // parented to their muzzle instead.
                       shot.localScale = new Vector3(1, 1, 1);
                       shot.parent = ziji;
                   }

                    #region 页游式start处理
                // canPause is set in Start and used up on the first Update, so the intro panel is
                // built at most once. It is built only when the saved OnceIn value is not 0, and
                // GetInt returns 0 when the key is absent.
                if (canPause)
                {
                    canPause = false;
                    if (PlayerPrefs.GetInt("OnceIn") != 0)
                    {
                        Countdown.SetActive(true);

                        CountdownCopy = Instantiate(Countdown) as GameObject;

                        // The labels are found by a fixed child path inside the copy. A renamed
                        // child makes FindChild return null and throws here.
                        startUITiShi1 = CountdownCopy.transform.FindChild("CaZhuang").FindChild("LabelTarget").FindChild("LabelNumber1").GetComponent<UILabel>();
                        startUITiShi2 = CountdownCopy.transform.FindChild("CaZhuang").FindChild("LabelTarget").FindChild("LabelNumber2").GetComponent<UILabel>();
                        startUITiShiA = CountdownCopy.transform.FindChild("CaZhuang").FindChild("LabelTarget").FindChild("LabelTargetaA").GetComponent<UILabel>();
                        startUITiShiB = CountdownCopy.transform.FindChild("CaZhuang").FindChild("LabelTarget").FindChild("LabelTargetaB").GetComponent<UILabel>();
                        startUITiShiC = CountdownCopy.transform.FindChild("CaZhuang").FindChild("LabelTarget").FindChild("LabelTargetaC").GetComponent<UILabel>();


                        startUI1 = CountdownCopy.transform.FindChild("CaZhuang").FindChild("SpriteStart1").FindChild("Label1").GetComponent<UILabel>();
                        startUI2 = CountdownCopy.transform.FindChild("CaZhuang").FindChild("SpriteStart2").FindChild("Label2").GetComponent<UILabel>();
                        startUI3 = CountdownCopy.transform.FindChild("CaZhuang").FindChild("SpriteStart3").FindChild("Label3").GetComponent<UILabel>();

                        // Maps the battle copy ID to a table key: 99 becomes 2001, and any other
                        // ID gets 3001 or 1001 added depending on CurrentStateBattle. For example,
                        // "5" gives 3006 or 1006. int.Parse throws on a non-numeric ID, and the
                        // Dictionary indexer throws when the key is missing.
                        int copyID = int.Parse(Global.s_Instance.CurBattleCopyID);
                        if (copyID == 99)
                        {
                            copyID += 1902;
                        }
                        else 
                        {
                            if (BaseState.CurrentStateBattle)
                            {
                                copyID += 3001;
                            }
                            else 
                            {
                                copyID += 1001;
                            }
                        }
                        Dictionary<string, _InstanceForm> dicIn = Global.s_Instance.m_DicInstance;
                        // The three star thresholds, shown as-is in the star labels.
                        start1 = dicIn[copyID.ToString()].HowStars[0];
                        start2 = dicIn[copyID.ToString()].HowStars[1];
                        start3 = dicIn[copyID.ToString()].HowStars[2];
                        startUI1.text = start1.ToString();
                        startUI2.text = start2.ToString();
                        startUI3.text = start3.ToString();

                        startTime = (int)dicIn[copyID.ToString()].CheckpointTime;
                        startNum = dicIn[copyID.ToString()].getNumber;
                        Debug.Log("  copyID: " + copyID);
                        // Key 2001 (copy 99) hides the number labels and shows only a fixed text
                        // in label B. Any other level shows its time and kill count and publishes
                        // the count as BaseState.enemyKONumTarget.
                        if (copyID == 2001)
                        {
                            startUITiShi1.gameObject.SetActive(false);
                            startUITiShi2.gameObject.SetActive(false);
                            startUITiShiA.gameObject.SetActive(false);
                            startUITiShiB.gameObject.SetActive(true);
                            startUITiShiC.gameObject.SetActive(false);
                            startUITiShiB.text = "击落更多的敌机";
                        }
                        else
                        {
                            startUITiShi1.text = startTime.ToString();
                            startUITiShi2.text = startNum.ToString();
                            BaseState.enemyKONumTarget = startNum;
                        }

                    }

                }
                    #endregion
                        //***********************不气处理				
                   if (BuQi)
                   {
                       // Refill countdown: the fill is 1 minus the time left over the total. For
                       // example, 2 s left of 5 gives 0.6. At zero the bombs refill to the full
                       // count and the indicator hides.
                       BuQiTime -= Time.deltaTime;
                       ZD_dong.fillAmount = 1-BuQiTime * BuQiTimeZongFen;
                       if (BuQiTime <= 0)
                       {
                           BuQi = false;
                           DDNum = DDNumZong;
                           ZD_zi.text = "X " + DDNum;
                           ZD_zhu.SetActive(false);
                           BuQiTime = BuQiTimeZong;
                           ZD_dong.fillAmount = 0;
                       }
                   }
	}

    /// <summary>
    /// init runs before the audio lookup. Setting canPause arms the intro panel for the first
    /// Update.
    /// </summary>
    void Start()
    {
        init();
        audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
        canPause = true;
    }
    /// <summary>
    /// Drops one bomb: nothing happens while both pause flags are set or after game over, and there
    /// must be more than 0.2 s since the last bomb. While turnKOMax (the skill roll) is set, bombs
    /// are not used up. The button argument is ignored.
    /// </summary>
    void fire(GameObject btn)
    {
        if (BaseState.isPause && BaseState.isPauseInGame)
        {
            return;
        }
        if (!BaseState.isGameOver)
        {
            if (fireInterval > 0.2f)
            {
                if (DDNum > 0)
                {
                    if(!turnKOMax)
                    {
                        DDNum -= 1;
                    }
                    
                    ZD_zi.text = "X " + DDNum;
                    fireInterval = 0;
                    muzzleSide = -muzzleSide;
                    Transform shot;
                    if (muzzleSide == 1)
                    {
                        shot = (Instantiate(bullet, bulletPositionL.position, Quaternion.identity) as GameObject).transform;
                        shot.parent = bulletPositionL;
                    }
                    else
                    {
                        shot = (Instantiate(bullet, bulletPositionR.position, Quaternion.identity) as GameObject).transform;
                        shot.parent = bulletPositionR;
                    }
                    audioBase.PlaysSound_ADS();        
                    shot.localScale = new Vector3(1, 1, 1);
                }
                // Running out, including on the shot just fired, starts the refill once. Further
                // presses during the refill fire nothing.
                if (DDNum <= 0 && !BuQi)
                {
                    BuQi = true;
                    BuQiTime = BuQiTimeZong;
                    ZD_zhu.SetActive(true);
                }
                
            }
        }
    }
    /// <summary>
    /// NGUI sends true on press and false on release. Both are ignored while paused or after game
    /// over, so a release in those states leaves the gun firing.
    /// </summary>
    void fireGunPress(GameObject btn,bool isState)
    {
        if (BaseState.isPause && BaseState.isPauseInGame)
        {
            return;
        }
        if (!BaseState.isGameOver)
        {
            isFireGun = isState;
        }
    }

    #region 按钮点击组
    //***************技能键
    void SkillMaxIn(GameObject go)
    {
        if (!BaseState.isGameOver)
        {
            // The button is disabled for good, the auto-fire loop in Update is armed through
            // drawEnemyStar, and a right roll is started with free bombs.
            maxInterval = 0;
            go.GetComponent<UIButton>().isEnabled = false;
            drawEnemyStar = 1000;
            turnKOMax = canRotate = turnKO = true;
            selfRotate = 4;

            BaseState.curUseSKillCount++;
        }
        // Runs even after game over because it is outside the check, so the effect is shown at the
        // origin either way.
        TxMaxJN.transform.localPosition = new Vector3(0, 0, 0);
    }
    #endregion

    /// <summary>
    /// The joystick handlers are added here and removed in OnDisable.
    /// </summary>
    private void OnEnable()
    {
        // EasyJoystick's events are static and hold this instance's handlers, so they must be
        // removed in OnDisable to stop calls on a disabled or destroyed object.
        EasyJoystick.On_JoystickMove += OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
    }
    private void OnDisable()
    {
        EasyJoystick.On_JoystickMove -= OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
    }
    /// <summary>
    /// Has no pause check, so the stick values from the end event are still stored during a pause.
    /// Only the stick named "MyJoyStick" is read.
    /// </summary>
    private void OnJoystickMoveEnd(MovingJoystick move)
    {
        if (move.joystickName.Equals("MyJoyStick"))
        {
            joyPositionX = move.joystickAxis.x;
            joyPositionY = move.joystickAxis.y;
        }

    }
    //接收事件
    private void OnJoystickMove(MovingJoystick move)
    {
        // Moves during a pause are dropped, so the axes keep their last values.
        if (BaseState.isPause && BaseState.isPauseInGame)
        {
            return;
        }
        if (!move.joystickName.Equals("MyJoyStick"))
        {
            return;
        }
        joyPositionX = move.joystickAxis.x;

        joyPositionY = move.joystickAxis.y;
    }

        int xbNum =  0;
        private float ActionSizeX = 1;
        private float ActionSizeY = 1;
        private bool HowRotate = true;
 
        private int startTime;
        private int startNum;
        private int start1;
        private int start2;
        private int start3;

        public UILabel startUI1;
	    public UILabel startUI2;
	    public UILabel startUI3;
        public UILabel startUITiShi1;
        public UILabel startUITiShi2;
        public UILabel startUITiShiA;
        public UILabel startUITiShiB;
        public UILabel startUITiShiC;

        /// <summary>
        /// Combo timer and hit count read in Update. Nothing in this class raises them.
        /// </summary>
        public float CurBatterTime;
        public int CurBatterNum;
        /// <summary>
        /// Shared ease progress for the aim point, model, bank, camera follow and camera position.
        /// It is reset to 0 on every direction change.
        /// </summary>
        public float lerpNum;
        private float move_speed;
        private float targetStar_X;
        public float targetStar_Y;
        public float targetStar_Z;
        public float target_Z;
        public float addDown;
        private float planeAngleTarget;
        private float plane_X;
        private float plane_Y;
        private float plane_Z;
        private float planeT_EngleX;
        private float planeEngleX;
        private float screenWHalf;
        private float screenW;
        private float screenH;
        private Vector2 moveStartPoint;
        private Vector2 moveEndPoint;
        private float moveDeadZone;
        private float moveSpeedStart;
        private float moveSpeedEnd;

        //摄像机跟随飞机移动控制
        //相机T停的位置，相机自己移动到的位置点camera，相机移动速度
        public Transform camera;
        public Transform cameraT;


        private float cameraMoveRL;
        private float cameraMoveX;
        private float cameraMoveY;
        private float cameraMoveZ;


        private float cameraTurnX; 
        private float cameraTurnChu; 
        private float upDownParameter;

        private bool cameraMove;

        private int cameraNum;
        private int cameraFieldNum ;
        private float cameraFollowX;
        private float cameraFollowY;
        private float cameraFollowZ;
        /// <summary>
        /// Running total in degrees of the current roll, cleared when the roll ends.
        /// </summary>
        private float ZongNum;
        
        public Camera cameraSelf;


        private float planeHigh;
        private float planeLow;
        private float turningRadiusParameter;
        private bool btnDown; 
       
       
        public GameObject sun;
        private Vector3 targetPos;
        private Vector3 targetStarPos;
    //飞机旋转
     public bool turnKO;
     /// <summary>
     /// Marks a roll started by the skill. While it is set, bombs are not used up.
     /// </summary>
     private bool turnKOMax;
        /// <summary>
        /// Roll gesture state: 0 idle, 1 after the first sideways push, 2 after the up push, 3 left
        /// roll and 4 right roll.
        /// </summary>
        private int selfRotate;
        private bool canRotate;
        private float RotateNum = 0.2f;
        /// <summary>
        /// ±30 while turning and 0 when centred. It is doubled into the camera roll.
        /// </summary>
        private float DeflectionCoefficient = 1;
    //射击
        public GameObject bullet;   
	    public  GameObject bulletGun;
        public  Transform bulletPositionL;
        public  Transform bulletPositionR;
        private MapControl mapControl;
        private int planeStatus;
        private int planeStatusY;
        private bool isQue;
        private Transform ziji;
        private float planeLastZ;
        public Vector3 zijiPos;
        private Vector3 zijiRot;
            private Vector3 bpp;
            private float muzzleSide;


        //************************炸弹
        float maxInterval = -9110;
        bool maxCan = true;


        private float fireInterval; 
        private float fireGunInterval; 
        private bool isFireGun;
        /// <summary>
        /// 1000 means skill auto-fire is active. The skill's end sets it to 50.
        /// </summary>
        public int drawEnemyStar = 300;

        private AudioBase audioBase;
     /// <summary>
     /// Number of hits needed in the combo window to raise the combo.
     /// </summary>
     public int BatterNum = 5;
    public float CurBatterLv = 1;
        /// <summary>
        /// Bomb display: ZD_dong is the refill fill, ZD_zi is the count label and ZD_zhu is the
        /// refill indicator.
        /// </summary>
        public  UISprite ZD_dong;
        public  UILabel  ZD_zi;
        public  GameObject ZD_zhu;

    public float timescaleT = 0.5f;
        private bool BuQi = false;
        /// <summary>
        /// Bombs left. A refill restores it to DDNumZong.
        /// </summary>
        private int DDNum = 5;
        private int DDNumZong = 5;
        private float BuQiTime = 5;
        private float BuQiTimeZong=5;
        private float BuQiTimeZongFen = 1;
    /// <summary>
    /// One-shot flag: true from Start until the first Update builds the intro panel.
    /// </summary>
    public bool canPause;


    /// <summary>
    /// Latest stick axes from the joystick events. Both exactly 0 counts as released.
    /// </summary>
    public float joyPositionX;
    public float joyPositionY;
    private float cameraT_Y = 1f;
    /// <summary>
    /// Only compared for equality with curDirectionAD. The numbers play no other part here.
    /// </summary>
    private enum AD
    {
        Left = 1,
        Right = 3,
        Center =0
    }
    private enum WS
    {
        Up = 2,
        Down = 4,
        Center = 0,
    }
}
