/*
 * Spawns random bike prefabs at this object's position, with at most five alive at once. After
 * each spawn, the next one waits until that bike's first delay ends. Each bike is destroyed ten
 * seconds after that delay. A separate endless loop sets the controlHub's Vertical to 0.6 every
 * one to three seconds.
 */
using System.Collections;
using UnityEngine;

public class BicycleAI : MonoBehaviour
{
    public GameObject[] bikes;
    GameObject currentBike;
    controlHub hub;
    int count;
    bool generate = true;

    void Start()
    {
        hub = FindObjectOfType<controlHub>();
        StartCoroutine(VerticalChanger());
    }

    private void Update()
    {
        if (generate && count < 5)
        {
            currentBike = Instantiate(bikes[Random.Range(0, bikes.Length)], transform.position, transform.rotation);
            StartCoroutine(DestroyBicycle(currentBike));
            generate = false;
            count++;
        }
    }

    IEnumerator VerticalChanger()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(1f, 3f));
            hub.Vertical = 0.6f;
            yield return null;
        }
    }

    IEnumerator DestroyBicycle(GameObject bike)
    {
        // Integer Random.Range excludes 5, so this wait is 2, 3 or 4 whole seconds.
        yield return new WaitForSeconds(Random.Range(2, 5));
        generate = true;
        yield return new WaitForSeconds(10);
        count--;
        Destroy(bike);
    }

    private void OnDisable()
    {
    }

}
