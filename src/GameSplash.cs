/*
 * Starts loading the main menu in the background with activation held back, optionally plays a
 * full-screen movie, then lets the scene activate once loading reaches 0.9.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class GameSplash : MonoBehaviour
{
    public string videoName;

    void Start()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(GameConstants.MainMenuScene);
        operation.allowSceneActivation = false;

        if (videoName != null)
        {
            Handheld.PlayFullScreenMovie(videoName, Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        StartCoroutine(showSplash(operation));
    }

    IEnumerator showSplash(AsyncOperation operation)
    {
        // Unity holds progress at 0.9 while allowSceneActivation is false, so waiting for 1 would
        // never end.
        while (operation.progress < 0.9f)
        {
            yield return null;
        }
        operation.allowSceneActivation = true;
    }
}
