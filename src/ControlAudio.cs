/*
 * Two UI toggles mute and unmute the background and game audio sources, and PlayAudio plays clips
 * by index on the game source. ConAudio flips a per-source flag and shows the clicked button's
 * first child while that source is muted. CloseAudio then sets that source's volume to 0 or back
 * to 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class ControlAudio : MonoBehaviour {

    public AudioClip[] audioClip;
    public AudioSource audioSourcesBg;
    public AudioSource audioSourcesGame;
    public GameObject m_Bg;
    public GameObject m_Game;
    public GameObject[] m_TestBut;
    private bool _isBgVideo = false;
    private bool _isGameVideo = false;
    public static ControlAudio Instance = null;
    void Awake()
    {
        Instance = this;
    }
    void Start () {

        UIEventListener.Get(m_Bg).onIntClick += ConAudio;
        UIEventListener.Get(m_Game, 1).onIntClick += ConAudio;
    }

    /// <summary>
    /// Tag 0 controls background sound and any other tag game sound. The first click mutes and the
    /// next one restores.
    /// </summary>
    public void ConAudio(GameObject g, int i)
    {
        if (i == 0)
        {
            ButEnable(true);
            
            if (_isBgVideo == false)
            {
                _isBgVideo = true;
                g.transform.GetChild(0).gameObject.SetActive(true);
                CloseAudio(0, false);
            }
            else {
                _isBgVideo = false;
                g.transform.GetChild(0).gameObject.SetActive(false);
                CloseAudio(0, true);
            }
          
        }
        else
        {
            ButEnable(false);
            if (_isGameVideo == false)
            {
                _isGameVideo = true;
                g.transform.GetChild(0).gameObject.SetActive(true);
                CloseAudio(1, false);
            }
            else {
                _isGameVideo = false;
                g.transform.GetChild(0).gameObject.SetActive(false);
                CloseAudio(1, true);
            }
        }
    }
    
    /// <summary>
    /// While the game source is still playing, a new clip is dropped rather than queued. i must be
    /// a valid index into audioClip.
    /// </summary>
    public void PlayAudio(int i) {
        if (!audioSourcesGame.isPlaying)
        {
            audioSourcesGame.clip = audioClip[i];
            audioSourcesGame.Play();
        }
    }
    /// <summary>
    /// b true restores full volume and false silences. i 0 means background, and any other value
    /// means game sound.
    /// </summary>
    public void CloseAudio(int i,bool b) {
        if (b)
        {
            if (i == 0)
            {
                audioSourcesBg.volume = 1;
            }
            else {
                audioSourcesGame.volume = 1;
            }
        }
        else  if (i == 0) {
            audioSourcesBg.volume = 0;
        }
        else {
            audioSourcesGame.volume = 0;
        }
    }

    public void SwitchY(int i)
    {
        NorroBexCallback.Instance.PlaySelfPolicy(i);
    }
    public void ButEnable(bool b)
    {
    }
}
