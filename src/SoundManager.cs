/*
 * Plays music on one AudioSource and sound effects round-robin across eight AudioSources, all
 * added in Awake to an object kept across scene loads. Enum values index the clip tables, and the
 * canPlaySE and canPlayBGM switches gate playback.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public enum BGM
	{
		MAIN,
		ENDING,
		FEVER,
		VIP,
		
		RANDOM
	};
	
	public enum SE
	{
		BUTTON_OK,
		BUTTON_CANSEL,
		PAGE_HELP_SHOP,
		GAKI_TAP,
		GAKI_VOICE,
		GAKI_BAD,
		CLEEN,
		NOTICE,
		PAGE_ZUKAN,
		OPEN_LETTER,
		BUY,
		GATYA_TAP,
		OMIODE_TAP,
		MONEY,
		GATYA_COIN,
		TV_TAP,
		GATYA_DROP,
		GATYA_GET,
		GAGEX,
		GATYA_NEW,
		BACHAN_VOICE
	};
	
	
	/// <summary>
	/// BGM_Tbl must hold a clip at each index from MAIN to VIP that gets played; RANDOM itself is
	/// never used as an index.
	/// </summary>
	public AudioClip[] BGM_Tbl = new AudioClip[1];
	public AudioClip[] SE_Tbl = new AudioClip[1];
	
	const int SE_MAX = 8;
	
	private bool canPlaySE= true;
	private bool canPlayBGM= true;
	
	private AudioSource sourceBGM;
	
	AudioSource[] sourceSE = new AudioSource[SE_MAX];
	private int nowSE_Index = 0;
	
	private bool isPlaying = false;
	
	private SoundManager.BGM id;
	
	void Awake()
	{
		sourceBGM = gameObject.AddComponent<AudioSource>();
		for(int i = 0; i < SE_MAX; i++)
		{
			sourceSE[i] = gameObject.AddComponent<AudioSource>();
		}
		DontDestroyOnLoad (gameObject);
	}
	
	// Use this for initialization
	void Start () 
	{
		return;
	}

	// Update is called once per frame
	void Update () 
	{
		if( !canPlayBGM )
		{
			return;
		}
		
		if( sourceBGM.loop )
		{
			return;
		}
		
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0) { 
			return;
		}
		
	}
	
	public void PlaySE( SE seIndex )
	{
		if( !canPlaySE )
		{
			return;
		}
		// Rotates over the eight sources: the index goes 0 to 7 and then back to 0.
		sourceSE[ nowSE_Index ].PlayOneShot( SE_Tbl[ (int)seIndex ] );
		nowSE_Index ++;
		if( nowSE_Index >= SE_MAX )
		{
			nowSE_Index = 0;
		}
		
		return;
	}
	
	public void OffSE()
	{
		canPlaySE = false;
		return;
	}
	
	public void OnSE()
	{
		canPlaySE = true;
		return;
	}
	
	public void SetSEMode( bool mode )
	{
		canPlaySE = mode;
	}
	
	
	
	public void PlayBGM( BGM bgmIndex , bool isLoop = true )
	{
		sourceBGM.loop = isLoop;
		
		// RANDOM alternates between MAIN and VIP using the last pick in id, which starts as MAIN,
		// so the first RANDOM call plays VIP.
		if( bgmIndex == SoundManager.BGM.RANDOM )
		{
			if( id == SoundManager.BGM.MAIN)
			{
				id = SoundManager.BGM.VIP;
			}
			else
			{
				id = SoundManager.BGM.MAIN;
			}
			
			bgmIndex = id;
		}
		
		
		// The clip is set even while music is off, so OnBGM or SetBGMMode(true) later plays it.
		sourceBGM.clip = BGM_Tbl[(int)bgmIndex];
		if( !canPlayBGM )
		{
			return;
		}
		isPlaying = true;
		sourceBGM.Play();
		return;
	}
	
	public void OffBGM()
	{
		canPlayBGM = false;
		sourceBGM.Stop();
		
	}
	
	public void OnBGM()
	{
		canPlayBGM = true;
		sourceBGM.Play();
		return;
	}
	
	public void SetBGMMode( bool mode )
	{
		canPlayBGM = mode;
		if( canPlayBGM )
		{
			sourceBGM.Play();
		}
		if( !canPlayBGM )
		{
			sourceBGM.Stop();
		}
	}
}
