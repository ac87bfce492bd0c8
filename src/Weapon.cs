using UnityEngine;

public class Weapon : MonoBehaviour
{
    private GameObject mainPlayer;
	// Use this for initialization
	void Start () {
        mainPlayer = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    void OnTriggerEnter(Collider pCollide)
    {
        Manager.firstWeaponCount++;
        Debug.Log("robin >> " +(Manager.firstWeaponCount));
    }
}
