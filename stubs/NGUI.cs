// Replacement for the NGUI widgets that the scripts use: labels, inputs, buttons, grids and the click
// listener, laid out in plain units (one grid cell is one unit down).
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";

    /// <summary>Top at 0; y is minus the height of the lines, 20 units a line.</summary>
    public Vector4 drawingDimensions
    {
        get { return new Vector4(0, -20 * text.Split('\n').Length, 0, 0); }
    }
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public bool isEnabled = true;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIPlayTween : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform.children)
        {
            if (child.gameObject.activeSelf) child.localPosition = row++ * Vector3.down;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public float position;
    public void ResetPosition() { position = 0; }
    public void Scroll(float delta) { position += delta; }
}

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public void ResetToBeginning() { transform.localPosition = from; }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return (GameObject)Object.Instantiate(prefab, parent.transform);
    }
}
