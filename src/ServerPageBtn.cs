/*
 * Page button whose sprite and label colour follow its selected state. Both the label and selected
 * setters redraw through UpdateBtnState, so the button always shows the latest text in the colour
 * for its state, whatever order the two are set in.
 */
using UnityEngine;

public class ServerPageBtn : MonoBehaviour
{
	public UILabel uLabel;
	public UIButton uBtn;
    public int page;

    private string _label;
    public string label{
        set{
            _label = value;
            UpdateBtnState();
        }
        get{
            return _label;
        }
    }

	private bool _selected;
    public bool selected{
        set { 
            _selected = value;
            UpdateBtnState(); 
        }
        get{
            return _selected;
        }
    }

    private void UpdateBtnState()
    {
        if(_selected){
            uBtn.normalSprite = "DL_BJ_51";
            // Wraps the raw label in an NGUI colour tag. The label getter returns the text without
            // the tag.
            uLabel.text = "[febd7e]" + label + "[-]";
        }else {
            uBtn.normalSprite = "DL_BJ_52";

            uLabel.text = "[8e6843]" + label + "[-]";
        }
    }
}
