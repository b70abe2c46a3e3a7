/*
 * Plays the clip chosen for scene entry useSceneBGMNumber. audiosource is static, so the latest
 * Awake's AudioSource is the one every instance's methods act on.
 */
using UnityEngine;

public class SetBGM : MonoBehaviour
{
    [SerializeField]
    private int useSceneBGMNumber;

    static AudioSource audiosource;


    public void Awake()
    {
        audiosource = GetComponent<AudioSource>();
        AudioChange();
        AudioPlay();
    }


    public void AudioChange()
    {

        audiosource.clip = Selected_BGM.SetAudioClip(useSceneBGMNumber);

        if (audiosource.clip == null) Debug.Log("Audio_null");
    }

    public void AudioPlay()
    {
        audiosource.Play();
    }

    public void AudioStop()
    {
        audiosource.Stop();
    }
}
