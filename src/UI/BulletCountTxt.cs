/*
 * Updates a label every frame with the player's ammo count for one bullet type, shown as "X n".
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletCountTxt : MonoBehaviour {

    public PlayerBullets PlayerBullets;
    public Text Text;

    public BulletsTypes BulletsType;

    private void Update()
    {
        Text.text = "X " + PlayerBullets.GetBulletsCount(BulletsType);
    }
}
