using UnityEngine;

public class Z_ChongS : MonoBehaviour {

int zPos = 0;
// Use this for initialization
void Start () {
	
}
// Update is called once per frame
void Update () {


		// Each click moves the object 500 further along z, at a fixed x of 0 and y of 60.
		if (Input.GetMouseButtonDown (0)) {
			zPos=zPos+500;
			transform.position = new Vector3 (0, 60, zPos);
		}

			
			
}
}
