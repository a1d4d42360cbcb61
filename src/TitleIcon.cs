/*
 * Handles one share or store icon on the title screen. Start may swap the icon for the current
 * language: Facebook becomes WeChat and Twitter becomes Weibo for Chinese, while LINE becomes
 * Kakao for Korean and is hidden for Chinese. For the Appli icon, Start resolves the store strings
 * through localizeManager and makes the icon transparent unless two ZukanManager entries are held.
 * Update tests each mouse press against a box around the icon and calls the matching Tap method.
 * Each share tap checks a storage permission, asks the "postSNS" object for a screenshot, and 0.1
 * s later PostSNS sends the message chosen by the possibly swapped iconType.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleIcon : MonoBehaviour
{
    /// <summary>
    /// WECHAT, WEIBO and KAKAO are reached through Start's language swap. Appli is the store icon
    /// and has no share message.
    /// </summary>
    public enum ICON_TYPE
    {
        LINE,
        TWITTER,
        FACEBOOK,
        Appli,
        WECHAT,
        WEIBO,
        KAKAO
    };

    /// <summary>
    /// Start may rewrite iconType, so Update and PostSNS act on the swapped service rather than the
    /// inspector value.
    /// </summary>
    public ICON_TYPE iconType;

    GameManager gameManagerScript;

    //ズカン当たり判定用
    public GameObject zukanManagerObj;

    localizeManager localizeManagerScript;

    SpriteRenderer spriteRenderer;

    //使うスプライト
    public Sprite wechatSprite;
    public Sprite weiboSprite;
    public Sprite kakaoSprite;

    // iOS用URL
    public string iphoneAddress;

    // Android用URL
    public string androidAddress;

    void Awake()
    {
       

    }

    void Start()
    {
        Image image = GetComponent<Image>();
        // localizeManagerScript is used only to resolve the Appli strings. The language checks
        // below read the static localizeManager.currentLanguage directly.
        localizeManagerScript = GameObject.Find("localizeManager").GetComponent<localizeManager>();

        //現地語ならアイコン変える。ラインはなし
        switch (iconType)
        {
            case ICON_TYPE.FACEBOOK:
                // For Chinese, the icon type and the Image sprite are swapped together, so later
                // hit tests and posts treat the icon as WeChat.
                if (localizeManager.currentLanguage == localizeManager.LANGUAGE.CHN)
                {
                    iconType = ICON_TYPE.WECHAT;

                    image.sprite = wechatSprite;
                }
                break;
            case ICON_TYPE.LINE:
                if (localizeManager.currentLanguage == localizeManager.LANGUAGE.CHN)
                {
                    // For Chinese, LINE deactivates its object and returns before GameManager is
                    // looked up, so this icon stops updating and never receives taps.
                    gameObject.SetActive(false);
                    return;
                }
                else if(localizeManager.currentLanguage == localizeManager.LANGUAGE.KOR)
                {
                    // Korean LINE becomes KAKAO with its own sprite, and every other language
                    // keeps LINE unchanged.
                    iconType = ICON_TYPE.KAKAO;

                    image.sprite = kakaoSprite;
                }
                break;
            case ICON_TYPE.TWITTER:
                if (localizeManager.currentLanguage == localizeManager.LANGUAGE.CHN)
                {
                    iconType = ICON_TYPE.WEIBO;

                    image.sprite = weiboSprite;
                }
                break;
        }

        //ゲームマネージャー取得
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();

        //アプリアイコンだったらお店のやつ
        if (iconType == ICON_TYPE.Appli)
        {
            //ローカライズしてるので多言語対応完了
            iphoneAddress = localizeManagerScript.GetString(iphoneAddress);
            // The strings are resolved only for the Appli icon, and TapAppli is the only method
            // that reads them.
            androidAddress = localizeManagerScript.GetString(androidAddress);


            //アーケードとドッジボールの地匣がないとAppli表示されない
            if (!zukanManagerObj.GetComponent<ZukanManager>().IsGet(81) ||
            !zukanManagerObj.GetComponent<ZukanManager>().IsGet(82))
            {
                GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            }
        }
    }

    void Update()
    {
        //タイトルでのビューボード座標を通常のワールド座標に変える
        Vector3 worldToScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        // The mouse is projected at the icon's own screen depth. The boxes below are then compared
        // against transform.localPosition.
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, worldToScreenPos.z));

        //押された判定
        if (Input.GetMouseButtonDown(0))
        {
            switch (iconType)
            {
                case ICON_TYPE.Appli:
                    // The Appli box has half-extents of 130 by 65 with strict bounds. For an icon
                    // at (0,0), a press counts for x in (-130,130) and y in (-65,65). Every other
                    // icon type uses 30 in both directions.
                    if (mouseWorldPos.y < transform.localPosition.y + 65.0f &&
                    mouseWorldPos.y > transform.localPosition.y - 65.0f &&
                    mouseWorldPos.x < transform.localPosition.x + 130.0f &&
                    mouseWorldPos.x > transform.localPosition.x - 130.0f)
                    {
                        //アプリアイコンの透過が０だったら反応しない
                        if (GetComponent<Image>().color.a == 0.0f) { return; }

                        TapAppli();
                    }
                    // Each case returns whether or not it was hit, so only this icon's own type is
                    // tested on each press.
                    return;
                case ICON_TYPE.FACEBOOK:
                    if (mouseWorldPos.y < transform.localPosition.y + 30.0f &&
                    mouseWorldPos.y > transform.localPosition.y - 30.0f &&
                    mouseWorldPos.x < transform.localPosition.x + 30.0f &&
                    mouseWorldPos.x > transform.localPosition.x - 30.0f)
                    {
                        TapFacebook();
                    }
                    return;
                case ICON_TYPE.LINE:
                    if (mouseWorldPos.y < transform.localPosition.y + 30.0f &&
                    mouseWorldPos.y > transform.localPosition.y - 30.0f &&
                    mouseWorldPos.x < transform.localPosition.x + 30.0f &&
                    mouseWorldPos.x > transform.localPosition.x - 30.0f)
                    {
                        TapLine();
                    }
                    return;
                case ICON_TYPE.TWITTER:
                    if (mouseWorldPos.y < transform.localPosition.y + 30.0f &&
                    mouseWorldPos.y > transform.localPosition.y - 30.0f &&
                    mouseWorldPos.x < transform.localPosition.x + 30.0f &&
                    mouseWorldPos.x > transform.localPosition.x - 30.0f)
                    {
                        TapTwitter();
                    }
                    return;
                case ICON_TYPE.WECHAT:
                    if (mouseWorldPos.y < transform.localPosition.y + 30.0f &&
                    mouseWorldPos.y > transform.localPosition.y - 30.0f &&
                    mouseWorldPos.x < transform.localPosition.x + 30.0f &&
                    mouseWorldPos.x > transform.localPosition.x - 30.0f)
                    {
                        TapWechat();
                    }
                    return;
                case ICON_TYPE.WEIBO:
                    if (mouseWorldPos.y < transform.localPosition.y + 30.0f &&
                    mouseWorldPos.y > transform.localPosition.y - 30.0f &&
                    mouseWorldPos.x < transform.localPosition.x + 30.0f &&
                    mouseWorldPos.x > transform.localPosition.x - 30.0f)
                    {
                        TapWeibo();
                    }
                    return;
                case ICON_TYPE.KAKAO:
                    if (mouseWorldPos.y < transform.localPosition.y + 30.0f &&
                    mouseWorldPos.y > transform.localPosition.y - 30.0f &&
                    mouseWorldPos.x < transform.localPosition.x + 30.0f &&
                    mouseWorldPos.x > transform.localPosition.x - 30.0f)
                    {
                        TapKakao();
                    }
                    return;
            }
        }
    }

    public void TapAppli()
    {
        // On IPhonePlayer the iPhone string is sent, and on every other platform the Android
        // string is sent. It goes by SendMessage as "ExecURL2" to the object named "postSNS".
        GameObject.Find("postSNS").SendMessage("ExecURL2", Application.platform == RuntimePlatform.IPhonePlayer ? iphoneAddress : androidAddress);
    }

    public void TapLine()
    {
        //アクセス権限確認（権限ないときはリターン）.ずかんからとってきてる
        permissionChecker permissionCheckerScript = GameObject.Find("permissionChecker").GetComponent<permissionChecker>();
        // If the permission is denied, the error is shown and the tap ends before any screenshot
        // is requested.
        if (!permissionCheckerScript.getPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            permissionCheckerScript.showWritePermissionError();
            return;
        }

        GameObject.Find("postSNS").SendMessage("TakeScreenShot");
        // The post follows 0.1 s after the screenshot request. Invoke finds PostSNS by its name,
        // so renaming that method breaks every share tap without a compile error.
        Invoke("PostSNS", 0.1f);
    }

    public void TapTwitter()
    {
        //アクセス権限確認（権限ないときはリターン）.ずかんからとってきてる
        permissionChecker permissionCheckerScript = GameObject.Find("permissionChecker").GetComponent<permissionChecker>();
        if (!permissionCheckerScript.getPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            permissionCheckerScript.showWritePermissionError();
            return;
        }

        GameObject.Find("postSNS").SendMessage("TakeScreenShot");
        // This is the same sequence as TapLine; only PostSNS tells the services apart.
        Invoke("PostSNS", 0.1f);
    }

    public void TapFacebook()
    {
        //アクセス権限確認（権限ないときはリターン）.ずかんからとってきてる
        permissionChecker permissionCheckerScript = GameObject.Find("permissionChecker").GetComponent<permissionChecker>();
        if (!permissionCheckerScript.getPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            permissionCheckerScript.showWritePermissionError();
            return;
        }

        GameObject.Find("postSNS").SendMessage("TakeScreenShot");
        Invoke("PostSNS", 0.1f);
    }

    public void TapWechat()
    {
        //アクセス権限確認（権限ないときはリターン）.ずかんからとってきてる
        permissionChecker permissionCheckerScript = GameObject.Find("permissionChecker").GetComponent<permissionChecker>();
        if (!permissionCheckerScript.getPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            permissionCheckerScript.showWritePermissionError();
            return;
        }

        GameObject.Find("postSNS").SendMessage("TakeScreenShot");
        Invoke("PostSNS", 0.1f);
    }

    public void TapWeibo()
    {
        //アクセス権限確認（権限ないときはリターン）.ずかんからとってきてる
        permissionChecker permissionCheckerScript = GameObject.Find("permissionChecker").GetComponent<permissionChecker>();
        if (!permissionCheckerScript.getPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            permissionCheckerScript.showWritePermissionError();
            return;
        }

        GameObject.Find("postSNS").SendMessage("TakeScreenShot");
        Invoke("PostSNS", 0.1f);
    }

    public void TapKakao()
    {
        //アクセス権限確認（権限ないときはリターン）.ずかんからとってきてる
        permissionChecker permissionCheckerScript = GameObject.Find("permissionChecker").GetComponent<permissionChecker>();
        if (!permissionCheckerScript.getPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            permissionCheckerScript.showWritePermissionError();
            return;
        }

        GameObject.Find("postSNS").SendMessage("TakeScreenShot");
        Invoke("PostSNS", 0.1f);
    }

    void PostSNS()
    {
        // PostSNS picks the message name from the current iconType. Appli has no case here, so it
        // sends nothing.
        switch (iconType)
        {
            case ICON_TYPE.FACEBOOK:
                Debug.Log("Facebook");
                GameObject.Find("postSNS").SendMessage("Facebook");
                break;
            case ICON_TYPE.LINE:
                Debug.Log("LINE");
                GameObject.Find("postSNS").SendMessage("LINE");
                break;
            case ICON_TYPE.TWITTER:
                Debug.Log("TWITTER");
                GameObject.Find("postSNS").SendMessage("Tweet");
                break;
            case ICON_TYPE.WEIBO:
                Debug.Log("WEIBO");
                GameObject.Find("postSNS").SendMessage("Weibo");
                break;
            case ICON_TYPE.WECHAT:
                Debug.Log("WECHAT");
                GameObject.Find("postSNS").SendMessage("Wechat");
                break;
            case ICON_TYPE.KAKAO:
                Debug.Log("KAKAO");
                GameObject.Find("postSNS").SendMessage("Kakao");
                break;

        }
    }
}
