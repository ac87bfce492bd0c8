/*
 * Holds the player's ammo count for each bullet type and the selected type, which the mouse wheel
 * cycles through. Pickups add ammo, shots subtract it, and the shooting and UI code read the
 * counts.
 */
using System.Collections.Generic;
using UnityEngine;

public enum BulletsTypes
{
    Dos,
    LadyCat,
    Hipster,
}

public class PlayerBullets : MonoBehaviour
{
    public BulletsTypes SelectedBullet;

    private Dictionary<BulletsTypes, int> bulletsCount;

    private void Awake()
    {
        SelectedBullet = BulletsTypes.Dos;
        bulletsCount = new Dictionary<BulletsTypes, int>();
    }

    public void AddBullets(BulletsTypes type)
    {
        if (!bulletsCount.ContainsKey(type))
        {
            bulletsCount.Add(type, 1);
        }
        else
        {
            bulletsCount[type] += 1;
        }
    }

    public void BulletShot(BulletsTypes type)
    {
        bulletsCount[type] -= 1;
    }

    public int GetBulletsCount(BulletsTypes type)
    {
        if (!bulletsCount.ContainsKey(type))
        {
            // Types never seen before are stored as zero. This means BulletShot, which indexes the
            // dictionary directly, finds the key after a CanShootSelectedBullet check.
            bulletsCount.Add(type, 0);
        }

        return bulletsCount[type];
    }
	
	private void Update ()
    {
        int selected = (int)SelectedBullet;
        if (Input.mouseScrollDelta.y > 0)
        {
            selected += 1;
        }
        if (Input.mouseScrollDelta.y < 0)
        {
            selected -= 1;
        }
        if (selected < 0)
        {
            selected += System.Enum.GetValues(typeof(BulletsTypes)).Length;
        }

        // Wraps around the enum's three values. Scrolling down from Dos gives -1, plus 3 is 2,
        // which is Hipster. Scrolling up from 2 gives 3 % 3 = 0.
        selected %= System.Enum.GetValues(typeof(BulletsTypes)).Length;

        SelectedBullet = (BulletsTypes)selected;
    }

    public bool CanShootSelectedBullet
    {
        get
        {
            return GetBulletsCount(SelectedBullet) > 0;
        }
    }

}
