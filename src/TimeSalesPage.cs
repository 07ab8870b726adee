/*
 * A page component exposing UpdateTimeSalesPage, which changes no state.
 */
using UnityEngine;

public class TimeSalesPage : MonoBehaviour
{
    public void UpdateTimeSalesPage()
    {
    }
}
