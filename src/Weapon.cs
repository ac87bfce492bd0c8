using UnityEngine;

public class Weapon : MonoBehaviour
{
    private GameObject mainCamera;
	// Use this for initialization
	void Start () {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    void OnTriggerEnter(Collider pCollide)
    {
        // Any collider entering counts; the count is static, so it outlives scenes.
        Manager.firstWeaponCount++;
        Debug.Log("robin >> " +(Manager.firstWeaponCount));
    }
}
