/*
 * Holds references to the wheel position tweens and to two sets of wheel objects.
 */
using UnityEngine;

public class Wheels : MonoBehaviour
{
    public TweenPosition[] wheels;
    public GameObject[] wheel1, wheel2;
}
