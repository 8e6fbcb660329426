/*
 * On Awake, anchors this widget to its parent with zero offsets on all four sides, so its edges
 * follow the parent's edges.
 */
using UnityEngine;

public class ReAnchorMe : MonoBehaviour
{
    private UIWidget me;
    
    void Awake()
    {
        me = GetComponent<UIWidget>();
        me.SetAnchor(transform.parent);
        me.leftAnchor.absolute = 0;
        me.rightAnchor.absolute = 0;
        me.bottomAnchor.absolute = 0;
        me.topAnchor.absolute = 0;
    }

}
