/*
 * Caches its UI2DSprite and that sprite's starting colour on Start, and sets fading on.
 */
using UnityEngine;

public class LightAnimation : MonoBehaviour 
{
    UI2DSprite me;
    bool isFade;
    Color c;

    void Start()
    {
        me = GetComponent<UI2DSprite>();
        c = me.color;
        isFade = true;
    }
}
