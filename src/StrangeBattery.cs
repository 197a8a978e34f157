/*
 * A falling pickup. When it reaches the player it spawns two RGB effects at its position, and when
 * it hits the floor it spawns an explosion; it removes itself in both cases. Being wiped counts
 * the same as being caught.
 */
using FallingObjects;
using UnityEngine;

public class StrangeBattery : CandyBehaviour
{
    [SerializeField]
    private GameObject rgbEffect;
    [SerializeField]
    private GameObject rgbConsumption;
    [SerializeField]
    private GameObject rgbExplosion;

    protected override void HitPlayer()
    {
        Instantiate(rgbEffect, transform.position, Quaternion.identity);
        Instantiate(rgbConsumption, transform.position, Quaternion.identity);

        Destroy(gameObject);
    }

    protected override void Wiped()
    {
        HitPlayer();
    }

    protected override void Floor()
    {
        Instantiate(rgbExplosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
