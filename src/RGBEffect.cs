/*
 * Runs a timed rainbow mode. It swaps the sound manager's music for its own song and cycles the
 * hue shift of the Color Adjustments on the object named Global Volume. It also sets DoubleRGB,
 * raises gameSpeed by .01 each physics step, and spawns coins every 1.5 seconds. After ten seconds
 * it asks to end, but it restores the music and destroys itself only once the hue comes back to 0.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class RGBEffect : MonoBehaviour
{
    [SerializeField] GameObject coins;
    [SerializeField] AudioClip song;
    AudioClip originalSong;
    AudioSource normalMusic;

    VolumeProfile profile;

    ColorAdjustments ColorAdjustment;

    /// <summary>
    /// Set by the 10-second timer; from then on AddHue watches for the hue to come near 0.
    /// </summary>
    bool BackToNormal = false;
    void Start()
    {
        normalMusic = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>();
        originalSong = normalMusic.clip;
        normalMusic.clip = song;
        normalMusic.Play();

        GameObject.Find("Global Volume").GetComponent<Volume>().profile.TryGet(out ColorAdjustment);

        AddHue();

        GameManager.Instance.DoubleRGB = true;
        Invoke("GoBackToNormal", 10);
        Invoke("SpawnCoins", 1f);
    }
    /// <summary>
    /// Spawns only while an object tagged RGBEffect exists; once none is found it stops
    /// rescheduling. Coins appear at height 5, with x random between -5 and 5.
    /// </summary>
    public void SpawnCoins()
    {
        if(GameObject.FindGameObjectWithTag("RGBEffect"))
        {
            float randomX = Random.Range(-5f, 5f);
            Vector3 SpawnPos = new Vector3(randomX, 5f);
            
            Instantiate(coins, SpawnPos, Quaternion.identity);
        }
        else
            return;
        Invoke("SpawnCoins", 1.5f);
    }
    private void FixedUpdate()
    {
        GameManager.Instance.gameSpeed += .01f;
    }
    void AddHue()
    {
        // Steps of 0.5 starting from 0 land exactly on 180, where the value wraps to -180.
        if (ColorAdjustment.hueShift.value == 180)
            ColorAdjustment.hueShift.value = -180;

        ColorAdjustment.hueShift.value += 0.5f;

       Invoke("AddHue", .001f);

        // Example: if the timer fires at hue 37, the sweep continues to 180, wraps to -180 and
        // climbs to -10. There it snaps to 0, and GoBackToNormal can finish.
        if (BackToNormal && ColorAdjustment.hueShift.value >= -10 && ColorAdjustment.hueShift.value <= 10)
        {
            ColorAdjustment.hueShift.value = 0;
            GoBackToNormal();
        }
    }

    /// <summary>
    /// Called by the timer and by AddHue. It restores the clip and removes the effect only when the
    /// hue is exactly 0.
    /// </summary>
    void GoBackToNormal()
    {
        BackToNormal = true;
        if (ColorAdjustment.hueShift.value == 0)
        {
            normalMusic.clip = originalSong;
            normalMusic.Play();
            GameManager.Instance.DoubleRGB = false;
            Destroy(gameObject);
        }
    }

}
