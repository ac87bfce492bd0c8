/*
 * A floating ammo pickup. Start picks a random bullet type and its sprite, Update bobs the pickup
 * up and down, and touching the player adds one bullet of that type and removes the pickup.
 */
using System;
using UnityEngine;

public class Pickup : MonoBehaviour 
{
    [Serializable]
    public struct BulletTypeSprite
    {
        public BulletsTypes BulletType;
        public Sprite Sprite;
    }

    [SerializeField]
    public BulletTypeSprite[] BulletsTypesSprites;

    private BulletsTypes myType;

    private float rand;
    
    private void Start()
    {
        var idx = UnityEngine.Random.Range(0, BulletsTypesSprites.Length);
        myType = BulletsTypesSprites[idx].BulletType;
        
        GetComponent<SpriteRenderer>().sprite = BulletsTypesSprites[idx].Sprite;
        rand = UnityEngine.Random.value;
    }

    private void Update()
    {
        var pos = this.transform.position;
        // (sin+1)/2 lies in 0..1, so y moves between 0.5 and 1.0. rand shifts the phase for each
        // pickup.
        pos.y = (Mathf.Sin(Time.time + rand) + 1.0f)/2 * 0.5f + 0.5f;
        this.transform.position = pos;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(Tags.Player))
        {
            other.GetComponent<PlayerBullets>().AddBullets(myType);
            Destroy(this.gameObject);
        }
    }

}
