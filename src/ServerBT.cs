/*
 * Shows one server's name and keeps its ServerInfo. setInfo only turns the toggle on when asked.
 * It never turns it off, so any earlier selection state is kept.
 */
using UnityEngine;
using NetProtocol;

public class ServerBT : MonoBehaviour
{
    public UIToggle nToggle;
    public UILabel lab;
    private ServerInfo nServerInfo;
    public AccountLoginView parent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setInfo(ServerInfo info, bool isSelect = false)
    {
        // info must not be null, because its name is read before anything else.
        this.lab.text = info.server_name;
        this.nServerInfo = info;
        if (isSelect) {
            nToggle.value = true;
        }
    }
    void OnClick()
    {

    }
}
