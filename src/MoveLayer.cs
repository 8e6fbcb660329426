using UnityEngine;

/// <summary>
/// A background layer. It scrolls left at gameSpeed, which taps raise and which eases back to
/// basicSpeed; it wraps around after its width. In the tutorial it only moves when a tap's
/// AnimateGround steps it.
/// </summary>
public class MoveLayer : MonoBehaviour
{
    public float gameSpeed = 100;
    public float basicSpeed = 100;
    [SerializeField] float width = 2048;

    void Update()
    {
        gameSpeed = Mathf.MoveTowards(gameSpeed, basicSpeed, basicSpeed * Time.deltaTime);
        if (!GameController.Instance.isTutorial)
        {
            Move(gameSpeed * Time.deltaTime);
        }
    }

    public void AnimateGround(float val)
    {
        Move(gameSpeed * val * Time.deltaTime);
    }

    void Move(float distance)
    {
        Vector3 p = transform.localPosition;
        p.x -= distance;
        if (p.x <= -width)
        {
            p.x += width;
        }
        transform.localPosition = p;
    }
}
