/*
 * A message box that fills a title and text, and destroys its own GameObject when OK is clicked.
 */
using UnityEngine;

public class AlertPanel : MonoBehaviour
{
    public enum ViewStyle
    {
        OK
    }

    public UILabel txtTitle;
    public UILabel txtContent;
    public UIButton btnOK;

    public void SetStyle(string text, string title, ViewStyle style)
    {
        txtContent.text = text;
        txtTitle.text = title;
        // Assigning onClick replaces any earlier handler, so repeated calls leave only one.
        Pool.GetComponent<UIEventListener>(btnOK).onClick = (e) => Destroy(gameObject);
    }
}
