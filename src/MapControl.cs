/*
 * Scatters terrain pieces: Start shifts each entry of Terrains by a random x offset from -8 to 9
 * and sets its rotation to -90 on x, and moveDD moves the Terrain root to the given z and shifts
 * each piece again by -800 to 999.
 */
using UnityEngine;

public class MapControl : MonoBehaviour
{

    public GameObject Water1;
    public GameObject Terrain;
    public Transform[] Terrains;
    int DaoM = 14000;
    int DaoH = 59000;
    bool isOneOrTwo = true;

    private int TerrainsNum;
    private int TerrainsNum2;
    private int i;

    // Use this for initialization
    void Start()
    {
        TerrainsNum = Terrains.Length;
        i = 0;
        while (i < TerrainsNum)
        {
            Terrains[i].localPosition = new Vector3(Terrains[i].localPosition.x + UnityEngine.Random.Range(-8, 10), Terrains[i].localPosition.y, Terrains[i].localPosition.z);
            Terrains[i].localEulerAngles = new Vector3(-90, UnityEngine.Random.Range(0, 0), 0);
            i++;
        }
    }

    /// <summary>
    /// Offsets accumulate across calls, because each shift is added to the current local x.
    /// </summary>
    public void moveDD(float WaterZz)
    {

        if (isOneOrTwo == true)
        {
            Terrain.transform.position = new Vector3(0, 0, WaterZz);
            i = 0;
            while (i < TerrainsNum)
            {
                Terrains[i].localPosition = new Vector3(Terrains[i].localPosition.x + UnityEngine.Random.Range(-800, 1000), Terrains[i].localPosition.y, Terrains[i].localPosition.z);
                Terrains[i].localEulerAngles = new Vector3(-90, UnityEngine.Random.Range(0, 0), 0);
                i++;
            }
        }
    }

}
