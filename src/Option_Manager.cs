/*
 * Loads one player's game options into public static fields from SaveGame, under keys made of a
 * base name plus PlayerName, mirrors them into sliders, texts and dropdowns, and saves changes as
 * they are made. Awake builds the keys, loads the values, fills the widgets and wires the
 * listeners, and Start then draws the background and recording toggles. Update compares the static
 * PlayerNumber with a cached copy. When they differ, PlayerChanged rebuilds every key, reloads,
 * redraws and raises the ValueChanged_for_ flags. The step methods move a value only within its
 * slider's range, while the slider handlers truncate to one decimal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BayatGames.SaveGameFree;

/// <summary>
/// Awake reads from every assigned text, slider and dropdown reference, so all of them must be set
/// on the scene object before it runs.
/// </summary>
public class Option_Manager : MonoBehaviour
{
    //Beta_Modeの保存キー作成に使用
    public static string Beta_Mode;
    // The dropdown entries for Beta_Mode. Their text must match the strings stored in Beta_Mode,
    // because the change handler saves the caption text. The two balloon modes are entries too,
    // so the dropdown shows the mode in force and every mode can be chosen.
    private static readonly List<string> BalloonModeList = new List<string> { "StarLight", "FireWorks", "Fire", "WavePattern", "Explosion", "Expansion" };
    /// <summary>
    /// Per-player key built as "Balloon_Mode" plus PlayerName. After rebuilding it, PlayerChanged
    /// copies it into Balloon_Mode_Btn.balloon_Mode_Key.
    /// </summary>
    private string balloon_Mode_Key;

    //BackgroundAvairableの保存キー作成に使用
    public static bool BackGround_Avairable;
    /// <summary>
    /// Per-player key built as "BackGround" plus PlayerName. BackGroundSliderChanged hands it to
    /// BackGroundSlider_Manager.background_Key each time it runs.
    /// </summary>
    private string backGround_Key;
    //BackGroundStateの表示
    public Slider BackGroundState_Slider;
    //BackMoveの表示
    public Slider BackGroundMove_Slider;
    //背景有効/無効の切り替え表示画面
    public Text BackGroundState_txt;
    //背景動作の切り替え表示画面
    public Text MoveBackGroundState_txt;
    /// <summary>
    /// BackGroundSliderChanged shows this only while BackGround_Avairable is true and hides it
    /// otherwise.
    /// </summary>
    public GameObject BackMoveBtn;

    /// <summary>
    /// Awake sets all three channels to 0 on every load, and nothing in this class saves or
    /// restores them.
    /// </summary>
    public static float Color_R;
    public static float Color_G;
    public static float Color_B;

    /// <summary>
    /// Set true in Awake and not changed anywhere else in this class.
    /// </summary>
    public static bool Select_Color;

    //BackMoveの保存キー作成に使用
    public static bool BackMove;
    /// <summary>
    /// Per-player key built as "BackMove" plus PlayerName, also handed to
    /// BackGroundSlider_Manager.backmove_Key.
    /// </summary>
    private string backmove_Key;

    //プレイヤー名の保存に使用
    //プレイヤー名を数とリンクさせる
    //現在のプレイヤー名
    public static string PlayerName;
    /// <summary>
    /// Loaded and saved under a fixed key just like PlayerName, but only PlayerName is used to
    /// build the setting keys.
    /// </summary>
    public static string PlayerName_for_Display;
    /// <summary>
    /// Update compares this with nowPlayerNumber every frame, so storing a different number here is
    /// what makes PlayerChanged run.
    /// </summary>
    public static int PlayerNumber;
    /// <summary>
    /// These three keys are fixed strings without the player name, so they hold the last player for
    /// the whole installation rather than per player.
    /// </summary>
    private string lastPlayerNumber_Key;
    private string lastPlayerName_Key;
    private string lastPlayerName_for_Display_Key;
    /// <summary>
    /// The PlayerNumber the current keys were built for. Awake and PlayerChanged set it, so a
    /// mismatch means the keys belong to the previous player.
    /// </summary>
    private int nowPlayerNumber;

    /// <summary>
    /// Cleared in Awake and raised by PlayerChanged and Reset_of_Number; this class never reads
    /// these flags or clears them again afterwards.
    /// </summary>
    public static bool ValueChanged_for_BalloonMode;
    /// <summary>
    /// PlayerChanged raises this even though no lock-on setting is reloaded there.
    /// </summary>
    public static bool ValueChanged_for_LockOnSE;
    /// <summary>
    /// Cleared in Awake and raised only by PlayerChanged.
    /// </summary>
    public static bool ValueChanged_for_BGM;

    //BGMの再生状態
    public static bool BGM_Play;
    private string bgm_key;

    //風船消滅モード
    public static int BalloonAppearanceMode;
    //風船消滅モード保存Key
    public static string BalloonAppearanceMode_Key;
    /// <summary>
    /// Raised whenever BalloonAppearanceMode is reloaded by PlayerChanged or set back to 0 by
    /// Reset_of_Number.
    /// </summary>
    public static bool ValueChanged_for_Appearance;

    //スコア表示状態
    public static bool TextEnabled;
    /// <summary>
    /// Public and static like the other *_Key strings, and rebuilt with the player name in both
    /// Awake and PlayerChanged.
    /// </summary>
    public static string TextEnabled_Key;
    public static bool ValueChanged_for_TextEnabled;
    /// <summary>
    /// BackGroundSliderChanged sets this to 1 or 0 from TextEnabled; this class never reads the
    /// slider back.
    /// </summary>
    public Slider TextEnabled_Slider;
    public Text TextState_txt;

    //シューターの表示状態
    public static bool ShooterEnabled;
    /// <summary>
    /// Built in Awake and PlayerChanged; ShooterEnabled is loaded and reset under this key.
    /// </summary>
    public static string ShooterEnabled_Key;
    public static bool ValueChanged_for_ShooterEnabled;
    public Text ShooterState_txt;

    //的種類
    public static int TargetType;
    /// <summary>
    /// Per-player key for TargetType, which is loaded with a default of 0 and reset to 0.
    /// </summary>
    public static string TargetType_Key;
    public static bool ValueChanged_for_TargetType;

    //生成数
    public static int CreateTargetNum_Pop = 20;
    /// <summary>
    /// The initializer value of 20 lasts only until Awake loads the saved count, whose default is
    /// 5.
    /// </summary>
    public static int CreateTargetNum_Sky = 20;
    public static int CreateTargetNum_Dino = 20;
    public static int CreateTargetNum_Invader = 20;
    /// <summary>
    /// Awake and PlayerChanged assign these as a base name plus PlayerName.
    /// </summary>
    public static string CreateTargetNum_Pop_Key;
    public static string CreateTargetNum_Sky_Key;
    public static string CreateTargetNum_Dino_Key;
    public static string CreateTargetNum_Invader_Key;
    /// <summary>
    /// For target counts the step methods read the current count from these sliders, not from the
    /// static fields, so each slider must always hold its count.
    /// </summary>
    public Slider CreateNum_Sky_slider;
    public Slider CreateNum_Dino_slider;
    public Slider CreateNum_Invader_slider;
    public Slider CreateNum_Pop_slider;
    public Text CreateTargetNum_Sky_txt;
    public Text CreateTargetNum_Dino_txt;
    public Text CreateTargetNum_Invader_txt;
    public Text CreateTargetNum_Pop_txt;
    /// <summary>
    /// Awake fills these from the sliders' minValue and maxValue with an int cast, which truncates;
    /// a minimum of 0.9 would become 0.
    /// </summary>
    private int minCreateTargetNum_value_Pop;
    private int minCreateTargetNum_value_Sky;
    private int minCreateTargetNum_value_Dino;
    private int minCreateTargetNum_value_Invader;
    private int maxCreateTargetNum_value_Pop;
    private int maxCreateTargetNum_value_Sky;
    private int maxCreateTargetNum_value_Dino;
    private int maxCreateTargetNum_value_Invader;

    //対象移動
    public static string TargetMove_str = "Flow";
    /// <summary>
    /// Per-player key for TargetMove_str; Reset_of_Number writes "Flow" under it.
    /// </summary>
    public static string TargetMovement_Key;

    //血管ぷよ回転モード
    public static string PuyoRotateMode_str = "Turn";
    /// <summary>
    /// Per-player key for PuyoRotateMode_str. The value is loaded in Awake and PlayerChanged, but
    /// Reset_of_Number leaves it unchanged.
    /// </summary>
    public static string PuyoRotateMode_Key;

    //SE
    private GameObject Select_SE;

    /// <summary>
    /// Exposes the private SE source in the Inspector. The step methods play it only after a change
    /// is accepted, and Reset_of_Number plays it at its end.
    /// </summary>
    [SerializeField]
    private AudioSource SE;

    //風船の大きさに用いる
    public GameObject balloon_Size_num_text;
    //コリジョンサイズに用いる
    public GameObject collision_Size_num_text;
    //のぞき時間に用いる
    public GameObject dwell_Time_Sky_num_text;
    /// <summary>
    /// Each of these objects must carry a Text component, because Awake fetches it with
    /// GetComponent.
    /// </summary>
    public GameObject dwell_Time_Dino_num_text;
    public GameObject dwell_Time_Invader_num_text;
    public GameObject dwell_Time_Pop_num_text;
    //ゲーム時間に用いる
    public GameObject game_time_Sky_num_text;
    public GameObject game_time_Dino_num_text;
    public GameObject game_time_Invader_num_text;
    public GameObject game_time_Pop_num_text;

    //風船の大きさの調整に用いる
    public Slider balloon_size_slider;
    //判定処理に用いる
    public Slider collision_size_slider;
    //のぞき時間に用いる
    public Slider dwell_time_Sky_slider;
    /// <summary>
    /// The minValue and maxValue set on each slider widget become the bounds that the matching step
    /// method checks.
    /// </summary>
    public Slider dwell_time_Dino_slider;
    public Slider dwell_time_Invader_slider;
    public Slider dwell_time_Pop_slider;
    //ゲーム時間に用いる
    public Slider game_time_Sky_slider;
    public Slider game_time_Dino_slider;
    public Slider game_time_Invader_slider;
    public Slider game_time_Pop_slider;

    //数値部分のテキスト
    //風船の大きさに用いる
    private Text balloon_size_txt;
    //コリジョンサイズに用いる
    private Text collision_size_txt;
    //のぞき時間に用いる
    private Text dwell_time_Sky_txt;
    /// <summary>
    /// Filled once in Awake from the *_num_text objects, then written by every step, slider, reset
    /// and reload path.
    /// </summary>
    private Text dwell_time_Dino_txt;
    private Text dwell_time_Invader_txt;
    private Text dwell_time_Pop_txt;
    //ゲーム時間に用いる
    private Text game_time_Sky_txt;
    private Text game_time_Dino_txt;
    private Text game_time_Invader_txt;
    private Text game_time_Pop_txt;

    //風船の大きさ値
    public static int Balloon_Size_num;
    //コリジョンサイズ値
    public static float Collision_Size_num;
    //LockOnSE再生状態
    public static bool LockOn_SE_Play;
    //のぞき時間値
    public static float Dwell_Time_Sky_num;
    /// <summary>
    /// The load default is 0.5 seconds, but Reset_of_Number sets 1, so a player with no save and a
    /// player after a reset get different dwell times.
    /// </summary>
    public static float Dwell_Time_Dino_num;
    public static float Dwell_Time_Invader_num;
    public static float Dwell_Time_Pop_num;
    //ゲーム時間値
    public static float GameTime_Sky_num;
    /// <summary>
    /// Loaded and reset with 40 and shown with no decimals, so 40 reads as "40s".
    /// </summary>
    public static float GameTime_Dino_num;
    public static float GameTime_Invader_num;
    public static float GameTime_Pop_num;

    ////最大値
    ////風船の大きさ
    private float max_balloon_size_value;
    //コリジョンサイズ
    private float max_collision_size_value;
    //Skyのぞき時間
    private float max_dwell_time_Sky_value;
    //Dinoのぞき時間
    private float max_dwell_time_Dino_value;
    //Inavderのぞき時間
    private float max_dwell_time_Invader_value;
    //Popのぞき時間
    private float max_dwell_time_Pop_value;
    //Skyゲーム時間
    private float max_game_time_Sky_value;
    //Dinoゲーム時間
    private float max_game_time_Dino_value;
    //Inavderゲーム時間
    private float max_game_time_Invader_value;
    //Popのぞき時間
    private float max_game_time_Pop_value;

    ////最小値
    ////風船の大きさ
    private float min_balloon_size_value;
    //コリジョンサイズ
    private float min_collision_size_value;
    //Skyのぞき時間
    private float min_dwell_time_Sky_value;
    //Dinoのぞき時間
    private float min_dwell_time_Dino_value;
    //Inavderのぞき時間
    private float min_dwell_time_Invader_value;
    //Popのぞき時間
    private float min_dwell_time_Pop_value;
    //Skyゲーム時間
    private float min_game_time_Sky_value;
    //Dinoゲーム時間
    private float min_game_time_Dino_value;
    //Inavderゲーム時間
    private float min_game_time_Invader_value;
    //Popのぞき時間
    private float min_game_time_Pop_value;

    //SaveGameで保存する時のKey
    ////風船の大きさ
    private string balloon_size_key;
    //コリジョンサイズ
    private string collision_size_key;
    //LockOnSE再生状態保存key
    private string lockon_se_key;
    //Skyのぞき時間
    private string dwell_time_Sky_key;
    //Dinoのぞき時間
    private string dwell_time_Dino_key;
    //Inavderのぞき時間
    private string dwell_time_Invader_key;
    //Popのぞき時間
    private string dwell_time_Pop_key;
    //Skyゲーム時間
    private string game_time_Sky_key;
    //Dinoゲーム時間
    private string game_time_Dino_key;
    //Inavderゲーム時間
    private string game_time_Invader_key;
    //Popのぞき時間
    private string game_time_Pop_key;

    //デバック用
    private bool debug_BackGround_Avairable;
    /// <summary>
    /// Hold the background flags as last logged; Update compares against them so each change is
    /// logged only once.
    /// </summary>
    private bool debug_BackMove;


    //InputField
    public static bool InputFieldFocused;

    //attention to intraction
    public static string AttensionState_str;
    /// <summary>
    /// Per-player keys built in Awake and rebuilt in PlayerChanged.
    /// </summary>
    public static string AttensionState_Key;
    public static string AttensionStateNum_str;
    public static string AttensionStateNum_Key;
    /// <summary>
    /// Held within 0 to 3 by the slider range that Awake sets; AttentionSliderOnValueChange stores
    /// the slider value cast to int.
    /// </summary>
    public static int AttensionStateNum;
    public static string DwellAttention_str;
    public static string DwellAttention_Key;
    /// <summary>
    /// Mirrors DwellAttentionSlider: it is true only while the slider reads exactly 1.
    /// </summary>
    public static bool DwellAttension = false;

    //test
    public static string DwellAttensionState_str;
    /// <summary>
    /// Per-player key for DwellAttensionState_str, which holds the caption of the chosen entry in
    /// the dwell dropdown.
    /// </summary>
    public static string DwellAttensionState_Key;


    //attention to intraction
    public Slider AttentionStateNum_Slider;
    /// <summary>
    /// Shows the raw slider value as text; it is updated on each slider change.
    /// </summary>
    public Text AttentionStateNum_Text;
    /// <summary>
    /// Awake fills this from a six-entry list, and the caption text, not the index, is what gets
    /// saved.
    /// </summary>
    public TMP_Dropdown AttentionState_DropDown;

    //test
    public Slider DwellAttentionSlider;
    /// <summary>
    /// Set up as a whole-number 0 to 1 slider in Awake, so DwellAttentionSliderEventChange sees
    /// exactly 1 for On.
    /// </summary>
    public TMP_Dropdown DwellAttentionState_DropDown;
    /// <summary>
    /// Listed from BalloonModeList; its changes set and save Beta_Mode.
    /// </summary>
    public TMP_Dropdown AttentionToIntraction_DropDown;

    //ON/OFFの位置調整に使用
    Vector3 onPos;
    /// <summary>
    /// Local positions for the On and Off labels of the switch sliders. BackGroundSliderChanged and
    /// DwellAttentionSliderEventChange apply them.
    /// </summary>
    Vector3 offPos;

    //動画保存ボタン
    [SerializeField]
    private Toggle video_toggle;


    //Awakeではバグ回避用の値を入れておく
    void Awake()
    {
        // The player-name keys are read first because every per-player key below is built from
        // PlayerName.
        lastPlayerName_Key = "LastPlayerName";
        lastPlayerName_for_Display_Key = "LastPlayerName_for_Display";
        //最後のプレイヤー名を取得
        PlayerName = SaveGame.Load<string>(lastPlayerName_Key, "Guest");
        // With nothing saved, both names fall back to "Guest", so a first run builds keys such as
        // "Balloon_SizeGuest".
        PlayerName_for_Display = SaveGame.Load<string>(lastPlayerName_for_Display_Key, "Guest");

        //保存キーの作成
        //風船の大きさ
        this.balloon_size_key = "Balloon_Size" + PlayerName;
        //コリジョンサイズ
        this.collision_size_key = "collision_Size" + PlayerName;
        //Skyのぞき時間
        this.dwell_time_Sky_key = "Dwell_Time_Sky" + PlayerName;
        //Dinoのぞき時間
        this.dwell_time_Dino_key = "Dwell_Time_Dino" + PlayerName;
        //Inavderのぞき時間
        this.dwell_time_Invader_key = "Dwell_Time_Invader" + PlayerName;
        //Popのぞき時間
        this.dwell_time_Pop_key = "Dwell_Time_Pop" + PlayerName;
        //動作モード保存Key
        this.balloon_Mode_Key = "Balloon_Mode" + PlayerName;
        //背景有効/無効保存用Key
        this.backGround_Key = "BackGround" + PlayerName;
        //背景動作有効/無効保存用Key
        this.backmove_Key = "BackMove" + PlayerName;
        //風船消滅モード保存Key
        Option_Manager.BalloonAppearanceMode_Key = "Appearance" + PlayerName;
        //スコア表示状態保存key
        Option_Manager.TextEnabled_Key = "TextEnabled" + PlayerName;
        //シューター表示状態保存key
        Option_Manager.ShooterEnabled_Key = "ShooterEnabled" + PlayerName;
        //的種類保存key
        Option_Manager.TargetType_Key = "TargetType" + PlayerName;
        //Skyゲーム時間
        this.game_time_Sky_key = "GameTime_Sky" + PlayerName;
        //Dinoゲーム時間
        this.game_time_Dino_key = "GameTime_Dino" + PlayerName;
        //Inavderゲーム時間
        this.game_time_Invader_key = "GameTime_Invader" + PlayerName;
        //Popゲーム時間
        this.game_time_Pop_key = "GameTime_Pop" + PlayerName;
        //対象移動保存key
        Option_Manager.TargetMovement_Key = "targetMovement" + PlayerName;
        //血管ぷよ回転モード保存key
        Option_Manager.PuyoRotateMode_Key = "PuyoRotateMode" + PlayerName;

        //attention to intractionの保存キー
        Option_Manager.AttensionState_Key = "AttentionState" + PlayerName;
        // The attention keys are built here, but their values are loaded only near the end of
        // Awake.
        Option_Manager.AttensionStateNum_Key = "AttentionState_Num" + PlayerName;
        Option_Manager.DwellAttention_Key = "DwellAttention" + PlayerName;

        //test
        Option_Manager.DwellAttensionState_Key = "DwellAttentionState" + PlayerName;

        //生成数に関する

        CreateTargetNum_Sky_Key = "CreateTargetNum_Sky" + PlayerName;
        CreateTargetNum_Dino_Key = "CreateTargetNum_Dino" + PlayerName;
        CreateTargetNum_Invader_Key = "CreateTargetNum_Invader" + PlayerName;
        CreateTargetNum_Pop_Key = "CreateTargetNum_Pop" + PlayerName;

        //プレイヤー番号Key
        lastPlayerNumber_Key = "LastPlayerNumber";

        //テキスト部分の取得
        //風船の大きさ
        this.balloon_size_txt = balloon_Size_num_text.GetComponent<Text>();
        //コリジョンサイズ
        this.collision_size_txt = collision_Size_num_text.GetComponent<Text>();
        //Skyのぞき時間
        this.dwell_time_Sky_txt = dwell_Time_Sky_num_text.GetComponent<Text>();
        //Dinoのぞき時間
        this.dwell_time_Dino_txt = dwell_Time_Dino_num_text.GetComponent<Text>();
        //Inavderのぞき時間
        this.dwell_time_Invader_txt = dwell_Time_Invader_num_text.GetComponent<Text>();
        //Popのぞき時間
        this.dwell_time_Pop_txt = dwell_Time_Pop_num_text.GetComponent<Text>();
        //Skyゲーム時間
        this.game_time_Sky_txt = game_time_Sky_num_text.GetComponent<Text>();
        //Dinoゲーム時間
        this.game_time_Dino_txt = game_time_Dino_num_text.GetComponent<Text>();
        //Inavderゲーム時間
        this.game_time_Invader_txt = game_time_Invader_num_text.GetComponent<Text>();
        //Popゲーム時間
        this.game_time_Pop_txt = game_time_Pop_num_text.GetComponent<Text>();

        //プレイヤーネームの情報を除いた保存されている値の取得
        Balloon_Size_num = SaveGame.Load<int>(balloon_size_key, 1);
        // Sizes default to 1 and dwell times to 0.5 seconds when this player has no saved value.
        Collision_Size_num = SaveGame.Load<int>(collision_size_key, 1);
        // This is not loaded from a save, so the lock-on sound is switched on at every start.
        LockOn_SE_Play = true;
        Dwell_Time_Sky_num = SaveGame.Load<float>(dwell_time_Sky_key, 0.5f);
        Dwell_Time_Dino_num = SaveGame.Load<float>(dwell_time_Dino_key, 0.5f);
        Dwell_Time_Invader_num = SaveGame.Load<float>(dwell_time_Invader_key, 0.5f);
        Dwell_Time_Pop_num = SaveGame.Load<float>(dwell_time_Pop_key, 0.5f);
        // Game times default to 40 seconds.
        GameTime_Sky_num = SaveGame.Load<float>(game_time_Sky_key, 40);
        GameTime_Dino_num = SaveGame.Load<float>(game_time_Dino_key, 40);
        GameTime_Invader_num = SaveGame.Load<float>(game_time_Invader_key, 40);
        GameTime_Pop_num = SaveGame.Load<float>(game_time_Pop_key, 40);

        //OptionManagerに保存されていた値をスライダーと数値に反映させる
        //風船の大きさ
        this.balloon_size_txt.text = Balloon_Size_num.ToString();
        //コリジョンサイズ
        this.collision_size_txt.text = Collision_Size_num.ToString();
        //Skyのぞき時間
        this.dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
        //Dinoのぞき時間
        this.dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
        //Inavderのぞき時間
        this.dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
        //Popのぞき時間
        this.dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
        //Skyゲーム時間
        this.game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
        //Dinoゲーム時間
        this.game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
        //Inavderゲーム時間
        this.game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
        //Popゲーム時間
        this.game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";

        //スライダーの値反映
        this.balloon_size_slider.value = Balloon_Size_num;
        // Assigning a value clamps it to the slider's own range, while the static field keeps the
        // number as loaded.
        this.collision_size_slider.value = Collision_Size_num;
        this.dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
        this.dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
        this.dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
        this.dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
        this.game_time_Sky_slider.value = GameTime_Sky_num;
        this.game_time_Dino_slider.value = GameTime_Dino_num;
        this.game_time_Invader_slider.value = GameTime_Invader_num;
        this.game_time_Pop_slider.value = GameTime_Pop_num;

        //最大値と最小値の取得
        //風船の大きさ
        this.max_balloon_size_value = this.balloon_size_slider.maxValue;
        // The bounds are read from the slider widgets as configured, not from constants in this
        // class.
        this.min_balloon_size_value = this.balloon_size_slider.minValue;
        //コリジョンサイズ
        this.max_collision_size_value = this.collision_size_slider.maxValue;
        this.min_collision_size_value = this.collision_size_slider.minValue;
        //Skyのぞき時間
        this.max_dwell_time_Sky_value = this.dwell_time_Sky_slider.maxValue;
        this.min_dwell_time_Sky_value = this.dwell_time_Sky_slider.minValue;
        //Dinoのぞき時間
        this.max_dwell_time_Dino_value = this.dwell_time_Dino_slider.maxValue;
        this.min_dwell_time_Dino_value = this.dwell_time_Dino_slider.minValue;
        //Inavderのぞき時間
        this.max_dwell_time_Invader_value = this.dwell_time_Invader_slider.maxValue;
        this.min_dwell_time_Invader_value = this.dwell_time_Invader_slider.minValue;
        //Popのぞき時間
        this.max_dwell_time_Pop_value = this.dwell_time_Pop_slider.maxValue;
        this.min_dwell_time_Pop_value = this.dwell_time_Pop_slider.minValue;
        //Skyゲーム時間
        this.max_game_time_Sky_value = this.game_time_Sky_slider.maxValue;
        this.min_game_time_Sky_value = this.game_time_Sky_slider.minValue;
        //Dinoゲーム時間
        this.max_game_time_Dino_value = this.game_time_Dino_slider.maxValue;
        this.min_game_time_Dino_value = this.game_time_Dino_slider.minValue;
        //Inavderゲーム時間
        this.max_game_time_Invader_value = this.game_time_Invader_slider.maxValue;
        this.min_game_time_Invader_value = this.game_time_Invader_slider.minValue;
        //Popゲーム時間
        this.max_game_time_Pop_value = this.game_time_Pop_slider.maxValue;
        this.min_game_time_Pop_value = this.game_time_Pop_slider.minValue;

        //風船の動作するモードの取得
        Beta_Mode = SaveGame.Load<string>(balloon_Mode_Key,"Explosion");

        //以下の値ではなかったら値を初期化する
        if (!BalloonModeList.Contains(Beta_Mode))
        {
            // A saved mode that is not in the list is overwritten with "Explosion", so the IndexOf
            // lookup below cannot return -1.
            SaveGame.Save<string>(balloon_Mode_Key, "Explosion");
            Beta_Mode = "Explosion";
        }

        //ドロップダウンの表示を変える

        //風船モード
        AttentionToIntraction_DropDown.ClearOptions();
        // The options come from the same list as the valid Beta_Mode strings, so the caption text
        // that the handler saves is always one of them.
        AttentionToIntraction_DropDown.AddOptions(BalloonModeList);

        //interaction mode
        AttentionToIntraction_DropDown.value = BalloonModeList.IndexOf(Beta_Mode);
        

        //イベントリスナー
        AttentionToIntraction_DropDown.onValueChanged.AddListener(
            delegate {
                // Registered after the initial value is set, so loading does not fire the handler.
                // Later assignments that change the index, in Reset_of_Number or PlayerChanged,
                // fire it and save the shown mode again.
                AttentionToIntractionDropDownChange();
            }
            );

        //背景有効/無効の取得
        BackGround_Avairable = SaveGame.Load<bool>(backGround_Key, true);

        // The colour selection flag and the three channels are reset on every load rather than
        // read from a save.
        Select_Color = true;
        Color_R = 0;
        Color_G = 0;
        Color_B = 0;

        //背景動作有効/無効
        BackMove = SaveGame.Load<bool>(backmove_Key, false);

        //現在のプレイヤー番号の取得
        PlayerNumber = SaveGame.Load<int>(lastPlayerNumber_Key, 0);

        // Matching the cached number to PlayerNumber keeps Update from calling PlayerChanged on
        // the first frame.
        nowPlayerNumber = PlayerNumber;

        // Every change flag starts cleared here; after Awake, only PlayerChanged and
        // Reset_of_Number raise them.
        ValueChanged_for_BalloonMode = false;
        ValueChanged_for_LockOnSE = false;

        //デバック用
        debug_BackGround_Avairable = BackGround_Avairable;
        // Seeds the debug copies so that Update logs nothing until a background flag actually
        // changes.
        debug_BackMove = BackMove;

        ValueChanged_for_BGM = false;

        //InputField
        InputFieldFocused = false;

        //風船消滅モード
        BalloonAppearanceMode = SaveGame.Load<int>(BalloonAppearanceMode_Key, 0);
        // BalloonAppearanceMode, TextEnabled, ShooterEnabled and TargetType are each loaded with
        // their change flag cleared.
        ValueChanged_for_Appearance = false;
        //スコア表示
        TextEnabled = SaveGame.Load<bool>(TextEnabled_Key, true);
        ValueChanged_for_TextEnabled = false;
        //シューター表示
        ShooterEnabled = SaveGame.Load<bool>(ShooterEnabled_Key, true);
        ValueChanged_for_ShooterEnabled = false;
        //的種類
        TargetType = SaveGame.Load<int>(TargetType_Key, 0);
        ValueChanged_for_TargetType = false;

        

        //ON/OFFの位置調整に使用
        this.onPos = new Vector3(-12.8f, -1, 0);
        this.offPos = new Vector3(37.2f, -1, 0);

        //対象移動機動
        TargetMove_str = SaveGame.Load<string>(TargetMovement_Key, "Flow");

        //血管ぷよ回転モード
        PuyoRotateMode_str = SaveGame.Load<string>(PuyoRotateMode_Key,"Turn");

        //生成数に関する
        CreateTargetNum_Pop = SaveGame.Load<int>(CreateTargetNum_Pop_Key, 5);
        // Each game's count defaults to 5 when nothing is saved for this player.
        CreateTargetNum_Sky = SaveGame.Load<int>(CreateTargetNum_Sky_Key, 5);
        CreateTargetNum_Dino = SaveGame.Load<int>(CreateTargetNum_Dino_Key, 5);
        CreateTargetNum_Invader = SaveGame.Load<int>(CreateTargetNum_Invader_Key, 5);

        //スライダーの値反映
        this.CreateNum_Sky_slider.value = CreateTargetNum_Sky;
        // The sliders must hold the counts before any step method runs, because those methods read
        // the slider value as the current count.
        this.CreateNum_Dino_slider.value = CreateTargetNum_Dino;
        this.CreateNum_Invader_slider.value = CreateTargetNum_Invader;
        this.CreateNum_Pop_slider.value = CreateTargetNum_Pop;

        //最小・最大の取得(生成数に関する)
        this.minCreateTargetNum_value_Sky = (int)CreateNum_Sky_slider.minValue;
        this.minCreateTargetNum_value_Dino = (int)CreateNum_Dino_slider.minValue;
        this.minCreateTargetNum_value_Invader = (int)CreateNum_Invader_slider.minValue;
        this.minCreateTargetNum_value_Pop = (int)CreateNum_Pop_slider.minValue;
        this.maxCreateTargetNum_value_Sky = (int)CreateNum_Sky_slider.maxValue;
        this.maxCreateTargetNum_value_Dino = (int)CreateNum_Dino_slider.maxValue;
        this.maxCreateTargetNum_value_Invader = (int)CreateNum_Invader_slider.maxValue;
        this.maxCreateTargetNum_value_Pop = (int)CreateNum_Pop_slider.maxValue;

        //テキストを反映(生成数に関する)
        CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
        // N0 shows the count without decimals, so 5 reads as "5".
        CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
        CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
        CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");

        //attention to intraction
        //保存されている値を取得
        AttensionState_str = SaveGame.Load<string>(AttensionState_Key,"StarLight");
        // The default of 0 equals the slider minimum set just below.
        AttensionStateNum = SaveGame.Load<int>(AttensionStateNum_Key,0);

        //DwellAttension
        DwellAttension = SaveGame.Load<bool>(DwellAttention_Key, false);

        //test
        DwellAttensionState_str = SaveGame.Load<string>(DwellAttensionState_Key, "StarLight");

        //画面反映
        AttentionStateNum_Slider.minValue = 0;
        // Unlike the other sliders, this range is fixed in code instead of on the widget.
        AttentionStateNum_Slider.maxValue = 3;
        // Set before the listener is added, so loading does not save the number again.
        AttentionStateNum_Slider.value = AttensionStateNum;
        AttentionStateNum_Text.text = AttensionStateNum.ToString();
        AttentionStateNum_Slider.onValueChanged.AddListener(
            delegate {
                // Fires on every value change, including those from
                // AttentionSliderValueChange_Button, Reset_of_Number and PlayerChanged.
                AttentionSliderOnValueChange();
            }
            );

        // Reset_of_Number and PlayerChanged rebuild this list with the same strings to look up
        // indices, so all three copies must stay identical.
        List<string> AttentionStateValueList = new List<string> { "StarLight", "FireWorks", "Fire", "WavePattern", "Rainbow", "Swing" };
        AttentionState_DropDown.ClearOptions();
        AttentionState_DropDown.AddOptions(AttentionStateValueList);
        // The lookup is by string, so the saved text must match an entry exactly, including case.
        AttentionState_DropDown.value = AttentionStateValueList.IndexOf(AttensionState_str);
        AttentionState_DropDown.onValueChanged.AddListener(
            delegate {
                AttentionDropDownChange();
            }
            );

        //DwellAttension
        DwellAttentionSlider.minValue = 0;
        DwellAttentionSlider.maxValue = 1;
        // Whole numbers only, so the slider works as an off/on switch with the values 0 and 1.
        DwellAttentionSlider.wholeNumbers = true;
        if (DwellAttension)
        {
            DwellAttentionSlider.value = 1.0f;
        }
        else
        {
            DwellAttentionSlider.value = 0;
        }
        // Called by hand once to set the label text and position; it also writes DwellAttension
        // back under its key.
        DwellAttentionSliderEventChange();

        //test
        List<string> Dwell_Attention_Value_List = new List<string> { "StarLight", "StarLight+Sound", "FireWorks", "FireWorks+Sound", "Fire", "Fire+Sound", "WavePattern", "WavePattern+Sound", "Swing" };
        // Nine entries, including the "+Sound" variants. Reset_of_Number and PlayerChanged rebuild
        // the same strings.
        DwellAttentionState_DropDown.ClearOptions();
        DwellAttentionState_DropDown.AddOptions(Dwell_Attention_Value_List);
        DwellAttentionState_DropDown.value = Dwell_Attention_Value_List.IndexOf(DwellAttensionState_str);
        DwellAttentionState_DropDown.onValueChanged.AddListener(
            delegate {
                // After Awake, each change saves the chosen caption.
                DwellAttentionDropDownChange();
            }
            );
    }

    //Startは値読み込み後に実行される
    void Start()
    {
        {
            //背景(初期化)
            if (BackGround_Avairable)
            {
                //背景有効
                BackGroundState_Slider.value = 1;
                // Start runs after Awake has loaded the flags, so these branches follow the saved
                // state.
                BackGroundState_txt.text = "On";

                //背景作動
                if (BackMove)
                {
                    // The move slider is set only while the background is on; with the background
                    // off it keeps whatever value it had.
                    BackGroundMove_Slider.value = 1;
                    MoveBackGroundState_txt.text = "On";
                }
                else
                {
                    BackGroundMove_Slider.value = 0;
                    MoveBackGroundState_txt.text = "Off";
                }
            }
            else
            {
                BackGroundState_Slider.value = 0;
                BackGroundState_txt.text = "Off";
            }
            // Also shows the score toggle and hands the background keys on.
            BackGroundSliderChanged();
        }


        //エンコード動画保存(初期化)
        Start_GameRecordingSetting();
    }


    /// <summary>
    /// A player switch is detected here by comparing the two numbers once per frame.
    /// </summary>
    void Update()
    {
        //オプション共通
        if (this.nowPlayerNumber != PlayerNumber)
        {
            // Logs the new player before the reload.
            Debug.Log(
                "PlayerName: " + PlayerName +
                "\nPlayerNumber: " + PlayerNumber.ToString()
                );
            // PlayerChanged updates nowPlayerNumber, so this branch runs once per switch.
            PlayerChanged();
        }

        //デバック用
        if (
            debug_BackGround_Avairable != BackGround_Avairable
            || debug_BackMove != BackMove)
        {
            Debug.Log(
                "PlayerName: " + PlayerName
                + "\nBackGround: " + BackGround_Avairable.ToString()
                + "\nBackMove: " + BackMove.ToString()
                );
            // Updating the copies limits the log to one entry per change.
            debug_BackGround_Avairable = BackGround_Avairable;
            debug_BackMove = BackMove;
        }
    }

    //オプション画面用　風船の大きさ
    public void Update_Balloon_Size_txt(int num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_balloon_size_value <= Balloon_Size_num + num && max_balloon_size_value >= Balloon_Size_num + num)
        {
            // The step is applied only when the result stays within the slider bounds captured in
            // Awake; an out-of-range step does nothing and plays no sound. With bounds 1 and 5 and
            // a size of 5, a +1 step is ignored, while -1 gives 4.
            Balloon_Size_num = Balloon_Size_num + num;
            this.balloon_size_slider.value = Balloon_Size_num;
            this.balloon_size_txt.text = Balloon_Size_num.ToString();
            // Each accepted step is saved at once under the current player's key.
            SaveGame.Save<int>(balloon_size_key, Balloon_Size_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　コリジョンサイズ
    public void Update_Collision_Size_txt(int num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_collision_size_value <= Collision_Size_num + num && max_collision_size_value >= Collision_Size_num + num)
        {
            // Same bounds check as the balloon size, with the int step added to the float value.
            Collision_Size_num = Collision_Size_num + num;
            this.collision_size_slider.value = Collision_Size_num;
            this.collision_size_txt.text = Collision_Size_num.ToString();
            SaveGame.Save<float>(collision_size_key, Collision_Size_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　Skyのぞき時間
    public void Update_Dwell_Time_Sky_txt(float num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_dwell_time_Sky_value <= Dwell_Time_Sky_num + num && max_dwell_time_Sky_value >= Dwell_Time_Sky_num + num)
        {
            // A 0.1 step from 0.5 gives 0.6, shown as "0.6s". Repeated float additions can drift
            // slightly; N1 formatting hides this in the text, but the saved value keeps it.
            Dwell_Time_Sky_num = Dwell_Time_Sky_num + num;
            this.dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
            this.dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
            SaveGame.Save<float>(dwell_time_Sky_key, Dwell_Time_Sky_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　Dinoのぞき時間
    public void Update_Dwell_Time_Dino_txt(float num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_dwell_time_Dino_value <= Dwell_Time_Dino_num + num && max_dwell_time_Dino_value >= Dwell_Time_Dino_num + num)
        {
            // Same pattern as the Sky dwell time, with the Dino bounds and key.
            Dwell_Time_Dino_num = Dwell_Time_Dino_num + num;
            this.dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
            this.dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
            SaveGame.Save<float>(dwell_time_Dino_key, Dwell_Time_Dino_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　Inavderのぞき時間
    public void Update_Dwell_Time_Invader_txt(float num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_dwell_time_Invader_value <= Dwell_Time_Invader_num + num && max_dwell_time_Invader_value >= Dwell_Time_Invader_num + num)
        {
            // Same pattern as the Sky dwell time, with the Invader bounds and key.
            Dwell_Time_Invader_num = Dwell_Time_Invader_num + num;
            this.dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
            this.dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
            //SaveGame
            SaveGame.Save<float>(dwell_time_Invader_key, Dwell_Time_Invader_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　Popのぞき時間
    public void Update_Dwell_Time_Pop_txt(float num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_dwell_time_Pop_value <= Dwell_Time_Pop_num + num && max_dwell_time_Pop_value >= Dwell_Time_Pop_num + num)
        {
            // Same pattern as the Sky dwell time, with the Pop bounds and key.
            Dwell_Time_Pop_num = Dwell_Time_Pop_num + num;
            this.dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
            this.dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
            SaveGame.Save<float>(dwell_time_Pop_key, Dwell_Time_Pop_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　Skyゲーム時間
    public void Update_Game_Time_Sky_txt(float num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_game_time_Sky_value <= GameTime_Sky_num + num && max_game_time_Sky_value >= GameTime_Sky_num + num)
        {
            // Game-time steps use the same bounds check but show no decimals: 40 plus a step of 5
            // reads "45s".
            GameTime_Sky_num = GameTime_Sky_num + num;
            this.game_time_Sky_slider.value = GameTime_Sky_num;
            this.game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
            SaveGame.Save<float>(game_time_Sky_key, GameTime_Sky_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　Dinoゲーム時間
    public void Update_Game_Time_Dino_txt(float num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_game_time_Dino_value <= GameTime_Dino_num + num && max_game_time_Dino_value >= GameTime_Dino_num + num)
        {
            // Same as the Sky game time, with the Dino bounds and key.
            GameTime_Dino_num = GameTime_Dino_num + num;
            this.game_time_Dino_slider.value = GameTime_Dino_num;
            this.game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
            SaveGame.Save<float>(game_time_Dino_key, GameTime_Dino_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　Inavderゲーム時間
    public void Update_Game_Time_Invader_txt(float num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_game_time_Invader_value <= GameTime_Invader_num + num && max_game_time_Invader_value >= GameTime_Invader_num + num)
        {
            // Same as the Sky game time, with the Invader bounds and key.
            GameTime_Invader_num = GameTime_Invader_num + num;
            this.game_time_Invader_slider.value = GameTime_Invader_num;
            this.game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
            SaveGame.Save<float>(game_time_Invader_key, GameTime_Invader_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用　Popゲーム時間
    public void Update_Game_Time_Pop_txt(float num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (min_game_time_Pop_value <= GameTime_Pop_num + num && max_game_time_Pop_value >= GameTime_Pop_num + num)
        {
            // Same as the Sky game time, with the Pop bounds and key.
            GameTime_Pop_num = GameTime_Pop_num + num;
            this.game_time_Pop_slider.value = GameTime_Pop_num;
            this.game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";
            SaveGame.Save<float>(game_time_Pop_key, GameTime_Pop_num);
            //SE
            SE.Play();
        }
    }

    //オプション画面用 Skyの的生成数
    public void Update_CreateTargetNum_Sky(int num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (minCreateTargetNum_value_Sky <= (int)CreateNum_Sky_slider.value + num && maxCreateTargetNum_value_Sky >= (int)CreateNum_Sky_slider.value + num)
        {
            // Reads the current count from the slider rather than from CreateTargetNum_Sky, then
            // writes both. With the slider at 5 and a step of -1, the count becomes 4 as long as 4
            // is not below the slider minimum.
            CreateTargetNum_Sky = (int)CreateNum_Sky_slider.value + num;
            this.CreateNum_Sky_slider.value = CreateTargetNum_Sky;
            this.CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
            //Saveする
            SaveGame.Save<int>(CreateTargetNum_Sky_Key, CreateTargetNum_Sky);
            //SE
            SE.Play();
        }
    }

    //オプション画面用 Dinoの的生成数
    public void Update_CreateTargetNum_Dino(int num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (minCreateTargetNum_value_Dino <= (int)CreateNum_Dino_slider.value + num && maxCreateTargetNum_value_Dino >= (int)CreateNum_Dino_slider.value + num)
        {
            // Same as the Sky count, using the Dino slider and bounds.
            CreateTargetNum_Dino = (int)CreateNum_Dino_slider.value + num;
            this.CreateNum_Dino_slider.value = CreateTargetNum_Dino;
            this.CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
            //Saveする
            SaveGame.Save<int>(CreateTargetNum_Dino_Key, CreateTargetNum_Dino);
            //SE
            SE.Play();
        }
    }

    //オプション画面用 Inavderの的生成数
    public void Update_CreateTargetNum_Invader(int num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (minCreateTargetNum_value_Invader <= (int)CreateNum_Invader_slider.value + num && maxCreateTargetNum_value_Invader >= (int)CreateNum_Invader_slider.value + num)
        {
            // Same as the Sky count, using the Invader slider and bounds.
            CreateTargetNum_Invader = (int)CreateNum_Invader_slider.value + num;
            this.CreateNum_Invader_slider.value = CreateTargetNum_Invader;
            this.CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
            //Saveする
            SaveGame.Save<int>(CreateTargetNum_Invader_Key, CreateTargetNum_Invader);
            //SE
            SE.Play();
        }
    }

    //オプション画面用 Popの的生成数
    public void Update_CreateTargetNum_Pop(int num)
    {
        //スライダーで設定していた上限・下限に当てはまるかどうか
        if (minCreateTargetNum_value_Pop <= (int)CreateNum_Pop_slider.value + num && maxCreateTargetNum_value_Pop >= (int)CreateNum_Pop_slider.value + num)
        {
            // Same as the Sky count, using the Pop slider and bounds.
            CreateTargetNum_Pop = (int)CreateNum_Pop_slider.value + num;
            this.CreateNum_Pop_slider.value = CreateTargetNum_Pop;
            this.CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");
            //Saveする
            SaveGame.Save<int>(CreateTargetNum_Pop_Key, CreateTargetNum_Pop);
            //SE
            SE.Play();
        }
    }


    //数値スライダーで値が変更されたとき（ゲーム時間）

    //オプション画面用 Skyのゲーム時間
    public void Update_Game_Time_Sky_txt_for_Slider(float num)
    {
        // Rounding truncates to one decimal: 12.37 becomes (int)123.7 = 123, then 12.3, and a
        // negative value truncates toward zero. This handler makes no range check.
        num = Rounding(num);
        GameTime_Sky_num = num;
        //テキスト・スライダー・保存
        this.game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
        // If truncation changed the number, assigning it moves the slider, which raises its
        // value-changed event again with the truncated value.
        this.game_time_Sky_slider.value = GameTime_Sky_num;
        SaveGame.Save<float>(game_time_Sky_key, GameTime_Sky_num);
    }

    //オプション画面用 Dinoのゲーム時間
    public void Update_Game_Time_Dino_txt_for_Slider(float num)
    {
        // Same as the Sky game-time handler, for Dino.
        num = Rounding(num);
        GameTime_Dino_num = num;
        //テキスト・スライダー・保存
        this.game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
        this.game_time_Dino_slider.value = GameTime_Dino_num;
        SaveGame.Save<float>(game_time_Dino_key, GameTime_Dino_num);
    }

    //オプション画面用 Inavderゲーム時間
    public void Update_Game_Time_Invader_txt_for_Slider(float num)
    {
        // Same as the Sky game-time handler, for Invader.
        num = Rounding(num);
        GameTime_Invader_num = num;
        //テキスト・スライダー・保存
        this.game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
        this.game_time_Invader_slider.value = GameTime_Invader_num;
        SaveGame.Save<float>(game_time_Invader_key, GameTime_Invader_num);
    }

    //オプション画面用 Popゲーム時間
    public void Update_Game_Time_Pop_txt_for_Slider(float num)
    {
        // Same as the Sky game-time handler, for Pop.
        num = Rounding(num);
        GameTime_Pop_num = num;
        //テキスト・スライダー・保存
        this.game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";
        this.game_time_Pop_slider.value = GameTime_Pop_num;
        SaveGame.Save<float>(game_time_Pop_key, GameTime_Pop_num);
    }

    //数値スライダーで値が変更されたとき(風船サイズ)
    //オプション画面用 風船サイズ
    public void Update_Balloon_Size_txt_for_Slider(int num)
    {
        // Takes the number as given, without Rounding, and shows and saves it.
        Balloon_Size_num = num;
        //テキスト・スライダー・保存
        this.balloon_size_slider.value = Balloon_Size_num;
        this.balloon_size_txt.text = Balloon_Size_num.ToString();
        SaveGame.Save<int>(balloon_size_key, Balloon_Size_num);
    }

    //数値スライダーで値が変更されたとき（コリジョンサイズ）
    //オプション画面用 コリジョンサイズ
    public void Update_Collision_Size_txt_for_Slider(int num)
    {
        // Saved as a float even though the parameter is an int.
        Collision_Size_num = num;
        //テキスト・スライダー・保存
        this.collision_size_txt.text = Collision_Size_num.ToString();
        this.collision_size_slider.value = Collision_Size_num;
        SaveGame.Save<float>(collision_size_key, Collision_Size_num);
    }

    //数値スライダーで値が変更されたとき（Skyのぞき秒数）
    //オプション画面用 Skyのぞき秒数
    public void Update_Dwell_Time_Sky_txt_for_Slider(float num)
    {
        // Truncated to one decimal before display, so 0.56 is shown and saved as 0.5.
        num = Rounding(num);
        Dwell_Time_Sky_num = num;
        //テキスト・スライダー・保存
        this.dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
        this.dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
        SaveGame.Save<float>(dwell_time_Sky_key, Dwell_Time_Sky_num);
    }

    //数値スライダーで値が変更されたとき（Dinoのぞき秒数）
    //オプション画面用 Dinoのぞき秒数
    public void Update_Dwell_Time_Dino_txt_for_Slider(float num)
    {
        // Same as the Sky dwell handler, for Dino.
        num = Rounding(num);
        Dwell_Time_Dino_num = num;
        //テキスト・スライダー・保存
        this.dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
        this.dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
        SaveGame.Save<float>(dwell_time_Dino_key, Dwell_Time_Dino_num);
    }

    //数値スライダーで値が変更されたとき（Inavderのぞき秒数）
    //オプション画面用 Inavderのぞき秒数
    public void Update_Dwell_Time_Invader_txt_for_Slider(float num)
    {
        // Same as the Sky dwell handler, for Invader.
        num = Rounding(num);
        Dwell_Time_Invader_num = num;
        //テキスト・スライダー・保存
        this.dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
        this.dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
        SaveGame.Save<float>(dwell_time_Invader_key, Dwell_Time_Invader_num);
    }

    //数値スライダーで値が変更されたとき（Popのぞき秒数）
    //オプション画面用 Popのぞき秒数
    public void Update_Dwell_Time_Pop_txt_for_Slider(float num)
    {
        // Same as the Sky dwell handler, for Pop.
        num = Rounding(num);
        Dwell_Time_Pop_num = num;
        //テキスト・スライダー・保存
        this.dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
        this.dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
        SaveGame.Save<float>(dwell_time_Pop_key, Dwell_Time_Pop_num);
    }

    //オプション画面用 Skyの的生成数
    public void Update_CreateTargetNum_Sky_for_Slider(float num)
    {
        // Truncated to one decimal and then cast to int, so 7.96 becomes 7.9 and then 7.
        num = Rounding(num);
        CreateTargetNum_Sky = (int)num;
        //テキスト・スライダー・保存
        this.CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
        this.CreateNum_Sky_slider.value = CreateTargetNum_Sky;
        SaveGame.Save<int>(CreateTargetNum_Sky_Key, CreateTargetNum_Sky);
    }

    //オプション画面用 Dinoの的生成数
    public void Update_CreateTargetNum_Dino_for_Slider(float num)
    {
        // Same as the Sky count handler, for Dino.
        num = Rounding(num);
        CreateTargetNum_Dino = (int)num;
        //テキスト・スライダー・保存
        this.CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
        this.CreateNum_Dino_slider.value = CreateTargetNum_Dino;
        SaveGame.Save<int>(CreateTargetNum_Dino_Key, CreateTargetNum_Dino);
    }

    //オプション画面用 Inavderの的生成数
    public void Update_CreateTargetNum_Invader_for_Slider(float num)
    {
        // Same as the Sky count handler, for Invader.
        num = Rounding(num);
        CreateTargetNum_Invader = (int)num;
        //テキスト・スライダー・保存
        this.CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
        this.CreateNum_Invader_slider.value = CreateTargetNum_Invader;
        SaveGame.Save<int>(CreateTargetNum_Invader_Key, CreateTargetNum_Invader);
    }

    //オプション画面用 Popの的生成数
    public void Update_CreateTargetNum_Pop_for_Slider(float num)
    {
        // Same as the Sky count handler, for Pop.
        num = Rounding(num);
        CreateTargetNum_Pop = (int)num;
        //テキスト・スライダー・保存
        this.CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");
        this.CreateNum_Pop_slider.value = CreateTargetNum_Pop;
        SaveGame.Save<int>(CreateTargetNum_Pop_Key, CreateTargetNum_Pop);
    }




    //attention to intraction
    private void AttentionSliderOnValueChange()
    {
        //Slider actionに対応した関数
        AttentionStateNum_Text.text = AttentionStateNum_Slider.value.ToString();
        // The text shows the raw slider value while the cast drops any fraction, so 2.6 would show
        // "2.6" but save 2.
        AttensionStateNum = (int)AttentionStateNum_Slider.value;
        SaveGame.Save<int>(AttensionStateNum_Key, AttensionStateNum);
    }

    /// <summary>
    /// Saves the visible caption text rather than the index, so the stored value is one of the six
    /// strings given to this dropdown.
    /// </summary>
    private void AttentionDropDownChange()
    {
        //ドロップダウンの値が変更があったら、対応した処理をするための関数

        AttensionState_str = AttentionState_DropDown.captionText.text;

        SaveGame.Save<string>(AttensionState_Key, AttensionState_str);
    }

    /// <summary>
    /// Changing the slider value fires AttentionSliderOnValueChange, which shows and saves the
    /// number; a step past 0 or 3 is clamped by the slider.
    /// </summary>
    public void AttentionSliderValueChange_Button(int value)
    {
        AttentionStateNum_Slider.value = AttentionStateNum_Slider.value + value;
        // The sound plays even when the slider was already at its limit and did not move.
        SE.Play();
    }

    //test
    private void DwellAttentionDropDownChange()
    {
        // Stores the chosen caption, such as "Fire+Sound", exactly as it is shown.
        DwellAttensionState_str = DwellAttentionState_DropDown.captionText.text;
        SaveGame.Save<string>(DwellAttensionState_Key, DwellAttensionState_str);
    }

    /// <summary>
    /// Any value other than exactly 1 counts as off. The label text and position follow the state,
    /// and the state is saved on every call.
    /// </summary>
    public void DwellAttentionSliderEventChange()
    {
        //Slider Event Triggerに対応した関数

        if(DwellAttentionSlider.value == 1)
        {
            DwellAttension = true;
            // Takes the first Text found on the slider or in its children, so the label must be
            // that first Text.
            Text SliderState_txt = DwellAttentionSlider.GetComponentInChildren<Text>();
            SliderState_txt.text = "On";
            SliderState_txt.transform.localPosition = this.onPos;
        }
        else
        {
            DwellAttension = false;
            Text SliderState_txt = DwellAttentionSlider.GetComponentInChildren<Text>();
            SliderState_txt.text = "Off";
            SliderState_txt.transform.localPosition = this.offPos;
        }
        // Saved on every call, including the calls made by hand from Awake, Reset_of_Number and
        // PlayerChanged.
        SaveGame.Save<bool>(DwellAttention_Key, DwellAttension);
    }


    /// <summary>
    /// Stores the caption text as Beta_Mode, so only the list entries can be chosen here.
    /// </summary>
    private void AttentionToIntractionDropDownChange()
    {
        // Besides user picks, the dropdown value assignments in Reset_of_Number and PlayerChanged
        // also arrive here when they change the index, and save under the current
        // balloon_Mode_Key.
        Beta_Mode = AttentionToIntraction_DropDown.captionText.text;
        SaveGame.Save<string>(balloon_Mode_Key, Beta_Mode);
    }

    //小数第1位未満を切り捨てる関数
    private float Rounding(float num)
    {
        //小数第2位以下の値を除く
        return (int)(num * 10) / 10.0f;
    }

    //値をリセットする関数
    public void Reset_of_Number()
    {
        //値をリセットする（数値部分）
        Balloon_Size_num = 1;
        // Values are reset in memory first, then shown in the texts, then put on the sliders, and
        // finally saved.
        Collision_Size_num = 1;
        // Reset dwell times are 1 second, not the 0.5 used when nothing is saved.
        Dwell_Time_Sky_num = 1;
        Dwell_Time_Dino_num = 1;
        Dwell_Time_Invader_num = 1;
        Dwell_Time_Pop_num = 1;
        GameTime_Sky_num = 40;
        GameTime_Dino_num = 40;
        GameTime_Invader_num = 40;
        GameTime_Pop_num = 40;
        CreateTargetNum_Sky = 5;
        CreateTargetNum_Dino = 5;
        CreateTargetNum_Invader = 5;
        CreateTargetNum_Pop = 5;
        // TargetType is set to 0 here and again further down, where it is also saved.
        TargetType = 0;


        //テキストに反映
        this.balloon_size_txt.text = Balloon_Size_num.ToString();
        this.collision_size_txt.text = Collision_Size_num.ToString();
        this.dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
        this.dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
        this.dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
        this.dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
        this.game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
        this.game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
        this.game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
        this.game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";
        //生成数
        CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
        CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
        CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
        CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");

        //スライダー
        this.balloon_size_slider.value = Balloon_Size_num;
        // The count sliders must be reset too, because the step methods read them as the current
        // counts.
        this.collision_size_slider.value = Collision_Size_num;
        this.dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
        this.dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
        this.dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
        this.dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
        this.game_time_Sky_slider.value = GameTime_Sky_num;
        this.game_time_Dino_slider.value = GameTime_Dino_num;
        this.game_time_Invader_slider.value = GameTime_Invader_num;
        this.game_time_Pop_slider.value = GameTime_Pop_num;
        CreateNum_Sky_slider.value = CreateTargetNum_Sky;
        CreateNum_Dino_slider.value = CreateTargetNum_Dino;
        CreateNum_Invader_slider.value = CreateTargetNum_Invader;
        CreateNum_Pop_slider.value = CreateTargetNum_Pop;

        //値をリセットする（PlayerName付き）
        SaveGame.Save<int>(balloon_size_key, Balloon_Size_num);
        // Writes the reset values under the current player's keys and leaves other players' saves
        // as they are.
        SaveGame.Save<float>(collision_size_key, Collision_Size_num);
        SaveGame.Save<float>(dwell_time_Sky_key, Dwell_Time_Sky_num);
        SaveGame.Save<float>(dwell_time_Dino_key, Dwell_Time_Dino_num);
        SaveGame.Save<float>(dwell_time_Invader_key, Dwell_Time_Invader_num);
        SaveGame.Save<float>(dwell_time_Pop_key, Dwell_Time_Pop_num);
        SaveGame.Save<float>(game_time_Sky_key, GameTime_Sky_num);
        SaveGame.Save<float>(game_time_Dino_key, GameTime_Dino_num);
        SaveGame.Save<float>(game_time_Invader_key, GameTime_Invader_num);
        SaveGame.Save<float>(game_time_Pop_key, GameTime_Pop_num);
        SaveGame.Save<int>(CreateTargetNum_Sky_Key, CreateTargetNum_Sky);
        SaveGame.Save<int>(CreateTargetNum_Dino_Key, CreateTargetNum_Dino);
        SaveGame.Save<int>(CreateTargetNum_Invader_Key, CreateTargetNum_Invader);
        SaveGame.Save<int>(CreateTargetNum_Pop_Key, CreateTargetNum_Pop);

        //風船の動作・モードをExplosionに戻す
        Beta_Mode = "Explosion";
        SaveGame.Save<string>(balloon_Mode_Key, Beta_Mode);
        // "Explosion" is in BalloonModeList, so IndexOf finds it; if the index changes, the
        // dropdown handler saves the same caption again.
        AttentionToIntraction_DropDown.value = BalloonModeList.IndexOf(Beta_Mode);
        // Raised together with the other change flags below.
        ValueChanged_for_BalloonMode = true;

        //交流要素の値をリセットする
        //移動モード
        TargetMove_str = "Flow";
        // PuyoRotateMode_str is not reset along with the other modes.
        SaveGame.Save<string>(TargetMovement_Key, "Flow");

        //風船消滅モード
        BalloonAppearanceMode = 0;
        SaveGame.Save<int>(BalloonAppearanceMode_Key, 0);
        ValueChanged_for_Appearance = true;
        //的種類
        TargetType = 0;
        SaveGame.Save<int>(TargetType_Key, 0);
        ValueChanged_for_TargetType = true;


        //背景有効/無効の値をリセットする
        BackGround_Avairable = true;
        // The background is switched back on and its motion off; the call to
        // BackGroundSliderChanged below redraws both.
        SaveGame.Save<bool>(backGround_Key, true);
        
        //背景動作有効/無効の値をリセットする
        BackMove = false;
        SaveGame.Save<bool>(backmove_Key, false);

        //シューター表示
        ShooterEnabled = true;
        SaveGame.Save<bool>(ShooterEnabled_Key, true);
        ValueChanged_for_ShooterEnabled = true;

        //スコア表示
        TextEnabled = true;
        SaveGame.Save<bool>(TextEnabled_Key, true);
        ValueChanged_for_TextEnabled = true;

        //背景(テキスト部分)の変更
        BackGroundSliderChanged();

        //attentionState
        //保存をリセット
        AttensionState_str = "StarLight";
        // The attention state goes back to "StarLight" with a count of 0.
        SaveGame.Save<string>(AttensionState_Key, "StarLight");
        AttensionStateNum = 0;
        SaveGame.Save<int>(AttensionStateNum_Key, 0);

        //画面反映
        AttentionStateNum_Slider.value = AttensionStateNum;
        AttentionStateNum_Text.text = AttensionStateNum.ToString();
        // Same six entries as in Awake, used here only to look up the index.
        List<string> AttentionStateValueList = new List<string> { "StarLight", "FireWorks", "Fire", "WavePattern", "Rainbow", "Swing" };
        AttentionState_DropDown.value = AttentionStateValueList.IndexOf(AttensionState_str);

        //DwellAttention
        DwellAttension = false;
        // DwellAttension is set to false before the slider code below, so the else branch always
        // runs.
        SaveGame.Save<bool>(DwellAttention_Key, false);

        //test
        //保存をリセット
        DwellAttensionState_str = "StarLight";
        SaveGame.Save<string>(DwellAttensionState_Key, "StarLight");

        //画面反映
        if (DwellAttension)
        {
            DwellAttentionSlider.value = 1.0f;
        }
        else
        {
            DwellAttentionSlider.value = 0;
        }
        // Redraws the label as Off and saves false a second time.
        DwellAttentionSliderEventChange();
        List<string> Dwell_Attention_Value_List = new List<string> { "StarLight", "StarLight+Sound", "FireWorks", "FireWorks+Sound", "Fire", "Fire+Sound", "WavePattern", "WavePattern+Sound", "Swing" };
        // "StarLight" is in this list, so the lookup finds index 0.
        DwellAttentionState_DropDown.value = Dwell_Attention_Value_List.IndexOf(DwellAttensionState_str);
        
        //SE
        SE.Play();
    }

    //プレイヤー名が変わったら、対応した値を取って来るようにする
    public void PlayerChanged()
    {
        //保存キーの作成

        //風船の大きさ
        this.balloon_size_key = "Balloon_Size" + PlayerName;
        //コリジョンサイズ
        this.collision_size_key = "collision_Size" + PlayerName;
        //Skyのぞき時間
        this.dwell_time_Sky_key = "Dwell_Time_Sky" + PlayerName;
        //Dinoのぞき時間
        this.dwell_time_Dino_key = "Dwell_Time_Dino" + PlayerName;
        //Inavderのぞき時間
        this.dwell_time_Invader_key = "Dwell_Time_Invader" + PlayerName;
        //Popのぞき時間
        this.dwell_time_Pop_key = "Dwell_Time_Pop" + PlayerName;
        //動作モード保存Key
        this.balloon_Mode_Key = "Balloon_Mode" + PlayerName;
        //背景有効/無効保存用Key
        this.backGround_Key = "BackGround" + PlayerName;
        //背景動作有効/無効保存用Key
        this.backmove_Key = "BackMove" + PlayerName;
        //風船消滅モード保存Key
        BalloonAppearanceMode_Key = "Appearance" + PlayerName;
        //スコア表示状態保存key
        TextEnabled_Key = "TextEnabled" + PlayerName;
        //シューター表示状態保存key
        ShooterEnabled_Key = "ShooterEnabled" + PlayerName;
        //的種類保存key
        TargetType_Key = "TargetType" + PlayerName;
        //Skyゲーム時間
        this.game_time_Sky_key = "GameTime_Sky" + PlayerName;
        //Dinoゲーム時間
        this.game_time_Dino_key = "GameTime_Dino" + PlayerName;
        //Inavderゲーム時間
        this.game_time_Invader_key = "GameTime_Invader" + PlayerName;
        //Popゲーム時間
        this.game_time_Pop_key = "GameTime_Pop" + PlayerName;
        //対象移動保存key
        TargetMovement_Key = "targetMovement" + PlayerName;
        //血管ぷよ回転モード保存key
        PuyoRotateMode_Key = "PuyoRotateMode" + PlayerName;
        //生成数に関する保存Key
        CreateTargetNum_Sky_Key = "CreateTargetNum_Sky" + PlayerName;
        // Every key is rebuilt from the new PlayerName before any load, so the loads below read
        // the new player's saves.
        CreateTargetNum_Dino_Key = "CreateTargetNum_Dino" + PlayerName;
        CreateTargetNum_Invader_Key = "CreateTargetNum_Invader" + PlayerName;
        CreateTargetNum_Pop_Key = "CreateTargetNum_Pop" + PlayerName;

        //プレイヤーネームの情報を除いた保存されている値の取得
        Balloon_Size_num = SaveGame.Load<int>(balloon_size_key, 1);
        Collision_Size_num = SaveGame.Load<int>(collision_size_key, 1);
        Dwell_Time_Sky_num = SaveGame.Load<float>(dwell_time_Sky_key, 0.5f);
        Dwell_Time_Dino_num = SaveGame.Load<float>(dwell_time_Dino_key, 0.5f);
        Dwell_Time_Invader_num = SaveGame.Load<float>(dwell_time_Invader_key, 0.5f);
        Dwell_Time_Pop_num = SaveGame.Load<float>(dwell_time_Pop_key, 0.5f);
        GameTime_Sky_num = SaveGame.Load<float>(game_time_Sky_key, 40);
        GameTime_Dino_num = SaveGame.Load<float>(game_time_Dino_key, 40);
        GameTime_Invader_num = SaveGame.Load<float>(game_time_Invader_key, 40);
        GameTime_Pop_num = SaveGame.Load<float>(game_time_Pop_key, 40);
        CreateTargetNum_Pop = SaveGame.Load<int>(CreateTargetNum_Pop_Key, 5);
        CreateTargetNum_Sky = SaveGame.Load<int>(CreateTargetNum_Sky_Key, 5);
        CreateTargetNum_Dino = SaveGame.Load<int>(CreateTargetNum_Dino_Key, 5);
        CreateTargetNum_Invader = SaveGame.Load<int>(CreateTargetNum_Invader_Key, 5);

        //風船の動作するモードの取得
        Beta_Mode = SaveGame.Load<string>(balloon_Mode_Key, "Explosion");
        // Checked and shown as in Awake.
        if (!BalloonModeList.Contains(Beta_Mode))
        {
            // An unknown saved mode is replaced with "Explosion" and saved, as in Awake.
            SaveGame.Save<string>(balloon_Mode_Key, "Explosion");
            Beta_Mode = "Explosion";
        }
        // A changed index fires AttentionToIntractionDropDownChange, which saves under the key
        // rebuilt above.
        AttentionToIntraction_DropDown.value = BalloonModeList.IndexOf(Beta_Mode);

        //背景有効/無効の取得
        BackGround_Avairable = SaveGame.Load<bool>(backGround_Key, true);

        //風船消滅モード
        BalloonAppearanceMode = SaveGame.Load<int>(BalloonAppearanceMode_Key, 0);
        //スコア表示
        TextEnabled = SaveGame.Load<bool>(TextEnabled_Key, true);
        //シューター表示
        ShooterEnabled = SaveGame.Load<bool>(ShooterEnabled_Key, true);
        //対象移動
        TargetMove_str = SaveGame.Load<string>(TargetMovement_Key, "Flow");
        //血管ぷよ回転モード
        PuyoRotateMode_str = SaveGame.Load<string>(PuyoRotateMode_Key, "Turn");
        //的種類
        TargetType = SaveGame.Load<int>(TargetType_Key, 0);

        //背景動作有効/無効
        BackMove = SaveGame.Load<bool>(backmove_Key, false);


        //テキスト部分の変更
        //風船の大きさ
        this.balloon_size_txt.text = Balloon_Size_num.ToString();
        //コリジョンサイズ
        this.collision_size_txt.text = Collision_Size_num.ToString();
        //Skyのぞき時間
        this.dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
        //Dinoのぞき時間
        this.dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
        //Inavderのぞき時間
        this.dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
        //Popのぞき時間
        this.dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
        //Skyゲーム時間
        this.game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
        //Dinoゲーム時間
        this.game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
        //Inavderゲーム時間
        this.game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
        //Popゲーム時間
        this.game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";

        //生成数
        this.CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
        this.CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
        this.CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
        this.CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");
        //スライダー
        this.balloon_size_slider.value = Balloon_Size_num;
        // The sliders are reset from the reloaded values so that the step methods see the new
        // player's counts and bounds checks.
        this.collision_size_slider.value = Collision_Size_num;
        this.dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
        this.dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
        this.dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
        this.dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
        this.game_time_Sky_slider.value = GameTime_Sky_num;
        this.game_time_Dino_slider.value = GameTime_Dino_num;
        this.game_time_Invader_slider.value = GameTime_Invader_num;
        this.game_time_Pop_slider.value = GameTime_Pop_num;
        //生成数
        this.CreateNum_Sky_slider.value = CreateTargetNum_Sky;
        this.CreateNum_Dino_slider.value = CreateTargetNum_Dino;
        this.CreateNum_Invader_slider.value = CreateTargetNum_Invader;
        this.CreateNum_Pop_slider.value = CreateTargetNum_Pop;

        //プレイヤー名・プレイヤー番号の保存
        SaveGame.Save<string>(lastPlayerName_Key, PlayerName);
        SaveGame.Save<string>(lastPlayerName_for_Display_Key, PlayerName_for_Display);
        SaveGame.Save<int>(lastPlayerNumber_Key, PlayerNumber);

        //ValueChanged_for_BalloonModeをONにする
        ValueChanged_for_BalloonMode = true;
        // Raised here, though neither the lock-on nor the BGM setting is reloaded in this method.
        ValueChanged_for_LockOnSE = true;
        ValueChanged_for_BGM = true;
        //風船消滅モード
        ValueChanged_for_Appearance = true;
        //スコア表示
        ValueChanged_for_TextEnabled = true;
        //シューター表示
        ValueChanged_for_ShooterEnabled = true;
        //的種類
        ValueChanged_for_TargetType = true;

        //背景(テキスト部分)の変更
        BackGroundSliderChanged();
        //Beta_Modeに反映
        Balloon_Mode_Btn.balloon_Mode_Key = balloon_Mode_Key;

        // Updated only after the reload, so Update stops calling this method from the next frame
        // on.
        this.nowPlayerNumber = PlayerNumber;

        //attention to intraction
        //保存キーの作成
        Option_Manager.AttensionState_Key = "AttentionState" + PlayerName;
        // The attention keys are rebuilt after the background and mode handling above and before
        // their values are loaded.
        Option_Manager.AttensionStateNum_Key = "AttentionState_Num" + PlayerName;
        Option_Manager.DwellAttention_Key = "DwellAttention" + PlayerName;

        //test
        Option_Manager.DwellAttensionState_Key = "DwellAttentionState" + PlayerName;

        // Same defaults as in Awake.
        AttensionState_str = SaveGame.Load<string>(AttensionState_Key, "StarLight");
        AttensionStateNum = SaveGame.Load<int>(AttensionStateNum_Key, 0);
        DwellAttension = SaveGame.Load<bool>(DwellAttention_Key, false);

        //test
        DwellAttensionState_str = SaveGame.Load<string>(DwellAttensionState_Key, "StarLight");

        //画面反映
        AttentionStateNum_Slider.value = AttensionStateNum;
        // If the number changed, setting the slider fires AttentionSliderOnValueChange, which
        // saves the number under the new key.
        AttentionStateNum_Text.text = AttensionStateNum.ToString();
        List<string> AttentionStateValueList = new List<string> { "StarLight", "FireWorks", "Fire", "WavePattern", "Rainbow", "Swing" };
        // Uses the same six-entry list as Awake for the index lookup.
        AttentionState_DropDown.value = AttentionStateValueList.IndexOf(AttensionState_str);

        //test
        {
            if (DwellAttension)
            {
                DwellAttentionSlider.value = 1.0f;
            }
            else
            {
                DwellAttentionSlider.value = 0;
            }
            // Also saves DwellAttension back under the new key.
            DwellAttentionSliderEventChange();
            List<string> Dwell_Attention_Value_List = new List<string> { "StarLight", "StarLight+Sound", "FireWorks", "FireWorks+Sound", "Fire", "Fire+Sound", "WavePattern", "WavePattern+Sound", "Swing" };
            // Uses the same nine-entry list as Awake for the index lookup.
            DwellAttentionState_DropDown.value = Dwell_Attention_Value_List.IndexOf(DwellAttensionState_str);
        }


        //エンコード動画保存(プレイヤー名切り替え時の変更)
        Start_GameRecordingSetting();
    }

    /// <summary>
    /// Only redraws widgets and hands the keys on; it saves nothing and uses BackGround_Avairable,
    /// BackMove and TextEnabled as they currently stand.
    /// </summary>
    void BackGroundSliderChanged()
    {
        //保存キーの代入
        BackGroundSlider_Manager.background_Key = backGround_Key;
        // Copied on every call so that BackGroundSlider_Manager follows the current player's keys.
        BackGroundSlider_Manager.backmove_Key = backmove_Key;

        //テキスト部分の変更
        //背景
        if (BackGround_Avairable)
        {
            this.BackGroundState_Slider.value = 1;
            //テキスト
            this.BackGroundState_txt.text = "On";
            this.BackGroundState_txt.transform.localPosition = this.onPos;
            // The motion control appears only while the background is on.
            this.BackMoveBtn.SetActive(true);

            //背景動作
            if (BackMove)
            {
                // Each On/Off label gets the matching position along with its text.
                this.BackGroundMove_Slider.value = 1;
                //テキスト
                this.MoveBackGroundState_txt.text = "On";
                this.MoveBackGroundState_txt.transform.localPosition = this.onPos;
            }
            else
            {
                this.BackGroundMove_Slider.value = 0;
                //テキスト
                this.MoveBackGroundState_txt.text = "Off";
                this.MoveBackGroundState_txt.transform.localPosition = this.offPos;
            }
        }
        else
        {
            this.BackGroundState_Slider.value = 0;
            // With the background off, the motion slider and its text are not touched, only the
            // motion button is hidden.
            this.BackMoveBtn.SetActive(false);
            //テキスト
            this.BackGroundState_txt.text = "Off";
            this.BackGroundState_txt.transform.localPosition = this.offPos;
        }

        // The score toggle is redrawn here as well, from TextEnabled.
        if (TextEnabled)
        {
            TextEnabled_Slider.value = 1;
            TextState_txt.text = "On";
            TextState_txt.transform.localPosition = this.onPos;
        }
        else
        {
            TextEnabled_Slider.value = 0;
            TextState_txt.text = "Off";
            TextState_txt.transform.localPosition = this.offPos;
        }
    }

    //プレイヤー名が変わったとき、エンコード動画保存の行動状態を変更する
    public void Start_GameRecordingSetting()
    {
        // Copies the static recording flag into the toggle; assigning isOn fires the toggle's
        // change event when the value differs.
        video_toggle.isOn = AudioCreateAndMakeMovie.use_recording_flag;
    }

    public void Change_GameRecordingSetting(int num)
    {
    }

    //エンコード動画保存用のトグルボックののON,OFFを切り替えるときに使用
    public void Change_GameRecording()
    {
        // Writes the toggle state into AudioCreateAndMakeMovie.use_recording_flag, the same flag
        // that Start_GameRecordingSetting reads.
        AudioCreateAndMakeMovie.use_recording_flag = video_toggle.isOn;
    }
}
