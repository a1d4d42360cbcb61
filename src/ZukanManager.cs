/*
 * Reads ownership from the PlayerPrefs keys Zukan0, Zukan1 and so on, on each call.
 */
using UnityEngine;

public class ZukanManager : MonoBehaviour
{
    //図鑑のn番を持っているか（保存済み）
    public bool IsGet(int n)
    {
        return PlayerPrefs.GetInt("Zukan" + n, 0) == 1;
    }
}
