using UnityEngine;
using UnityEngine.Events;

public class AdFiveAd : MonoBehaviour
{
    public string iOSAppID;
    public string AndroidAppID;
    public string iOSSlotID;
    public string AndroidSlotID;

    private FiveAdInterstitial interstitial;
    private string slotID;
    public bool isTest = true;
    // Use this for initialization
    void Start()
    {
        bool iOS = Application.platform == RuntimePlatform.IPhonePlayer;
        FiveAdConfig config = new FiveAdConfig(iOS ? iOSAppID : AndroidAppID);
        config.formats.Add(FiveAdFormat.Interstitial);
        config.isTest = isTest;
        FiveAd.Initialize(config, GameObject.Find("FiveAdObj"));
        FiveAd.EnableLoading(true);

        slotID = iOS ? iOSSlotID : AndroidSlotID;
        interstitial = new FiveAdInterstitial(slotID);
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
            interstitial.Show();
        }

        // 読み込み中の枠はそのまま待つ
        if (interstitial.GetState() == FiveAdState.LOADING)
        {
            return;
        }

        // Otherwise a fresh slot is created and starts loading, shown or not, so the next
        // request has an ad in progress.
        interstitial = new FiveAdInterstitial(slotID);
        interstitial.SetListener(new Listener());
        interstitial.LoadAd();
    }

}
