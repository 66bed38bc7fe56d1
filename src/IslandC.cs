/*
 * Moves this object toward negative z through its Rigidbody; when a PlaneBody collider enters its
 * trigger, it jumps 2000 units ahead of that collider at a random side x, keeping its starting
 * height.
 */
using UnityEngine;

public class IslandC : MonoBehaviour
{

    private Transform ziji;
    public int speed = -2000;
    Vector3 old ;
    int sideRoll = 1;
    void Start()
    {
        ziji = transform;
        old = ziji.position;
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("PlaneBody"))
        {
            // Integer range -10 to 9, so 9 of 20 values go to the positive side.
            sideRoll = Random.Range(-10, 10);
            if (sideRoll > 0)
            {
                ziji.position = new Vector3(Random.Range(400, 1100), old.y, 2000f + col.transform.position.z);
            }
            else
            {
                ziji.position = new Vector3(Random.Range(-400, -1100), old.y, 2000f + col.transform.position.z);
            }
        }
    }

    public void SetSpeed()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
    }
}
