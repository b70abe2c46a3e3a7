/*
 * Gathers background music from a folder beside the data path and lets the player pick a track for
 * each scene entry. Each mp3 there is converted to a wav with NAudio, the mp3 is deleted, and
 * every wav is loaded as an AudioClip. Next, one TMP dropdown per scene entry is built, and the
 * saved choice is restored by track name through SaveGame. Changing a dropdown saves the name and
 * previews the track. The static lists outlive this object, and SetAudioClip serves them to other
 * scripts.
 */
using BayatGames.SaveGameFree;
using NAudio.Wave;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Selected_BGM : MonoBehaviour
{
    /// <summary>
    /// Save key prefix. The full key is this plus the scene entry name.
    /// </summary>
    private const string bgm_name_data = "bgm_name_data";

    [SerializeField]
    private string[] sceneBGMEntry;
    [SerializeField]
    private AudioClip[] bgmDefaltClip;
    [SerializeField]
    private GameObject bgmDropdownObj;
    [SerializeField]
    private Transform bgmDropdownObj_Parent;

    //default
    [SerializeField]
    private AudioSource defaltbgm_audiosource;

    /// <summary>
    /// Relative to Application.dataPath, so the leading "\.." moves up one folder.
    /// </summary>
    private const string BGM_PATH = @"\..\YOUR_RESOURCES\BGM\";

    /// <summary>
    /// Index 0 is "Defalt_BGM", so a dropdown value indexes both bgmname_list and bgm_clip_list
    /// directly.
    /// </summary>
    private static List<string> bgmname_list;
    private static List<AudioClip> bgm_clip_list;
    private List<GameObject> bgmDropdownObj_List;
    /// <summary>
    /// One dropdown value per scene entry, appended in sceneBGMEntry order.
    /// </summary>
    private static List<int> bgmDropdownValue_List;
    private static List<AudioClip> bgmDefaltClip_List;

    /// <summary>
    /// Set to true at the end of CreateBGMEntry.
    /// </summary>
    private static bool OnlyAwakeLoadBGM = false;


    //for titleScene
    [SerializeField]
    private AudioSource titlebgm_audiosource;
    [SerializeField]
    private Image audio_image;
    [SerializeField]
    private Sprite[] audio_sprite;

    /// <summary>
    /// Each list except the dropdown objects is static, so it survives scene loads. Awake fills the
    /// lists until one title screen has loaded them all; later ones only rebuild the dropdowns.
    /// </summary>
    void Awake()
    {
        //init
        bgmDropdownObj_List = new List<GameObject>();

        if (OnlyAwakeLoadBGM == false)
        {
            bgmname_list = new List<string>();
            bgm_clip_list = new List<AudioClip>();
            bgmDropdownValue_List = new List<int>();
            bgmDefaltClip_List = new List<AudioClip>(bgmDefaltClip);

            bgmname_list.Add("Defalt_BGM");
            // This placeholder keeps indices aligned. A value of 0 plays the scene's own entry
            // from bgmDefaltClip_List instead.
            bgm_clip_list.Add(defaltbgm_audiosource.clip);

            StartCoroutine(GetBGM());
        }
        else
        {
            StartCoroutine(CreateBGMEntry());
        }

    }

    /// <summary>
    /// name has no extension. The wav is written next to the mp3 under the same name, and the
    /// conversion runs entirely before the yield.
    /// </summary>
    IEnumerator Convert_mp3_to_wav(string name)
    {
        //mp3-> wav
        //2021_0521_実装
        var target = new WaveFormat(44100, 16, 1); //Unityで再生できるフォーマットに変更

        // Both streams are disposed, so the files are closed before GetBGM deletes the mp3s.
        using (var mf = new Mp3FileReader(Application.dataPath + BGM_PATH + name + ".mp3"))
        using (var cs = new WaveFormatConversionStream(target, mf))
        {
            WaveFileWriter.CreateWaveFile(Application.dataPath + BGM_PATH + name + ".wav", cs);
        }

        yield return null;
    }

    IEnumerator GetBGM()
    {
        // get mp3
        DirectoryInfo di = new DirectoryInfo(Application.dataPath + BGM_PATH);
        List<FileInfo> mp3_fileinfo = new List<FileInfo>();
        mp3_fileinfo.AddRange(di.GetFiles("*.mp3"));

        // convert all mp3 file to wav file
        foreach (FileInfo _temp in mp3_fileinfo)
        {
            // Each conversion finishes before the next starts, so all wavs exist before any mp3 is
            // deleted.
            yield return StartCoroutine(Convert_mp3_to_wav(Path.GetFileNameWithoutExtension(_temp.Name)));
        }

        //Delete all mp3 file
        foreach (FileInfo _temp in mp3_fileinfo)
        {
            // FileInfo.Delete throws on a read-only file, so that flag is cleared first.
            if ((_temp.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // ReadOnly属性を削除
                _temp.Attributes = FileAttributes.Normal;
            }

            // 削除する
            _temp.Delete();
        }

        // Load file
        List<FileInfo> wav_fileinfo = new List<FileInfo>();
        // This also picks up wavs from earlier runs, because converted mp3s are gone and the wavs
        // form the library.
        wav_fileinfo.AddRange(di.GetFiles("*.wav"));

        // Sorting by file name keeps dropdown order consistent between runs.
        wav_fileinfo.Sort((FileInfo x, FileInfo y) => x.Name.CompareTo(y.Name));

        foreach (FileInfo _file in wav_fileinfo)
        {
            string path = "File://" + _file;
            WWW www = new WWW(path);
            // Waits until the file has loaded before reading the clip.
            yield return www;

            bgm_clip_list.Add(www.GetAudioClip(true, true));
            // Commas are removed, and the resulting name is both the dropdown label and the saved
            // value.
            bgmname_list.Add(Path.GetFileNameWithoutExtension(path).Replace(",", ""));
        }

        StartCoroutine(CreateBGMEntry());
    }


    IEnumerator CreateBGMEntry()
    {
        List<string> scene_list = sceneBGMEntry.ToList();

        // foreach gives each iteration its own name, so each listener keeps its own entry.
        foreach (var name in sceneBGMEntry)
        {
            GameObject obj = Instantiate(bgmDropdownObj);

            obj.transform.SetParent(bgmDropdownObj_Parent, false);
            obj.GetComponentInChildren<TextMeshProUGUI>().text = " " + name;

            TMP_Dropdown drp = obj.GetComponentInChildren<TMP_Dropdown>();
            drp.ClearOptions();
            drp.AddOptions(bgmname_list);

            // A frame passes after filling the options and before the saved value is set.
            yield return null;

            string bgm_name = SaveGame.Load<string>(bgm_name_data + name, "Defalt_BGM");

            // A saved track may no longer be in the list. It then falls back to 0 and the save is
            // reset to "Defalt_BGM".
            if (bgmname_list.Contains(bgm_name))
            {
                drp.value = bgmname_list.IndexOf(bgm_name);
            }
            else
            {
                drp.value = 0;

                SaveGame.Save<string>(bgm_name_data + name, "Defalt_BGM");
            }

            drp.onValueChanged.AddListener((int a) =>
            {
                // The track name is saved rather than the index, so a saved choice survives tracks
                // being added or removed.
                SaveGame.Save<string>(bgm_name_data + name, drp.captionText.text);

                Debug.Log("bgm_name_data-> " + drp.captionText.text + ":" + scene_list.IndexOf(name));

                // IndexOf turns the entry name back into its position, and the first match wins if
                // names repeat.
                StartCoroutine(TestBGM_Play(scene_list.IndexOf(name), drp.value));
            });

            bgmDropdownValue_List.Add(drp.value);

            yield return null;
        }

        //only first time, once the lists are complete
        OnlyAwakeLoadBGM = true;

        yield return null;

        // Ends any preview and resumes the title music.
        TestBGM_Stop();
    }

    IEnumerator TestBGM_Play(int i, int drp_value)
    {
        bgmDropdownValue_List[i] = drp_value;

        if (titlebgm_audiosource != null) titlebgm_audiosource.Stop();
        if (defaltbgm_audiosource.isPlaying) defaltbgm_audiosource.Stop();

        yield return null;

        // SetAudioClip reads the value just stored above. For 0 it returns this entry's scene
        // default.
        if (drp_value == 0)
        {
            defaltbgm_audiosource.clip = SetAudioClip(i);
        }
        else
        {
            defaltbgm_audiosource.clip = bgm_clip_list[drp_value];
        }

        defaltbgm_audiosource.Play();

    }

    public void TestBGM_Stop()
    {

        defaltbgm_audiosource.Stop();

        // Entry 0 is used as the title scene's clip.
        var title_clip = SetAudioClip(0);
        if (titlebgm_audiosource != null)
        {
            titlebgm_audiosource.Stop();
            titlebgm_audiosource.clip = title_clip;
            titlebgm_audiosource.Play();
        }
    }

    /// <summary>
    /// Needs the static lists filled first. Value 0 returns bgmDefaltClip_List[scene_num]; value 2,
    /// for example, returns the second loaded wav, since index 0 is the placeholder.
    /// </summary>
    public static AudioClip SetAudioClip(int scene_num)
    {
        Debug.Log("scene_num:" + scene_num);

        if (bgmDropdownValue_List[scene_num] == 0)
        {
            return bgmDefaltClip_List[scene_num];
        }

        return bgm_clip_list[bgmDropdownValue_List[scene_num]];
    }
}
