/*
 * On a left click, if the selected type has ammo, spawns a bullet at the spawn point, sends it
 * along this object's forward direction and spends one round.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
    public GameObject BulletPrefab;
    public Transform BulletSpawningPosition;

    public PlayerBullets PlayerBullets;
    
    private void Update()
    {
        if(Input.GetMouseButtonDown(0) && PlayerBullets.CanShootSelectedBullet)
        {
            var bullet = Instantiate(BulletPrefab, BulletSpawningPosition.position, Quaternion.identity) as GameObject;

            var bulletComponent = bullet.GetComponent<Bullet>();

            bulletComponent.Go(transform.forward, PlayerBullets.SelectedBullet);

            PlayerBullets.BulletShot(PlayerBullets.SelectedBullet);

        }
    }
}
