/*
 * Spawns a randomly chosen platform prefab at this object's position every TimeBetweenSpawns
 * seconds. Timer starts at 3, so with the default interval the first spawn happens on the first
 * frame.
 */
using UnityEngine;
using Cosmetics;

public class PlatformSpawner : MonoBehaviour
{
    float Timer = 3f;
    [SerializeField] float TimeBetweenSpawns = 3f;

    [SerializeField] GameObject[] platforms;

    private void Update()
    {
        Timer += Time.deltaTime;

        if (Timer >= TimeBetweenSpawns)
        {
            Timer = 0;
            Instantiate(platforms[Random.Range(0, platforms.Length)], new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
        }
    }
}
