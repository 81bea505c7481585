/*
 * Shows a feedback image for one second each time the object is enabled, picking a random sprite
 * from Bad when the scene's controlHub reports crashed, otherwise from Good.
 */
using System.Collections;
using UnityEngine;

public class AppreciationText : MonoBehaviour
{
    public Sprite[] Good;
    public Sprite[] Bad;

    void OnEnable()
    {
        StartCoroutine(DestroyMe());
        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FindObjectOfType<controlHub>().crashed ? Bad[Random.Range(0, Bad.Length)] : Good[Random.Range(0, Good.Length)];
    }

    private IEnumerator DestroyMe()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
    }

    private void LateUpdate()
    {
        GetComponent<UnityEngine.UI.Image>().SetNativeSize();
    }
}
