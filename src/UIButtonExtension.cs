public static class UIButtonExtension
{
    /// <summary>
    /// Sets the text of the button's label.
    /// </summary>
    public static void SetButtonLabel(this UIButton button, string text, bool includeInactive)
    {
        button.GetComponentsInChildren<UILabel>(includeInactive)[0].text = text;
    }
}
