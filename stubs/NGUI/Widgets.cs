// Stand-in for NGUI's widgets: UIWidget with its four anchors, UI2DSprite, UISprite, UITexture and
// UILabel. A widget anchored by its left anchor keeps its transform's x at leftAnchor.absolute.
using UnityEngine;

/// <summary>
/// Widgets hold size, color and four anchors; setting a targeted left anchor's absolute moves x at
/// once, whereas NGUI applies all anchors to the widget's rectangle during its own update.
/// </summary>
public class UIWidget : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        internal UIWidget owner;
        internal bool isLeft;
        public Transform target;
        int offset;

        public int absolute
        {
            get { return offset; }
            set
            {
                offset = value;
                if (isLeft && target != null)
                {
                    Vector3 p = owner.transform.localPosition;
                    owner.transform.localPosition = new Vector3(value, p.y, p.z);
                }
            }
        }
    }

    public AnchorPoint leftAnchor, rightAnchor, topAnchor, bottomAnchor;
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public UIWidget()
    {
        leftAnchor = new AnchorPoint { owner = this, isLeft = true };
        rightAnchor = new AnchorPoint { owner = this };
        topAnchor = new AnchorPoint { owner = this };
        bottomAnchor = new AnchorPoint { owner = this };
    }

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    public void SetAnchor(Transform t)
    {
        leftAnchor.target = t;
        rightAnchor.target = t;
        topAnchor.target = t;
        bottomAnchor.target = t;
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public float fillAmount = 1;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public float fillAmount = 1;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour
{
}
