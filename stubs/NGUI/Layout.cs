// Stand-in for NGUI's layout and motion parts: UITable, UIScrollView, UIDragScrollView,
// TweenPosition and RealTime.
using UnityEngine;

public class UITable : MonoBehaviour
{
    public float cellHeight = 100;

    /// <summary>
    /// Lays the active children out in one column, top to bottom.
    /// </summary>
    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0, -cellHeight * row++, 0);
            }
        }
    }
}

public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>
/// Moves its transform from one local position to another over the duration, while enabled.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0;
        transform.localPosition = from;
    }

    public void PlayForward()
    {
        enabled = true;
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public static class RealTime
{
    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
