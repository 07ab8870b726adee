using System.Collections.Generic;
using UnityEngine;
using ZALMERIOEngine.GameFramework.BaseClass;
using ZALMERIOEngine.Managers;

/// <summary>
/// Opens panels from their prefab paths under the scene's uiLayer, and shows the ClosePanel that the
/// socket asks for.
/// </summary>
public class UIManager : ManagerTemplate<UIManager>
{
    Dictionary<string, Panel> panels = new Dictionary<string, Panel>();

    public UIManager()
    {
        EventManager.instance.AddEventListener(SocketManager.instance, "DISCONNECT_SHOW_PANEL", args =>
        {
            GameObject go = Pool.Get("UI/Prefab/ClosePanel/ClosePanel", Scene.Instance.uiLayer);
            go.GetComponent<ClosePanel>().Show((ClosePanel.CloseType)args[0], (string)args[1], (System.Action<ClosePanel>)args[2]);
        });
    }

    /// <summary>
    /// The open panel of that path, or null.
    /// </summary>
    public Panel getPanel(string path)
    {
        Panel panel;
        return panels.TryGetValue(path, out panel) && panel.gameObject.activeSelf ? panel : null;
    }

    public Panel ShowUIPanel(string path, bool closeOthers, string param)
    {
        if (!panels.ContainsKey(path))
        {
            panels[path] = Pool.Get(path, Scene.Instance.uiLayer).GetComponent<Panel>();
        }
        panels[path].Show();
        return panels[path];
    }

    public void CloseUIPanel(Panel panel)
    {
        panel.gameObject.SetActive(false);
    }
}
