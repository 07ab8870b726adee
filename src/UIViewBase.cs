/*
 * Adds nothing to MonoBehaviour and serves only as a shared type.
 */
using UnityEngine;

namespace ZALMERIOEngine.GameFramework.BaseClass
{
    public class UIViewBase : MonoBehaviour
    {
    }
}
