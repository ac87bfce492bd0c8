/*
 * Moves a fired projectile in a straight line and damages enemies it touches. Go must be called
 * first, because it sets the heading and sprite that Update and the hit both use.
 */
using System;
using System.Linq;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [Serializable]
    public struct BulletTypeSprite
    {
        public BulletsTypes BulletType;
        public Sprite Sprite;
    }

    [SerializeField]
    public BulletTypeSprite[] BulletsTypesSprites;

    public float Speed;

    private Vector3 direction;
    private BulletsTypes bulletType;

	public void Go (Vector3 direction, BulletsTypes bulletType)
	{
        this.direction = direction.normalized;

        // The table needs an entry for this bullet type, or First throws. If several entries
        // match, the first one wins.
        GetComponent<SpriteRenderer>().sprite = BulletsTypesSprites.Where(t => t.BulletType == bulletType).First().Sprite;
        this.bulletType = bulletType;
    }
	
	void Update ()
	{
        this.transform.position += this.direction * this.Speed * Time.deltaTime;
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(Tags.Enemy))
        {
            other.GetComponent<EnemyHealth>().takeHit(1, direction);
        }

    }
}
