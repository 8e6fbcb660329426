using UnityEngine;

/// <summary>
/// A car on the track, the hero or the rival. It stands at its place plus its push deltaPlayerX,
/// which eases back over time, and jumps once when isJump is raised. Only the hero's wheels stop,
/// and only in the tutorial.
/// </summary>
public class CarJumping : MonoBehaviour
{
    public float deltaPlayerX;
    public bool isJump;
    [SerializeField] float easeBack = 40;
    [SerializeField] float jumpHeight = 30;
    [SerializeField] float jumpTime = 0.4f;
    float shownX;
    float shownY;
    float jumpTimer;
    bool isAnimated = true;
    bool wasTutorialMoving;

    void Update()
    {
        deltaPlayerX = Mathf.Max(0, deltaPlayerX - easeBack * Time.deltaTime);
        if (isJump)
        {
            isJump = false;
            jumpTimer = jumpTime;
        }
        jumpTimer = Mathf.Max(0, jumpTimer - Time.deltaTime);
        float y = jumpHeight * Mathf.Sin(Mathf.PI * jumpTimer / jumpTime);
        transform.localPosition += new Vector3(deltaPlayerX - shownX, y - shownY, 0);
        shownX = deltaPlayerX;
        shownY = y;

        // In the tutorial the hero's motion stops when the move of its last tap ends.
        if (GameController.Instance.hero == this && wasTutorialMoving && !GameController.Instance.isTutorialAnimatorActive)
        {
            NoAnimator();
        }
        wasTutorialMoving = GameController.Instance.isTutorialAnimatorActive;

        Wheels wheels = GetComponentInChildren<Wheels>();
        for (int i = 0; wheels && i < wheels.wheels.Length; i++)
        {
            wheels.wheels[i].enabled = isAnimated || !GameController.Instance.isTutorial;
        }
    }

    public void NoAnimator()
    {
        isAnimated = false;
    }

    public void ActivateAnimator()
    {
        isAnimated = true;
    }
}
