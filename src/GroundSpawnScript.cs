/*
 * About once a second, spawns one of three ground prefabs at the spawner's x and a random height.
 * With a one-in-five chance it also places a coin just above that ground. The height is re-rolled
 * every frame, but only the value from the spawning frame is used.
 */
using UnityEngine;

public class GroundSpawnScript : MonoBehaviour
{
    [SerializeField] GameObject GroundTypeOne;
    [SerializeField] GameObject GroundTypeTwo;
    [SerializeField] GameObject GroundTypeThree;
    [SerializeField] GameObject Coin;
    float minHeight = -4f;
    float maxHeight = 3f;
    float Timer = 0.0f;
    private float randomHeight;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        randomHeight = Random.Range(minHeight, maxHeight);
        Timer += Time.deltaTime;
        // The int cast truncates, so this holds once Timer reaches 1 and stays below 2. Resetting
        // it to zero spaces spawns about a second apart; for example, Timer 1.02 spawns and then
        // restarts from 0.
        if ((int)Timer == 1)
        {
            Timer = 0.0f;
            // Integer Random.Range excludes its maximum, so groundType is 1 to 3 and CoinPickup is
            // 1 to 5. Only CoinPickup 5 places a coin, 1.2 units above the ground piece.
            int groundType = Random.Range(1, 4);   
            int CoinPickup = Random.Range(1, 6);


            if (groundType == 1)
            {
                if(CoinPickup == 5)
                {
                    Instantiate(Coin, new Vector2(transform.position.x, randomHeight + 1.2f), Quaternion.identity);
                }
                Instantiate(GroundTypeOne, new Vector2(transform.position.x, randomHeight), Quaternion.identity);
                Timer = 0.0f;
            }
            if (groundType == 2)
            {
                if (CoinPickup == 5)
                {
                    Instantiate(Coin, new Vector2(transform.position.x, randomHeight + 1.2f), Quaternion.identity);
                }
                Instantiate(GroundTypeTwo, new Vector2(transform.position.x, randomHeight), Quaternion.identity);
                Timer = 0.0f;
            }
            if (groundType == 3)
            {
                if (CoinPickup == 5)
                {
                    Instantiate(Coin, new Vector2(transform.position.x, randomHeight + 1.2f), Quaternion.identity);
                }
                Instantiate(GroundTypeThree, new Vector2(transform.position.x, randomHeight), Quaternion.identity);
                Timer = 0.0f;
            }
        }
    }
}
