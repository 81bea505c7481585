/*
 * Switches off this object's Animator whenever DisableMeAnim is invoked.
 */
using UnityEngine;
public class DisableAnimation : MonoBehaviour
{
    /// <summary>
    /// Unity Callback
    /// </summary>
    public void DisableMeAnim()
    {
        gameObject.GetComponent<Animator>().enabled = false;
    }
}
