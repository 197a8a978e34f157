/*
 * A falling coin that overrides the candy callbacks: hitting the floor spawns an explosion and
 * removes the coin. Touching the player, or being wiped, adds one to the saved money and spawns
 * pickup effects.
 */
using FallingObjects;
using UnityEngine;

public class Coin : CandyBehaviour
{
    [SerializeField] GameObject explosion;
    [SerializeField] GameObject consumption;
    [SerializeField] GameObject scoreAddText;
    
    protected override void Floor()
    {
        Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
        
        Destroy(gameObject);
    }

    protected override void HitPlayer()
    {
        // GetInt returns 0 when the money key is absent, so the first coin collected stores 1.
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 1);
       
        Instantiate(consumption, gameObject.transform.position, Quaternion.identity);
        Instantiate(scoreAddText, gameObject.transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    protected override void Wiped()
    {
        HitPlayer();
    }
}
