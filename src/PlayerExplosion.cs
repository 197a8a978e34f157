/*
 * When the game manager raises GameEnded, spawns the explosion prefab at this object's position
 * and destroys this object.
 */
using UnityEngine;
using Cosmetics;

public class PlayerExplosion : MonoBehaviour
{
    [SerializeField] GameObject explosion;

    private void Awake()
    {
        GameManager.Instance.GameEnded += GameOver;
    }

    void GameOver()
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
