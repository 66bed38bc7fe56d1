/*
 * Jitters the camera's local rotation and position each frame while canShake is set, and moves
 * BloodClothPos to its local origin during the shake. Once shakeNum frames have counted down, it
 * restores the pose captured in Start and moves BloodClothPos to x = 2000.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    void Start()
    {
        thisPos = transform.localPosition;
        thisEu = transform.localEulerAngles;
    }
    public void ViewBloodCloth()
    {
        // The overlay is only snapped to the origin when it is not already there.
        if (BloodClothPos.localPosition.x!=0)
        {
            BloodClothPos.localPosition=new Vector3(0,0,0);
        }
       
    }
    public int shakeNum = 17;
    public bool canShake = false;
    private Vector3 thisPos;
    private Vector3 thisEu;
    public Transform BloodClothPos;
	// Update is called once per frame
	void Update ()
    {
        if (canShake)
        {
            ViewBloodCloth();
            shakeNum--;
            transform.localEulerAngles = thisEu + new Vector3(Random.Range(4, -4), Random.Range(4, -4), Random.Range(8, -8));
            transform.localPosition = thisPos + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.2f, 0.2f), Random.Range(-0.1f, 0.2f));
            if (shakeNum <= 0)
            {
                canShake = false;
                transform.localEulerAngles = thisEu;
                transform.localPosition = thisPos;
                BloodClothPos.localPosition = new Vector3(2000, 0, 0);
            }
        }
        
	}
}
