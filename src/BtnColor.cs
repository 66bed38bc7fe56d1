/*
 * Swaps sprite names between their "_Down" and "_Normal" variants while the NGUI button is pressed
 * and released. Each sprite field is optional and skipped when unassigned.
 */
using UnityEngine;

public class BtnColor : MonoBehaviour {
    public UISprite Ww;
    public UISprite S1;
    public UISprite S2;
    public UISprite S3;

    public UILabel num;
    string s1Name;
    UIButton selfBtn;

    Color blue = new Color(0.000f, 0.996f,  0.996f, 1.0f); 
    Color yeow = new Color(0.847f, 0.745f,  0.345f, 1.0f);

	// Use this for initialization
	void Start () {
        
       selfBtn= this.GetComponent<UIButton>();
        
	}

    void OnPress()
    {
        if (Ww)
        {
            Ww.spriteName = "btn_SW_Down";
        }
        if (S1)
        {
            // Keeps the first two underscore parts; for example, "btn_Play_Normal" becomes
            // "btn_Play_Down". A name with fewer than two parts throws IndexOutOfRangeException.
            string[] sArray = S1.spriteName.Split('_');
            s1Name = sArray[0] + "_" + sArray[1] + "_Down";
            S1.spriteName = s1Name;
        }
        if (S2)
        {
            string s2Name = S2.spriteName;
            
            string[] s2Array = s2Name.Split('_');
            // Keeps only the second part under a "Label_" prefix; for example,
            // "Label_Start_Normal" becomes "Label_Start_Down".
            s2Name = "Label_" + s2Array[1] + "_Down";
            S2.spriteName = s2Name;
        }
        if (S3)
        {
            string s3Name = S3.spriteName;
            
            string[] s3Array = s3Name.Split('_');
            s3Name = "Label_" + s3Array[1] + "_Down";
            S3.spriteName = s3Name;
        }
        if (num)
        {
        }
    }
    /// <summary>
    /// Reverses OnPress by building the same names with "_Normal".
    /// </summary>
    void OnRelease()
    {
        if (Ww)
        {
            Ww.spriteName = "btn_SW_Normal";
        }
        if (S1)
        {
            string[] sArray = S1.spriteName.Split('_');
            s1Name = sArray[0] + "_" + sArray[1] + "_Normal";
            S1.spriteName = s1Name;
        }
        if (S2)
        {
            string s2Name = S2.spriteName;
            
            string[] s2Array = s2Name.Split('_');
            s2Name = "Label_" + s2Array[1] + "_Normal";
            S2.spriteName = s2Name;
        }
        if (S3)
        {
            string s3Name = S3.spriteName;
           
            string[] s3Array = s3Name.Split('_');
            s3Name = "Label_" + s3Array[1] + "_Normal";
            S3.spriteName = s3Name;
        }
        if (num)
        {
        }
    }
}
