/*
 * Keeps the most recently awakened Scene in Instance. Clear sets Instance to null and destroys the
 * scene's object.
 */
using UnityEngine;

public class Scene : MonoBehaviour
{
    public static Scene Instance;
    public GameObject uiLayer;

    void Awake()
    {
        Instance = this;
    }

    public void Clear()
    {
        Instance = null;
        Object.Destroy(gameObject);
    }
}
