using UnityEngine;
using UnityEngine.Events;

public class AdFiveAd : MonoBehaviour
{
    public string iOSAppID;
    public string AndroidAppID;
    public string iOSSlotID;
    public string AndroidSlotID;

    private FiveAdInterstitial interstitial;
    public bool isTest = true;
    // Use this for initialization
    void Start()
    {
        FiveAdConfig config = new FiveAdConfig(AndroidAppID);
        config.formats.Add(FiveAdFormat.Interstitial);
        config.isTest = isTest;
        FiveAd.Initialize(config, GameObject.Find("FiveAdObj"));
        FiveAd.EnableLoading(true);

        interstitial = new FiveAdInterstitial(AndroidSlotID);
        interstitial.SetListener(new Listener());
        // Preloads so an ad can be ready by the first request.
        interstitial.LoadAd();
    }

    // Update is called once per frame
    void Update()
    {

    }


    //有効になっている全てのスロットを破棄アプリケーションを終了する直前に呼ばれる
    private void OnApplicationQuit()
    {
        interstitial.Dispose();
    }

    // Method : FiveAd ShowInterstitial
    public void ShowInterstitial()
    {
        Debug.Log("FiveAd ShowInterstitial");
        // Only a READY ad is shown; otherwise this request displays nothing.
        if (interstitial.GetState() == FiveAdState.READY)
        {
            bool returnValue = interstitial.Show();
        }

        // A fresh slot is created and starts loading on every call, shown or not, so the next
        // request has an ad in progress.
        interstitial = new FiveAdInterstitial(AndroidSlotID);
        interstitial.SetListener(new Listener());
        interstitial.LoadAd();
    }

}
