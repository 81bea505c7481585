/*
 * When any collider enters this trigger, it marks itself completed and advances Gameplay's
 * currentCheckPoint. If the current level's checkPoints object has that child, it activates it as
 * the next checkpoint, then hides itself.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    
    [HideInInspector] public Gameplay gameplay;
    [HideInInspector] public bool checkPointCompleted = false;

    void Start()
    {
        gameplay = FindObjectOfType<Gameplay>();	     
 
    }


    void OnTriggerEnter(Collider other)
    {

        checkPointCompleted = true;
        gameplay.currentCheckPoint++;
        if (gameplay.currentCheckPoint < gameplay.levels[gameplay.currentLevel].checkPoints.transform.childCount)
            gameplay.levels[gameplay.currentLevel].checkPoints.transform.GetChild(gameplay.currentCheckPoint).gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

}
