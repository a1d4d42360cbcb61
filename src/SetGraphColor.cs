using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slider's fill; shows the sprite of the running action.
/// </summary>
public class SetGraphColor : MonoBehaviour
{
    //行動IDごとのスプライト
    public Sprite[] graphSprite;

    public void SetSprite(int id)
    {
        GetComponent<Image>().sprite = graphSprite[id];
    }
}
