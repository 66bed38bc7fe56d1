/*
 * Moves an enemy gun bullet in a straight line toward a spot near where the player's body was at
 * spawn. On contact it subtracts GunBaseDamage from BaseState.playerBlood.
 */
using UnityEngine;

public class EnemyBooletAI : MonoBehaviour
{
    private Vector3 playerPos;
    private float speed = 300;
    private Transform me;
    public float GunBaseDamage;
    private UI_ViewBlood bloodView;
    private AudioBase audioBase;
    void Start()
    {
        playerPos = GameObject.FindWithTag("PlaneBody").transform.position;
        // This aim overrides the one set by the spawner. Speed ends up between 400 and 599, since
        // the integer upper bound is excluded.
        transform.LookAt(playerPos + new Vector3(Random.Range(-15, 15), Random.Range(-5, 5), Random.Range(1, 30)));
        speed = speed + Random.Range(100, 300);
        audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
    }

    void Update()
    {
        me = transform;
        me.Translate(new Vector3(0, 0, speed * Time.deltaTime));
        // The bullet is removed once it is 30 units past the player's z recorded at spawn.
        if (me.position.z - playerPos.z<-30)
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("PlaneBody") && !BaseState.isGameOver)
        {
            
            audioBase.PlaysSound_AGB();
            bloodView = GameObject.FindWithTag("bloodBody").GetComponent<UI_ViewBlood>();
            BaseState.playerBlood -= GunBaseDamage;
            // The damage is zeroed, so repeated contacts subtract nothing more.
            GunBaseDamage = 0;
            bloodView.ViewBlood();
        }
        else
        if (col.tag.Equals("Mountion"))
        {
            Destroy(gameObject);
           
        }
    }
}
