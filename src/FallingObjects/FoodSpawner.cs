/*
 * Spawns falling objects at y = 5, driven by GameManager.Instance.Timer. Each Update compares the
 * timer with a next-spawn time for each kind. Skull and licorice intervals shrink as gameSpeed
 * rises, while slow-motion and heal only start once gameSpeed reaches 6 and 6.5, then recur at
 * random intervals. xPosOfLastBattery links the spawns: skulls, slow-motion and heal pick
 * positions near it and update it, and licorice is placed across from it. Start schedules a single
 * RGB attempt.
 */
using System;
using UnityEngine;

namespace FallingObjects
{
    public class FoodSpawner : MonoBehaviour
    {
        [SerializeField]
        private float _timeBetweenSpawnsDodskalle = 3f;
        [SerializeField]
        private float _timeBetweenSpawnsLakrits = 5f;
        [SerializeField]
        private float _timeBetweenSpawnsSlowMo = 25f;
        [SerializeField]
        private float _timeBetweenSpawnsHeal = 30f;

        [SerializeField]
        private GameObject Dodskalle;
        [SerializeField]
        private GameObject Lakrits;
        [SerializeField]
        private GameObject slowmo;
        [SerializeField]
        private GameObject heal;
        [SerializeField] private GameObject rgb;
        
        /// <summary>
        /// Starts at 0, so the first skull spawns as soon as the timer passes the 1.5 second guard
        /// in Update.
        /// </summary>
        private float _timeToSpawnDodskalle;
        /// <summary>
        /// The first licorice waits until the timer exceeds 10.
        /// </summary>
        private float _timeToSpawnLakrits = 10;
        Vector3 vector3;
        private float _startTimer;
        private bool firstTimeSpawningRGB = true;

        private void Start()
        {
            // Invoke runs SpawnRGB once, 60 seconds after Start, and nothing here schedules it
            // again.
            Invoke(nameof(SpawnRGB), 60);
        }

        private void Update()
        {
            // Nothing spawns during the first 1.5 seconds of the timer or after game over.
            if (GameManager.Instance.Timer <= 1.5f) return;
            if (GameManager.Instance.GameOver) return;

            xPos = GameObject.FindGameObjectWithTag("Player").transform.position.x;

            if (GameManager.Instance.Timer > _timeToSpawnDodskalle)
            {
                SpawnDodskalle();
                // The interval is divided by speed: with the default 3 and gameSpeed 1.5, the next
                // skull comes 2 seconds later.
                _timeToSpawnDodskalle = GameManager.Instance.Timer + _timeBetweenSpawnsDodskalle / GameManager.Instance.gameSpeed;
            }

            if (GameManager.Instance.Timer > _timeToSpawnLakrits)
            {
                SpawnLakrits();
                _timeToSpawnLakrits = GameManager.Instance.Timer + _timeBetweenSpawnsLakrits / GameManager.Instance.gameSpeed;
            }

            // The slow-motion and heal fields hold next-spawn times, so their inspector values
            // also act as the first spawn time (25 and 30 by default).
            if (GameManager.Instance.Timer > _timeBetweenSpawnsSlowMo && GameManager.Instance.gameSpeed >= 6)
            {
                SpawnSlowMo();
                // The field becomes Timer plus an integer from 10 to 14, because the integer
                // Random.Range excludes its upper bound. Heal below works the same way with 25 to
                // 34.
                _timeBetweenSpawnsSlowMo = GameManager.Instance.Timer + (_timeBetweenSpawnsSlowMo = UnityEngine.Random.Range(10, 15));
            }
            
            if (GameManager.Instance.Timer > _timeBetweenSpawnsHeal && GameManager.Instance.gameSpeed >= 6.5f)
            {
                SpawnHeal();
                _timeBetweenSpawnsHeal = GameManager.Instance.Timer + (_timeBetweenSpawnsHeal = UnityEngine.Random.Range(25, 35));
            }
        }

        float xPos;

        /// <summary>
        /// Shared position anchor, starting at 0. Skull, slow-motion and heal spawns write it;
        /// licorice only reads it.
        /// </summary>
        float xPosOfLastBattery;
        
        private void SpawnDodskalle()
        {
            if (GameManager.Instance.GameOver) return;
            
            /*
               position fix code
               dodskalle always spawns in a position close to the last one.
            */
            float pos = Mathf.Clamp(xPosOfLastBattery + UnityEngine.Random.Range(-3f, 3f), -5, 5);
            // The random offset of up to 3 either way is clamped to [-5, 5], e.g. last 4.5 plus 2
            // gives 5. The nudge below then moves pos half a unit toward x = 0 by its sign: 2.3
            // becomes 1.8, -4 becomes -3.5, and exactly 0 stays put.
            if (Mathf.Abs(pos - xPosOfLastBattery) < 1f) 
            {
                // Loop the the movement direction if the new location is too close to the old one. Instead go in the other direction a little more. Chaos!
                pos += Mathf.Clamp(pos * 10000, -1f, 1f) * -0.5f;
            }
            Vector3 dodskalleVector3 = new Vector3(pos, 5);
            Instantiate(Dodskalle, dodskalleVector3, Quaternion.identity);
            xPosOfLastBattery = pos;
        }
        
        private void SpawnLakrits()
        {
            if (GameManager.Instance.GameOver) return;
            // No licorice spawns while a Wipe object exists, whereas skulls still spawn then.
            if (FindObjectOfType<Wipe>()) return;
            
            float pos;
            
            // Places licorice 3 units toward the other side: last 2 gives -1, last -4 gives -1,
            // last 0 gives 3. Since the anchor stays within [-5, 5], licorice lands between -3 and
            // 3.
            if(xPosOfLastBattery > 0) pos = xPosOfLastBattery - 3;
            else pos = xPosOfLastBattery + 3;
            
            Vector3 lakritsVector3 = new Vector3(pos, 5);
            
            Instantiate(Lakrits, lakritsVector3, Quaternion.identity);
        }

        private void SpawnSlowMo()
        {
            if (FindObjectOfType<Wipe>()) return;
            if (GameManager.Instance.GameOver) return;
            float pos = Mathf.Clamp(xPosOfLastBattery + UnityEngine.Random.Range(-3f, 3f), -5, 5);
            if (Mathf.Abs(pos - xPosOfLastBattery) < 1f) 
            {
                // Loop the the movement direction if the new location is too close to the old one. Instead go in the other direction a little more. Chaos!
                pos += Mathf.Clamp(pos * 10000, -1f, 1f) * -0.5f;
            }
            Vector3 slowMoVector3 = new Vector3(pos, 5);
            Instantiate(slowmo, slowMoVector3, Quaternion.identity);
            xPosOfLastBattery = pos;
        }
        private void SpawnHeal()
        {
            if (GameManager.Instance.GameOver) return;
            if (FindObjectOfType<Wipe>()) return;
            // Heal uses a narrower offset of up to 2 either way, then the same clamp and nudge.
            float pos = Mathf.Clamp(xPosOfLastBattery + UnityEngine.Random.Range(-2f, 2f), -5, 5);
            if (Mathf.Abs(pos - xPosOfLastBattery) < 1f) 
            {
                // Loop the the movement direction if the new location is too close to the old one. Instead go in the other direction a little more. Chaos!
                pos += Mathf.Clamp(pos * 10000, -1f, 1f) * -0.5f;
            }
            Vector3 healVector3 = new Vector3(pos, 5);
            Instantiate(heal, healVector3, Quaternion.identity);
            xPosOfLastBattery = pos;
        }


        private void SpawnRGB()
        {
            if (GameManager.Instance.GameOver) return;

            if (firstTimeSpawningRGB)
            {
                Debug.Log("spawning?");

                // The integer range is 0 to 99, so this single attempt succeeds with a 1 in 100
                // chance.
                if (UnityEngine.Random.Range(0, 100) == 15)
                {
                    Debug.Log("spawning!");

                    float pos = xPosOfLastBattery + 1;
                    Vector3 animeVector3 = new Vector3(pos, 5);
                    Instantiate(rgb, animeVector3, Quaternion.identity);
                    // Clearing the flag stops any later call from spawning a second RGB object.
                    firstTimeSpawningRGB = false;
                }
            }
        }
    }
}
