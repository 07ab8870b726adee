using UnityEngine;

/// <summary>
/// What the scene's inspector wires on a button: a click calls a method of a script by name.
/// </summary>
public class ClickTo : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;

    void OnClick()
    {
        target.gameObject.SendMessage(method);
    }
}
