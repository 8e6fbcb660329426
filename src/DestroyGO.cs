/*
 * Destroys its object 0.9 seconds after each time it is enabled.
 */
using UnityEngine;

public class DestroyGO : MonoBehaviour 
{
    private void OnEnable()
    {
        Destroy(gameObject, 0.9f);
	}
}
