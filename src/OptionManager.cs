/*
 * Reads PlayerPrefs on each call; any stored value but 1 means off.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour
{
    //VIP用BGMを使うかのオプション。初期値はオン
    public bool GetIsBgm()
    {
        return PlayerPrefs.GetInt("OptionVipBgm", 1) == 1;
    }
}
