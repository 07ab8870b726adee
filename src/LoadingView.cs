/*
 * Writes the description, or empty text when it is not shown, and the progress as a truncated
 * percentage: 0.457 shows 45%.
 */
using UnityEngine;

public class LoadingView : MonoBehaviour
{
    public UILabel txtDesc;
    public UILabel txtValue;

    public void Show(LoadingData data)
    {
        txtDesc.text = data.isShowDesc ? data.desc : string.Empty;
        txtValue.text = (int)(data.loadingValue * 100) + "%";
    }
}
