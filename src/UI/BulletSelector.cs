/*
 * Shows its Text only while the player's selected bullet type matches MyType, which marks the
 * current choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletSelector : MonoBehaviour {

	public PlayerBullets PlayerBullets;
	public BulletsTypes MyType;
    
    private Text Text;
    
    void Start () 
    {
        Text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        Text.enabled = PlayerBullets.SelectedBullet == MyType;
	}
}
