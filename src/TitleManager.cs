/*
 * Runs the title screen. It loads the "HouseAd" scene additively, fades out the logo images, then
 * starts the BGM and waits for a tap to begin play. Start hides the alphaUi images and alphaText
 * texts when PlayerPrefs has no "Help" key. In Update, all titleObj images share one alpha taken
 * from titleObj[0]; when it reaches 0 the BGM starts and the logos are destroyed. After that, taps
 * above y -250 call SetStart, except while HouseAd is still loaded.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

public class TitleManager : MonoBehaviour
{
    Image imageComp;

    //消える時間
    float logoTime = 1.5f;
    //消えるスプライト。ロゴマーク
    public GameObject[] titleObj;
    /// <summary>
    /// isLogo switches Update from the logo phase to the tap-to-start phase and is never cleared in
    /// this class.
    /// </summary>
    bool isLogo;

    //ヘルプモーダル
    public GameObject helpObj;
    //アルファで消えるやつ
    public GameObject[] alphaUi;
    public GameObject[] alphaText;

    //バッジを消してしまう
    [DllImport("__Internal")]
    private static extern float CallNotificationResetBadge();

    void Start()
    {
        // The ad scene is loaded additively, and title taps stay blocked for as long as
        // GetSceneByName reports it as valid.
        SceneManager.LoadSceneAsync("HouseAd", LoadSceneMode.Additive);

        //ヘルプ見たことないならここで消しとく
        if (!PlayerPrefs.HasKey("Help"))
        {
            for (int i = 0; i < alphaUi.Length; i++)
            {
                alphaUi[i].GetComponent<Image>().enabled = false;
            }

            for (int i = 0; i < alphaText.Length; i++)
            {
                alphaText[i].GetComponent<Text>().enabled = false;
            }
        }
    }

    void Update()
    {
        if (!isLogo)
        {
            if (logoTime > 2.0f)
            {
                //アルファ
                Color color = titleObj[0].GetComponent<Image>().color;
                // The alpha is read from titleObj[0] and written to every entry, so titleObj needs
                // at least one element. Starting from 1 at 2 per second, the fade lasts about 0.5
                // s.
                color.a -= 2.0f * Time.deltaTime;

                //透過して消えるスプライト
                for (int i = 0; i < titleObj.Length; i++)
                {
                    titleObj[i].GetComponent<Image>().color = color;

                    //アルファ完全に消えたら削除
                    if (color.a <= 0.0f)
                    {
                        //BGの再生始めちゃう
                        if (i == 0)
                        {
                            //VIPの場合はオプション次第でBGM切り替え
                            if (GameManager.isVIP)
                            {
                                //trueならVIP用BGMも使える
                                if (GameObject.Find("OptionManager").GetComponent<OptionManager>().GetIsBgm())
                                {
                                    // VIP music plays only when isVIP, the option's GetIsBgm and
                                    // isVipBGM are all true. Every other combination plays MAIN.
                                    if (GameManager.isVipBGM)
                                    {
                                        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayBGM(SoundManager.BGM.VIP, true);
                                    }
                                    else
                                    {
                                        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayBGM(SoundManager.BGM.MAIN, true);
                                    }
                                }
                                else
                                {
                                    GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayBGM(SoundManager.BGM.MAIN, true);
                                }
                            }
                            else
                            {
                                GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayBGM(SoundManager.BGM.MAIN, true);
                            }
                        }

                        Destroy(titleObj[i]);
                        isLogo = true;
                    }
                }
            }
            //クリックされたらすぐ透過始める
            else if (Input.GetMouseButtonDown(0))
            {
                logoTime = 2.0f;
            }

            logoTime += Time.deltaTime;
        }
        else
        {
            //タイトルでのビューボード座標を通常のワールド座標に変える
            Vector3 worldToScreenPos = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, worldToScreenPos.z));

            //広告シーンがある間は押さないように
            if (SceneManager.GetSceneByName("HouseAd").IsValid())
            {
                // This return skips the tap check, so taps made while HouseAd is valid are dropped
                // rather than queued.
                return;
            }

            //タップが画面上のほうだったら次のシーン入る
            if (mouseWorldPos.y > -250.0f && Input.GetMouseButtonDown(0))
            {
                GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySE(SoundManager.SE.BUTTON_OK);

                SetStart();
            }
        }
    }

    /// <summary>
    /// SetStart is public and can be called without the tap check. It shows help only when the
    /// "Help" key is absent, then destroys this object, which ends this manager's Update.
    /// </summary>
    public void SetStart()
    {
        //ヘルプ画面見たことないならヘルプモーダルを出す
        if (!PlayerPrefs.HasKey("Help"))
        {
            //表示するヘルプモーダルを作る
            GameObject obj = Instantiate(helpObj);

            // The help's x is the camera's x plus the prefab's own x plus 640, and y and z are
            // forced to 0.
            obj.transform.position = new Vector3(Camera.main.transform.position.x + obj.transform.position.x + 640, 0.0f, 0.0f);

            //ヘルプ見ないと押せないように
            GameObject.Find("IconManager").GetComponent<IconManager>().SetIsOptionHelp(true);
        }

        //ゲーム回数足しておく
        // Counted once per start, before this title object is destroyed.
        GameObject.Find("GameManager").GetComponent<GameManager>().AddReviewCount();

        //次のシーンに切り替える処理
        Destroy(this.gameObject);
    }
}
