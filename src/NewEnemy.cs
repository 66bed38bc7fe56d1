/*
 * Spawns timed waves of enemy planes from a fixed pool of objects. init builds a nine-column table
 * from consecutive BaseState.dicBattle entries. Start parks the pool at x 9999 and records the
 * last row index. Once gameTime passes a row's time, Update spawns that row's planes, sets each
 * plane's EnemyAI route, speed and damage, then steps to the next row. After the last row init
 * runs again, resetting the clock and wave index so the table replays.
 */
using UnityEngine;

public class NewEnemy : MonoBehaviour
{

	public Transform player;
	public Transform enemyBullet;

	/// <summary>
	/// Columns: 0 spawn second, 1-3 start flags for x, y and z, 4 DD-shoot flag, 5 route, 6 end
	/// point, 7 plane count, 8 plane ID. Row 0 is never written.
	/// </summary>
	int[,] enemyGuiZeBo = new int[BaseState.dicBattle.Count, 9];

	public GameObject[] enemyPlane;

	GameObject planeSelf;

	EnemyAI enemyAI;

	int planeNum = 0;
	int i = 0;
	int BoShu = 0;
	int DiLength;
	int routeNumThis = 0;
	int poolIndex = 0;

	float gameTime = 0;

	float distance;

	bool enemyCanFly = true;
	Vector3 playerV;
	Vector3 vStart;
	Vector3 vEnd;
	void init ()
	{
		routeNumThis = 0;
		poolIndex = 0;
		gameTime = 0;
		enemyCanFly = true;

		planeNum = 0;

		i = 0;
		BoShu = 0;

		int keyBase = 0;

		// Scene 99 and CurrentStateBattle both use 90000. Otherwise copy ID "2" gives 3000, so
		// rows read keys "3001", "3002" and so on.
		if (BaseState.curScence == 99) {
			keyBase = 90000;
		} else if (!BaseState.CurrentStateBattle) {
			keyBase = (int.Parse (Global.s_Instance.CurBattleCopyID) + 1) * 1000;
		} else {
			keyBase = 90000;
		}

		string key;

		// Sizes the table at the first missing key. With 3001-3005 present and 3006 absent it has
		// rows 0-5, and the copy below stops at row 6 when the index or lookup throws.
		for (int total=1; total<BaseState.dicBattle.Count; total++) {
			key = (keyBase + total).ToString ();
			if (!BaseState.dicBattle.ContainsKey (key)) {
				enemyGuiZeBo = new int[total, 9];
				break;
			}
		}

		for (int row=1; row<BaseState.dicBattle.Count; row++) {
			try {
				key = (keyBase + row).ToString ();
				enemyGuiZeBo [row, 0] = (int)BaseState.dicBattle [key].EnemyInTime;
				enemyGuiZeBo [row, 1] = BaseState.dicBattle [key].EnemyVector3 [0];
				enemyGuiZeBo [row, 2] = BaseState.dicBattle [key].EnemyVector3 [1];
				enemyGuiZeBo [row, 3] = BaseState.dicBattle [key].EnemyVector3 [2];
				enemyGuiZeBo [row, 4] = BaseState.dicBattle [key].IsDDShoot ?1 : 0;
				enemyGuiZeBo [row, 5] = BaseState.dicBattle [key].RouteNum;
				enemyGuiZeBo [row, 6] = BaseState.dicBattle [key].EndPoint;
				enemyGuiZeBo [row, 7] = BaseState.dicBattle [key].EnemyNum;
				enemyGuiZeBo [row, 8] = BaseState.dicBattle [key].PlaneID;
			} catch (System.Exception) {
				break;
			}
		}
	}

	void Start ()
	{
		float parkZ = player.position.z + 10;
		init ();
		for (int lo=0; lo<enemyPlane.Length; lo++) {
		
			enemyPlane [lo].transform.parent = player.parent;

			enemyPlane [lo].transform.localPosition = new Vector3 (9999, lo, parkZ);
		}

		DiLength = enemyGuiZeBo.GetLength (0) - 1;

		gameTime = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (BaseState.isPause) {
			return;
		}
		gameTime += Time.deltaTime;
		try {
			if (enemyCanFly) {
				// EnemyInTime is truncated to whole seconds. Row 0 holds time 0 and count 0, so
				// the first frame only steps past it.
				if (gameTime > enemyGuiZeBo [BoShu, 0]) {
					playerV = player.position;
					// The plane count, start, route and plane all come from the current row; BoShu is
					// advanced once the wave has spawned.
					planeNum = enemyGuiZeBo [BoShu, 7];

					for (i=0; i<planeNum; i++) {
					
						getStartPos (enemyGuiZeBo [BoShu, 1], enemyGuiZeBo [BoShu, 2], enemyGuiZeBo [BoShu, 3]);
						getEndPos (enemyGuiZeBo [BoShu, 1], enemyGuiZeBo [BoShu, 2], enemyGuiZeBo [BoShu, 3]);
					
						// Wraps the pool search start so it keeps moving through the pool between
						// spawns; the search goes once round the whole pool.
						poolIndex=poolIndex%enemyPlane.Length;
						planeSelf = null;
						for (int n=0; n<enemyPlane.Length; n++, poolIndex=(poolIndex+1)%enemyPlane.Length) {
							distance = Vector3.Distance (playerV, enemyPlane [poolIndex].transform.position);
							// Free means over 9000 units from the player's wave-start position, or
							// parked beyond x 9000, which is where Start leaves the whole pool.
							if (distance > 9000 || enemyPlane [poolIndex].transform.position.x > 9000) {
								planeSelf = enemyPlane [poolIndex];
								break;
							}
						}
						// No free plane: the rest of this wave is not flown.
						if (planeSelf==null) {
							break;
						}

						planeSelf.transform.localPosition = vStart + player.position;
						planeSelf.transform.localScale = new Vector3 (1, 1, 1);
						enemyAI = planeSelf.GetComponent<EnemyAI> ();

						enemyAI.routeNum = routeNumThis = enemyGuiZeBo [BoShu, 5];

						enemyAI.speed = 100 + Random.Range (0, 20);
						planeSelf.transform.parent = this.transform;
						// Routes 1 and 2 mirror each other: vStart (150, 40, z) gives (15, 20,
						// -125) for route 1 and (-15, -20, -125) for route 2.
						if (routeNumThis == 1) {
							enemyAI.linePianZhuan = new Vector3 (vStart.x * 0.1f, vStart.y * 0.5f, -125);
						} else if (routeNumThis == 2) {
							enemyAI.linePianZhuan = new Vector3 (vStart.x * -0.1f, vStart.y * -0.5f, -125);
						} else if (routeNumThis == 3) {
							// Routes 3 and 4 match. arc is -1 when starting at x > 0, else 1.
							// EndPoint 1 gives an x offset of -|x|*0.2, any other value +|x|*0.2,
							// so x 150, y 40 yields (±30, -6, -25).
							enemyAI.arc = vStart.x > 0 ?-1 : 1;
							if (enemyGuiZeBo [BoShu, 6] == 1) {
								enemyAI.linePianZhuan = new Vector3 ((vStart.x < 0 ? vStart.x : -vStart.x) * 0.2f, vStart.y * 0.1f - 10.0f, -25);
							} else {
								enemyAI.linePianZhuan = new Vector3 ((vStart.x >= 0 ? vStart.x : -vStart.x) * 0.2f, vStart.y * 0.1f - 10.0f, -25);
							}

						} else if (routeNumThis == 4) {
							enemyAI.arc = vStart.x > 0 ?-1 : 1;
							if (enemyGuiZeBo [BoShu, 6] == 1) {
								enemyAI.linePianZhuan = new Vector3 ((vStart.x < 0 ? vStart.x : -vStart.x) * 0.2f, vStart.y * 0.1f - 10.0f, -25);
							} else {
								enemyAI.linePianZhuan = new Vector3 ((vStart.x >= 0 ? vStart.x : -vStart.x) * 0.2f, vStart.y * 0.1f - 10.0f, -25);
							}
						} else if (routeNumThis == 5) {
							// Route 5 sets only arc, from EndPoint. Any field a route does not set
							// keeps what the pooled plane last had.
							if (enemyGuiZeBo [BoShu, 6] == 0) {
								enemyAI.arc = -1;
							} else {
								enemyAI.arc = 1;
							}
						}
						// Damage comes from the dicPlanes entry for the row's PlaneID. initF runs
						// only after every field above is assigned.
						enemyAI.DDBaseDamage = BaseState.dicPlanes [enemyGuiZeBo [BoShu, 8].ToString ()].DDBaseDamage;
						enemyAI.GunBaseDamage = BaseState.dicPlanes [enemyGuiZeBo [BoShu, 8].ToString ()].GunBaseDamage;
						enemyAI.initF ();
						enemyAI.canShootDD = true;
						enemyAI.canShootGun = true;
					}
					if (BoShu < DiLength) {
						BoShu++;
					} else {//敌机全飞完了
						init ();
					}

				}
			}
		} catch (System.Exception e) {
			// A throw skips the BoShu step, so the same row is tried again next frame.
			Debug.LogError (e);
		}
	}

	/// <summary>
	/// X 1 starts at x -200 to -101, else 100 to 199. Y 1 gives y 0 to 79, else -50 to -1. Z 1
	/// gives z 900 to 1099.
	/// </summary>
	void getStartPos (int X, int Y, int Z)
	{
		if (X == 1) {
			vStart.x = Random.Range (-200, -100);
		} else {
			vStart.x = Random.Range (100, 200);
		}

		if (Y == 1) {
			vStart.y = Random.Range (0, 80);
		} else {
			vStart.y = Random.Range (-50, 0);
		}
		if (Z == 1) {
			vStart.z = Random.Range (900, 1100);
		} else {
			// Any other Z replaces the whole vector: x shrinks to a tenth, so 150 becomes 15. y
			// takes its sign from whether Y is positive, and z is fixed at -35.
			vStart = new Vector3 (vStart.x * 0.1f, Random.Range ((Y > 0 ? 1 : -1) * 30, (Y > 0 ? 1 : -1) * 10), -35f);
		}
	}

	void getEndPos (int X, int Y, int Z)
	{
		if (X == 1) {
			vEnd.x = Random.Range (25, 5);
		} else {
			vEnd.x = Random.Range (-25, -5);
		}
		if (Y == 1) {
			vEnd.y = Random.Range (0, 35);
		} else {
			vEnd.y = Random.Range (-30, 0);
		}
		vEnd.z = Random.Range (-20, -5);
	}
}
