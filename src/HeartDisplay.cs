using UnityEngine;
using UnityEngine.UI;

public class HeartDisplay : MonoBehaviour
{
    private GameObject[] heartObjects;

    [SerializeField]
    private float spaceBetweenHearts; //distance between each heart
    [SerializeField]
    private GameObject heartPrefab; //heart prefab
    [SerializeField]
    private Transform left;
    [SerializeField]
    private Transform right;
    [SerializeField]
    private Sprite fullHeart;
    [SerializeField]
    private Sprite emptyHeart;

    // Start is called before the first frame update
    void Start()
    {
        GameManager.Instance.TookDamage += TookDamage;
        GameManager.Instance.HealthRegained += HealthRegained;
        heartObjects = new GameObject[0];
        InstantiateHearts(); //creates hearts for the player's starting hp
    }

    private void TookDamage()
    {
        int playerHP = GameManager.Instance.HealthSystem.GetHP();
        heartObjects[playerHP].GetComponent<Image>().sprite = emptyHeart;
    }

    private void HealthRegained()
    {
        int playerHP = GameManager.Instance.HealthSystem.GetHP();

        if (heartObjects.Length < playerHP)
        {
            InstantiateHearts();
            return;
        }

        heartObjects[playerHP - 1].GetComponent<Image>().sprite = fullHeart;
    }

    public void InstantiateHearts()
    {
        int playerHP = GameManager.Instance.HealthSystem.GetHP();
        GameObject[] copyHeartObjects = new GameObject[playerHP]; //create an array though which we'll transfer every heart not delete
        for (int i = 0; i < playerHP; i++)
        {

            if (i < heartObjects.Length) //transfer this heart to the new array
            {
                copyHeartObjects[i] = heartObjects[i];
            }

            else //instantiate in a new heart for this heart slot
            {
                Vector2 spawnPos = new Vector2(transform.position.x + i * (right.position.x - left.position.x), left.position.y);
                copyHeartObjects[i] = Instantiate(heartPrefab, spawnPos, Quaternion.identity, left);
            }
        }
        heartObjects = copyHeartObjects;
    }
}
