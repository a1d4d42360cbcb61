using UnityEngine;

/// <summary>
/// Keeps the states of the icons and windows that block input.
/// </summary>
public class IconManager : MonoBehaviour
{
    bool isOptionHelp;
    bool isPopup;
    bool isAlpha;
    bool isOpenMenu;

    public void SetIsOptionHelp(bool flag)
    {
        isOptionHelp = flag;
    }

    public void SetIsPopup(bool flag)
    {
        isPopup = flag;
    }

    public void SetAlpha(bool flag)
    {
        isAlpha = flag;
    }

    public void SetIsOpenMenu(bool flag)
    {
        isOpenMenu = flag;
    }

    //Androidのバックキーが押されている間true
    public bool GetIsBackKey()
    {
        return Input.GetKey(KeyCode.Escape);
    }
}
