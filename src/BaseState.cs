/*
 * Holds game state in static fields shared across scenes, plus a few per-instance tuning values.
 * init resets per-battle flags and timers, reading some of them from PlayerPrefs. initGameOver
 * does the same and also clears the score, the kill counts, the shields and the wave index for a
 * fresh run. OnlyOneInit writes the PlayerPrefs defaults only on the first launch, then calls
 * Global to update the gold and diamond counts on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseState : MonoBehaviour
{
	//初次运行展示的话
	public const string newPlayer = "欢迎进入战机世界";

	/// <summary>
	/// Screen width divided by height; it stays 0 until BaseAndroid measures it, and is then
	/// reused.
	/// </summary>
	public static float WVH=0;

	public int a;
	public	bool  m_Test;
	//大厅的状态
	public const int STATE_HALL = 0x31;
	//游戏进行中状态
	public const int SATE_JUEJIN = 0x33;

	public static float curScore = 0;	//当前分数
	public static int HighScore = 0;	//最高分
	public static int curScence = 0;    //当前场景第几波
	public static int GameCoin = 0;		//金币
	public static int GameGold = 0;		//钻石

	public static bool isPause = false;	//用于暂停按钮
	public static bool V_F = true;		//当结尾关门的时候用到
	public static bool isGameOver  = false;	//游戏结束或者胜利
	public static bool CurrentStateBattle=false;  //当前状态处于战斗（用于重选战机跳转回对应界面）
	public static bool CurrentBattleSet = false; //当前状态处于战斗（用于重选战机跳回来的界面）

	public static float playerBlood = 300;    	 //飞机的血量
	public  float playerBulletAttack = 50;		 //播放子弹攻击


	public float playerBombAttack = 50;  //播放炸弹攻击

	public float playerSpeed=340;    //播放飞机速度

	public float enemyBlood = 10;    //敌机的血量

	public static float playerScoreByBlood = 30; //加血时的分数

	public static int bulletBombMZChu = 100;	//保障子弹炸弹子弹的个数不至于过高影响性能
	public static int bulletBombMZ = 100;

	public static float bulletBombQX = 1;				//当前场景子弹炸弹爆炸的时间
	// 倒计时
	public static float timeLeft = 456;

	public static bool isPauseInGame = false;

	public static int enemyScore = 0;  //敌机击中分数 场景中显示出击毁的敌机数量

	// 移动
	public static bool canMoveC = true;

	public static int curUseSKillCount=0;

	// 敌机小怪死亡的数量
	public static int CurCheckpointCount = 0;
	// 每隔多久加一层护盾
	public static int BatterTime = 11;
	// 护盾数量
	public static int Batter = 1;

	// 当前护盾数量
	public static int CurBatter = 1;
	// 最大护盾数量
	public static int BatterNum = 5;

	public static bool BatterCan = true;
	public static bool overSelectBattle = false;

	public static float enemyBulletAttack = 5; //子弹攻击

	public static float enemyBombAttack=5; //环形炸弹攻击

	public static int enemyKONum = 0; //击中的敌机的总数量

	public static int enemyKONumTarget = 0; //击中对应数量的敌人获得金币与钻石钻石可以换成分数

	public static List<_ShopGoods> SGs = new List<_ShopGoods>();
	
	public static Dictionary<int, CombosRank> m_DicCRs = new Dictionary<int, CombosRank>();

	public static int provisionalScence = 0;

	public static int MatNum = 1;

	public static bool OncePackage= false;

	public static bool isGameCountST = true;    //倒计时任务结束开关

	public static bool gameVictory=false;	//副本可否显示下一关


	// 选择关卡
	public static bool yesOnClick = false;

	// 场景切换标记（三个场景）
	// 大厅的场景
	public static int levelMain = 1;
	// 战斗的场景
	public static int levelBattle = 2;
	//结束场景
	public static int levelOver = 3;


	//维护飞机的属性
	public static string  curPlane = "10001";
	//飞机数组
	public static Dictionary<string, _AircraftProperty> dicPlanes = new Dictionary<string, _AircraftProperty>();
	//战斗信息数组
	public static Dictionary<string, _BattleData> dicBattle = new Dictionary<string, _BattleData>();
	//战斗数据
	public static Dictionary<string, _InstanceForm> dicInstance = new Dictionary<string, _InstanceForm>();

	public static int m_CurGlod=0;
	public static int m_CurDiamonds = 10;

	public static void init(){

		// GetFloat with no default gives 0 when the key was never saved, so playerBlood can start
		// at 0 here, unlike initGameOver, which falls back to 200.
		playerBlood = PlayerPrefs.GetFloat("playerBlood");
		HighScore = PlayerPrefs.GetInt("playerHighScore", 0);

		// Unlike initGameOver, this leaves the score, the kill counts, Batter and the wave index
		// as they are.
		BatterCan = true;
		BatterTime = 10;
		BatterNum = 5;
		V_F = false;
		isGameOver  = false;
		// The countdown is stored under an int key and becomes 0 if it was never saved.
		timeLeft = PlayerPrefs.GetInt("timeLeft");
		isGameCountST = true;
		gameVictory= false;
		isPauseInGame = false;

	}



	public static int BombName=0; //当前选中的是哪一个炸弹
	public static void initGameOver(){
		// Read as the float that selectBattle stores, with a default of 200.
		playerBlood = PlayerPrefs.GetFloat("playerBlood",200);
		HighScore = PlayerPrefs.GetInt("playerHighScore", 0);
		curScore = 0;
		enemyScore = 0;
		Batter = 1;

		BatterCan = true;
		BatterTime = 10;
		BatterNum = 5;
		V_F = false;
		isGameOver  = false;
		timeLeft = PlayerPrefs.GetInt("timeLeft");
		isGameCountST = true;
		gameVictory= false;
		isPauseInGame = false;
		enemyKONum = 0;
		curScence = -1;
		curUseSKillCount = 0;
		yesOnClick = false;

	}

	

	//第一次运行数据的时候初始化 后面有保存的了就不用初始化了
	public static void OnlyOneInit()
	{
		// GetInt returns 0 for a missing key, so this branch runs only until the "One" flag is
		// written on the first launch.
		if(PlayerPrefs.GetInt("One")==0)
        {
			
			PlayerPrefs.SetInt("One",1);
			// Both leaderboards start as ten comma-separated "--" placeholders.
			PlayerPrefs.SetString("scoreManger", "--,--,--,--,--,--,--,--,--,--");
			PlayerPrefs.SetString("scoreMangerKing", "--,--,--,--,--,--,--,--,--,--");
			// dicPlanes must already contain the key "10003", or the indexer throws
			// KeyNotFoundException.
			dicPlanes["10003"].CurLevel = 1;
			// The starting balances come from the static defaults, 0 gold and 10 diamonds.
			PlayerPrefs.SetInt("Gold", m_CurGlod);
			PlayerPrefs.SetInt("Diamonds",m_CurDiamonds);
		}
		// These calls sit outside the first-run branch, so they run on every call.
		Global.UpdateGoldCount(0);
		Global.UpdateDiamondsCount(0);
	}
}
