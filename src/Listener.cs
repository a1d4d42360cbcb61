/*
 * Implements IFiveAdListener by writing each load, error and close report, with its slot id, to
 * the debug log.
 */
using UnityEngine;

/// <summary>
/// Logs what the FiveAd interstitial reports.
/// </summary>
public class Listener : IFiveAdListener
{
    public void OnFiveAdLoad(string slotId)
    {
        Debug.Log("FiveAd load: " + slotId);
    }

    public void OnFiveAdError(string slotId, string error)
    {
        Debug.Log("FiveAd error: " + slotId + " " + error);
    }

    public void OnFiveAdClose(string slotId)
    {
        Debug.Log("FiveAd close: " + slotId);
    }
}
