/*
 * Places three child transforms on a vertical line: ViewXing sets the local positions of start1,
 * start2 and startBomb to x and z zero, at heights MiaoY, ComeY and BombY.
 */
using UnityEngine;

public class FrontSightSport : MonoBehaviour
{
    public Transform start1;
    public Transform start2;
    public Transform start3;
    public Transform start4;
    public Transform startBomb;
    public int MiaoY;
    public int ComeY = 150;
    public int BombY;

    private float turn1;
    private float turn11;
    private float turn2;
    private float turn3;
    private float lerp;


    public void ViewXing()
    {
        start1.localPosition = new Vector3(0f, MiaoY, 0f);
        start2.localPosition = new Vector3(0f, ComeY, 0f);
        startBomb.localPosition = new Vector3(0f, BombY, 0f);
    }

}
