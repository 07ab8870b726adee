/*
 * A prompt with one confirm button. The caller's callback receives the panel and decides whether
 * to call Close.
 */
using System;
using UnityEngine;

public class ClosePanel : MonoBehaviour
{
    public enum CloseType
    {
        RestartTips
    }

    public UILabel txtContent;
    public UIButton btnConfirm;

    public void Show(CloseType type, string text, Action<ClosePanel> confirm)
    {
        txtContent.text = text;
        // The assignment replaces any earlier handler, so a second Show keeps only its own
        // callback.
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick = (e) => confirm(this);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
