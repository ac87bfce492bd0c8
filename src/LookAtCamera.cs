using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    private Transform cameraTransform;
	// Use this for initialization
	void Start () {
        cameraTransform = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 lookAtMe = cameraTransform.position - transform.position;
        // Flattening y keeps the object upright, turning it only around the vertical axis.
        lookAtMe.y = 0;
        transform.rotation = Quaternion.LookRotation(lookAtMe.normalized, Vector3.up);       
	}
}
