/*
 * Hides its own game object, either at once or after a 0.2-second coroutine wait.
 */
using UnityEngine;
using System.Collections;

public class ManageDeathTexture : MonoBehaviour {
    
    public void DissapearWithDelay()
    {
        StartCoroutine(Dissapear());
    }

    IEnumerator Dissapear()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }

    public void DissapearWithoutDelay()
    {
        gameObject.SetActive(false);
    }
}
