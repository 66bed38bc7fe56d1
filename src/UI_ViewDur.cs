/*
 * Draws a bar of 20 segment sprites between two end caps and colours it from a 0–1 value. Awake
 * builds the segments, fetches the cap sprites and shows an empty bar. After that, ViewBlood can
 * be called with each new value to recolour the caps and segments in place.
 */
using UnityEngine;

public class UI_ViewDur : MonoBehaviour {


	public GameObject NWL;
	public GameObject NWR;
	public GameObject N;
	public GameObject hurt1;
	public GameObject hurt2;
	private float litCount;
	// 动态改变颜色
	public UISprite colorDynamicL;	
	public UISprite colorDynamicR;
	public UISprite colorDynamicM;
	
	private GameObject[] segments = new GameObject[20];
	private float firstSegmentX = -220;
	private float i = 20;
	private int iB;

	// 颜色
	private Color C_Dynamic_Yellow = new Color(191f/255,170f/255,0/255);
	private Color C_Dynamic_Black = new Color(114f/255,119f/255,120f/255,81f/255);

	// 血量
	private float bloodScale = 1;

	// Use this for initialization
	void Awake () {
		for (int i = 0; i < 20; i++) {
			segments[i] = Instantiate(N) as GameObject;
			segments[i].transform.parent = transform;
			segments[i].transform.localScale = new Vector3(1,1,1);
            // Segments sit 23 units apart, from x -220 to x 217.
            segments[i].transform.localPosition = new Vector3(firstSegmentX + 23 * i,18,0);
		}

		// 初始化拿到两边的图
		colorDynamicL = NWL.GetComponent<UISprite>();
		colorDynamicR = NWR.GetComponent<UISprite>();

		ViewBlood(0);
    }

    // 改变血量视图
    public void ViewBlood(float thisNum){
		// The right cap is set in Awake, so calls made before Awake leave the bar unchanged.
		if(colorDynamicR == null){
			return;
		}
		thisNum *= 100;

		if(thisNum > 95){
			colorDynamicR.color = C_Dynamic_Yellow;
			colorDynamicL.color = C_Dynamic_Yellow;
		}else if (thisNum < 5){
			colorDynamicL.color = colorDynamicR.color = C_Dynamic_Black;
		}else{
			colorDynamicR.color = C_Dynamic_Black;
			colorDynamicL.color = C_Dynamic_Yellow;
		}

		// Maps 5–95 percent onto 0–20 lit segments. An input of 0.5 gives (45*2/9) = 10. An input
		// of 1.0 gives 21, which clamps to 20. Anything below 5 percent goes negative and clamps
		// to 0.
		litCount = (int)((thisNum - 5) * 2 / 9);
		litCount = Mathf.Clamp(litCount,0,20);

		for (iB = 0; iB < litCount; iB++) {
			segments[iB].GetComponent<UISprite>().color = C_Dynamic_Yellow;
		}

		for (iB = (int)litCount; iB < 20; iB++) {
			segments[iB].GetComponent<UISprite>().color = C_Dynamic_Black;
		}
	}
}
