/*
 * Scene holding a spawn point; ClearScene drops it, then calls Clear.
 */
using UnityEngine;

public class AccountLoginScene : Scene
{
    public Transform birthPos;

    public void ClearScene()
    {
        this.birthPos = null;
        Clear();
    }
}
