/*
 * Shows a random sprite from its list on Awake and destroys the object 0.15 seconds later.
 */
using UnityEngine;

public class TapAnimation : MonoBehaviour
{
    public Sprite[] sprites;

    void Awake()
    {
        GetComponent<UI2DSprite>().sprite2D = sprites[Random.Range(0, sprites.Length)];
        Destroy(gameObject, 0.15f);
    }

}
