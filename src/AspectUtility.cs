using System;
using UnityEngine;

public class AspectUtility
{
    /// <summary>
    /// Scales the scene's uiLayer down when the screen is narrower than the 16:9 design.
    /// </summary>
    public static void AdaptiveUI()
    {
        float scale = Math.Min(1f, (float)Screen.width / Screen.height / (16f / 9f));
        Scene.Instance.uiLayer.transform.localScale = new Vector3(scale, scale, 1);
    }
}
