// The host's part of the title screen and the game screen, as their scenes would build them:
// each object is built inactive, given its inspector fields, then activated (Awake runs then).
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles to what BuildTitleScreen made, so the host can read the title screen's state after
/// frames have run.
/// </summary>
public class TitleScreen
{
    public Option_Manager Options;
    public AudioSource SE;
    public Toggle RecordingToggle;
    public Selected_BGM Bgm;
    /// <summary>
    /// Handed to Selected_BGM as bgmDropdownObj_Parent; Program reads each of its children as one
    /// BGM entry.
    /// </summary>
    public Transform BgmList;
    public AudioSource PreviewSource;
    public AudioSource TitleSource;
    public back_script Back;
}

public class GameScreen
{
    public SetBGM Music;
    public AudioSource MusicSource;
    public IntractionManager Interactions;
    /// <summary>
    /// Effects and Sounds are parallel: index i of each belongs to the same effect name, so index 0
    /// holds StarLight and StarLight_SE.
    /// </summary>
    public GameObject[] Effects;
    public AudioClip[] Sounds;
    public AudioSource DwellSource;
    public AudioSource EndSource;
    /// <summary>
    /// Filled only by SpawnTarget, in spawn order, so index 0 is the first target made.
    /// </summary>
    public List<GameObject> Targets = new List<GameObject>();
    public BeamParam Beam;
    public Rigidbody Bullet;
    public Flash Flash;
    public AutoDestroy Spark;
    public MeshFilter Wave;
    public MeshFilter Line;
    public MouseLook Camera;

    /// <summary>Plays the game's target spawner: creates a target and registers it.</summary>
    public GameObject SpawnTarget()
    {
        // Names count from 1 and x positions from 0 because both use the count before the add: the
        // third target is Target3 at (2, 1, 5).
        var target = new GameObject("Target" + (Targets.Count + 1));
        target.transform.position = new Vector3(Targets.Count, 1, 5);
        target.AddComponent<MeshRenderer>().materials = new[] { new Material { name = "Target", color = new Color(1, 1, 1) } };
        // The Margin child keeps a zero local position, so it sits on the target; Program leaves
        // it out when listing effects.
        new GameObject("Margin").transform.SetParent(target.transform, false);
        Targets.Add(target);
        // Set after the add, so target_count equals the number of targets made so far.
        Manager.target_count = Targets.Count;
        // The coroutine is owned by Interactions, runs to its first yield right away, and ends if
        // that object is destroyed or deactivated.
        Interactions.StartCoroutine(IntractionManager.AddTargetObject(target));
        return target;
    }
}

/// <summary>
/// Builds each screen as its scene would: a script that needs inspector fields is added to an
/// inactive object, its fields are set, and activation then runs Awake with them in place.
/// </summary>
public static class Screens
{
    /// <summary>
    /// Kept in the same order as the two default clips given to Selected_BGM, Title_Default then
    /// Game_Default; the game screen's SetBGM gets useSceneBGMNumber 1, the index of GameScene
    /// here.
    /// </summary>
    public static string[] SceneNames = { "TitleScene", "GameScene" };

    /// <summary>Application.dataPath and persistentDataPath under the given folder.</summary>
    public static void UseDataFolder(string folder)
    {
        // GetFullPath resolves a relative folder against the current directory, so a folder named
        // run gives <current>/run/Data here and <current>/run/Save below.
        Application.dataPath = Path.Combine(Path.GetFullPath(folder), "Data");
        Application.persistentDataPath = Path.Combine(Path.GetFullPath(folder), "Save");
    }

    /// <summary>The folder Selected_BGM reads; on Linux its name holds the backslashes.</summary>
    public static string BgmFolder => Application.dataPath + @"\..\YOUR_RESOURCES\BGM\";

    /// <summary>
    /// Builds the options object, then the BGM object, then the back button; Awake runs in that
    /// order, and later Start and Update calls follow the order in which the objects were created.
    /// </summary>
    public static TitleScreen BuildTitleScreen()
    {
        var screen = new TitleScreen();
        // The labels and sliders hang under this canvas, not under the options object, so they are
        // active and already built when Option_Manager wakes.
        Transform canvas = new GameObject("Canvas").transform;

        GameObject options = Inactive("OptionManager");
        Option_Manager om = options.AddComponent<Option_Manager>();
        om.balloon_Size_num_text = Label("Balloon_Size_num", canvas).gameObject;
        om.collision_Size_num_text = Label("Collision_Size_num", canvas).gameObject;
        om.dwell_Time_Sky_num_text = Label("Dwell_Time_Sky_num", canvas).gameObject;
        om.dwell_Time_Dino_num_text = Label("Dwell_Time_Dino_num", canvas).gameObject;
        om.dwell_Time_Invader_num_text = Label("Dwell_Time_Invader_num", canvas).gameObject;
        om.dwell_Time_Pop_num_text = Label("Dwell_Time_Pop_num", canvas).gameObject;
        om.game_time_Sky_num_text = Label("Game_Time_Sky_num", canvas).gameObject;
        om.game_time_Dino_num_text = Label("Game_Time_Dino_num", canvas).gameObject;
        om.game_time_Invader_num_text = Label("Game_Time_Invader_num", canvas).gameObject;
        om.game_time_Pop_num_text = Label("Game_Time_Pop_num", canvas).gameObject;
        om.balloon_size_slider = Slider("Balloon_Size", canvas, 1, 10, true);
        om.collision_size_slider = Slider("Collision_Size", canvas, 1, 10, true);
        om.dwell_time_Sky_slider = Slider("Dwell_Time_Sky", canvas, 0.1f, 3, false);
        om.dwell_time_Dino_slider = Slider("Dwell_Time_Dino", canvas, 0.1f, 3, false);
        om.dwell_time_Invader_slider = Slider("Dwell_Time_Invader", canvas, 0.1f, 3, false);
        om.dwell_time_Pop_slider = Slider("Dwell_Time_Pop", canvas, 0.1f, 3, false);
        om.game_time_Sky_slider = Slider("Game_Time_Sky", canvas, 10, 120, false);
        om.game_time_Dino_slider = Slider("Game_Time_Dino", canvas, 10, 120, false);
        om.game_time_Invader_slider = Slider("Game_Time_Invader", canvas, 10, 120, false);
        om.game_time_Pop_slider = Slider("Game_Time_Pop", canvas, 10, 120, false);
        om.CreateNum_Sky_slider = Slider("CreateNum_Sky", canvas, 1, 20, true);
        om.CreateNum_Dino_slider = Slider("CreateNum_Dino", canvas, 1, 20, true);
        om.CreateNum_Invader_slider = Slider("CreateNum_Invader", canvas, 1, 20, true);
        om.CreateNum_Pop_slider = Slider("CreateNum_Pop", canvas, 1, 20, true);
        om.CreateTargetNum_Sky_txt = Label("CreateTargetNum_Sky", canvas);
        om.CreateTargetNum_Dino_txt = Label("CreateTargetNum_Dino", canvas);
        om.CreateTargetNum_Invader_txt = Label("CreateTargetNum_Invader", canvas);
        om.CreateTargetNum_Pop_txt = Label("CreateTargetNum_Pop", canvas);
        om.BackGroundState_Slider = Slider("BackGroundState", canvas, 0, 1, true);
        om.BackGroundMove_Slider = Slider("BackGroundMove", canvas, 0, 1, true);
        om.TextEnabled_Slider = Slider("TextEnabled", canvas, 0, 1, true);
        // These three labels are children of their sliders, so GetComponentInChildren<Text>() on a
        // slider reaches its label, as Program does for DwellAttention.
        om.BackGroundState_txt = Label("BackGroundState_txt", om.BackGroundState_Slider.transform);
        om.MoveBackGroundState_txt = Label("MoveBackGroundState_txt", om.BackGroundMove_Slider.transform);
        om.TextState_txt = Label("TextState_txt", om.TextEnabled_Slider.transform);
        om.ShooterState_txt = Label("ShooterState_txt", canvas);
        om.BackMoveBtn = new GameObject("BackMoveBtn");
        om.AttentionStateNum_Slider = Slider("AttentionStateNum", canvas, 0, 1, true);
        om.AttentionStateNum_Text = Label("AttentionStateNum_Text", canvas);
        om.AttentionState_DropDown = Add<TMP_Dropdown>("AttentionState", canvas);
        om.DwellAttentionSlider = Slider("DwellAttention", canvas, 0, 1, true);
        Label("DwellAttention_txt", om.DwellAttentionSlider.transform);
        om.DwellAttentionState_DropDown = Add<TMP_Dropdown>("DwellAttentionState", canvas);
        om.AttentionToIntraction_DropDown = Add<TMP_Dropdown>("AttentionToIntraction", canvas);
        screen.SE = Add<AudioSource>("SE", canvas);
        // Given a blank clip, because in the stub Play counts as playing only when the source has
        // a clip.
        screen.SE.clip = Silence("Select_SE");
        screen.RecordingToggle = Add<Toggle>("VideoToggle", canvas);
        // Inspect sets SE and video_toggle by reflection, public or not, while the object is still
        // inactive, so Option_Manager's Awake already sees them.
        Inspect(om, "SE", screen.SE);
        Inspect(om, "video_toggle", screen.RecordingToggle);
        // Activation runs Option_Manager's Awake now; its Start waits for the first Engine.Step.
        options.SetActive(true);
        screen.Options = om;

        GameObject bgm = Inactive("BGM_Manager");
        screen.Bgm = bgm.AddComponent<Selected_BGM>();
        // A template entry, built active at the root and not under BgmList: its own
        // TextMeshProUGUI plus a child that holds the TMP_Dropdown.
        var dropdown = new GameObject("BGM_Dropdown");
        dropdown.AddComponent<TextMeshProUGUI>();
        Add<TMP_Dropdown>("Dropdown", dropdown.transform);
        screen.BgmList = new GameObject("BGM_List").transform;
        screen.PreviewSource = Add<AudioSource>("DefaltBGM", null);
        screen.PreviewSource.clip = Silence("Defalt_BGM");
        screen.TitleSource = Add<AudioSource>("TitleBGM", null);
        // Selected_BGM's fields are set by reflection before activation runs its Awake.
        Inspect(screen.Bgm, "sceneBGMEntry", SceneNames);
        Inspect(screen.Bgm, "bgmDefaltClip", new[] { Silence("Title_Default"), Silence("Game_Default") });
        Inspect(screen.Bgm, "bgmDropdownObj", dropdown);
        Inspect(screen.Bgm, "bgmDropdownObj_Parent", screen.BgmList);
        Inspect(screen.Bgm, "defaltbgm_audiosource", screen.PreviewSource);
        Inspect(screen.Bgm, "titlebgm_audiosource", screen.TitleSource);
        Inspect(screen.Bgm, "audio_image", Add<Image>("AudioImage", canvas));
        Inspect(screen.Bgm, "audio_sprite", new[] { new Sprite(), new Sprite() });
        bgm.SetActive(true);

        // Added to an active object, so back_script wakes at once, with no fields set.
        screen.Back = Add<back_script>("BackButton", canvas);
        return screen;
    }

    public static GameScreen BuildGameScreen()
    {
        var screen = new GameScreen();

        // SetBGM and its AudioSource share this object and wake together on activation, with
        // useSceneBGMNumber already set to 1.
        GameObject music = Inactive("BGM");
        screen.MusicSource = music.AddComponent<AudioSource>();
        screen.Music = music.AddComponent<SetBGM>();
        Inspect(screen.Music, "useSceneBGMNumber", 1);
        music.SetActive(true);

        GameObject interactions = Inactive("IntractionManager");
        screen.Interactions = interactions.AddComponent<IntractionManager>();
        // Each effect gets a root object with a ParticleSystem and a blank clip named after it
        // with _SE added, for example FireWorks and FireWorks_SE.
        string[] effects = { "StarLight", "FireWorks", "Fire", "WavePattern" };
        screen.Effects = new GameObject[effects.Length];
        screen.Sounds = new AudioClip[effects.Length];
        for (int i = 0; i < effects.Length; i++)
        {
            screen.Effects[i] = new GameObject(effects[i]);
            screen.Effects[i].AddComponent<ParticleSystem>();
            screen.Sounds[i] = Silence(effects[i] + "_SE");
        }
        screen.DwellSource = Add<AudioSource>("DwellSound", null);
        screen.EndSource = Add<AudioSource>("EndSound", null);
        // The IntractionManager fields are set while its object is inactive, so its Awake sees
        // them all.
        Inspect(screen.Interactions, "intraction_prefab_objs", screen.Effects);
        Inspect(screen.Interactions, "intraction_audio", screen.Sounds);
        Inspect(screen.Interactions, "sf_intraction_audiosource", screen.DwellSource);
        Inspect(screen.Interactions, "sf_gaming_material", new Material { name = "Gaming" });
        Inspect(screen.Interactions, "sf_at_the_end_intraction_audiosource", screen.EndSource);
        interactions.SetActive(true);

        // From here on, scripts are added to active objects, so each one's Awake runs as it is
        // added, before any field set after it.
        screen.Beam = Add<BeamParam>("Shooter", null);
        screen.Beam.gameObject.AddComponent<GetUI>();

        screen.Bullet = Add<Rigidbody>("Bullet", null);
        // The tag is set before BasicBullet is added, so the bullet is already tagged when
        // BasicBullet wakes.
        screen.Bullet.gameObject.tag = "Bullet";
        screen.Bullet.gameObject.AddComponent<BasicBullet>();

        // Light comes first, so it is already on the object when Flash wakes.
        screen.Flash = Add<Light>("Flash", null).gameObject.AddComponent<Flash>();
        screen.Spark = Add<AutoDestroy>("Spark", null);

        screen.Wave = Add<MeshFilter>("Wave", null);
        // The mesh getter creates a mesh on first use; it holds eight zero vertices before
        // BM_WaveEffect is added.
        screen.Wave.mesh.vertices = new Vector3[8];
        BM_WaveEffect wave = screen.Wave.gameObject.AddComponent<BM_WaveEffect>();
        // These sizes are set after BM_WaveEffect's Awake but before its Start, which runs on the
        // first Engine.Step.
        wave.OutSize = 2;
        wave.InSize = 0.5f;
        wave.Height = 1;

        screen.Line = Add<MeshFilter>("Beam", null);
        screen.Line.gameObject.AddComponent<Create_MyLineMesh>();

        screen.Camera = Add<Rigidbody>("Main Camera", null).gameObject.AddComponent<MouseLook>();
        return screen;
    }

    /// <summary>
    /// Only a Transform is on the object when it is deactivated, so nothing wakes; components added
    /// afterwards wait for SetActive(true).
    /// </summary>
    static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The new object is active, so a script added here runs Awake at once when its parents are
    /// active too; a null parent leaves it at the root, and false keeps its local position at zero.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static Text Label(string name, Transform parent) => Add<Text>(name, parent);

    static Slider Slider(string name, Transform parent, float min, float max, bool whole)
    {
        Slider slider = Add<Slider>(name, parent);
        slider.maxValue = max;
        slider.minValue = min;
        slider.wholeNumbers = whole;
        return slider;
    }

    /// <summary>A blank placeholder clip.</summary>
    static AudioClip Silence(string name) => new AudioClip(name, new float[441], 1, 44100);

    /// <summary>Sets a field as the inspector does, private [SerializeField] ones included.</summary>
    static void Inspect(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
