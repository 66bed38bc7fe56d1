/*
 * Pauses an IslandC while a PlaneBody collider is inside this trigger: on enter its speed becomes
 * 0 and it is parked at height 2000; on exit speed -2000 is restored, it is placed 2000 ahead, and
 * this object's parent is set 7000 beyond this object on z.
 */
using UnityEngine;

public class IslandCBig : MonoBehaviour
{

    public GameObject zijiG;
    private Transform ziji;
    Vector3 old;
    private IslandC island;
    float yPos = 1f;
    void Start()
    {
        island = zijiG.GetComponent<IslandC>();
        yPos = zijiG.transform.position.y;
        ziji = zijiG.transform;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("PlaneBody"))
        {
            Debug.Log("进入山谷");
            island.speed = 0;
            island.SetSpeed();
            ziji.position = new Vector3(0,2000,0);
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.tag.Equals("PlaneBody"))
        {
            // Subtracts only when at least 10 remain, so this step never takes the counter below
            // zero.
            if (BaseState.bulletBombMZ >= 10) {
                BaseState.bulletBombMZ -= 10;
            }
            Debug.Log("出去");
            island.speed = -2000;
            island.SetSpeed();

            ziji.position = new Vector3(Random.Range(-400, -1100), yPos, 2000f + col.transform.position.z);
            transform.parent.position = new Vector3(0,0,7000f)+transform.position;
        }
    }
}
