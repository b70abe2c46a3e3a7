/*
 * Puts looping "attention" effects on randomly chosen targets once enough targets are registered,
 * plays a dwell effect when a target's child is hit, and spawns an end effect at a given position.
 * Awake and Start copy inspector references into static fields so the static methods called from
 * other classes can use them, and Start maps Option_Manager strings to indices into the prefab and
 * audio arrays. Before the game starts, each AddTargetObject call runs GameStartChecker; once the
 * level's threshold is reached, CreateLoopIntractionObject_First snapshots obj_list into
 * obj_list_copy and marks the first targets. After that, new targets join obj_list_copy and refill
 * missing marks, RemoveTargetObject drops targets from all three lists, and coroutines are started
 * through the stored MonoBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntractionManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] intraction_prefab_objs;
    [SerializeField]
    private AudioClip[] intraction_audio;
    [SerializeField]
    private AudioSource sf_intraction_audiosource;
    [SerializeField]
    private Material sf_gaming_material;

    [SerializeField]
    private AudioSource sf_at_the_end_intraction_audiosource;

    /// <summary>
    /// The position of each name is the index used for prefabs and clips, e.g. "Fire" gives index
    /// 2.
    /// </summary>
    List<string> intraction_list = new List<string>(){"StarLight", "FireWorks", "Fire", "WavePattern" };
    static int attention_intraction_num;
    static int dwellattention_intraction_num;
    static int at_the_end_intraction_num;
    static GameObject[] s_intraction_prefab_objs;

    /// <summary>
    /// obj_list holds every registered target, obj_list_copy holds targets still free to be marked,
    /// and attention_obj_list holds marked ones, so a target moves from the copy to the attention
    /// list when marked.
    /// </summary>
    static List<GameObject> obj_list;
    /// <summary>
    /// Stays null until CreateLoopIntractionObject_First runs, which is why RemoveTargetObject
    /// guards its use with a try/catch.
    /// </summary>
    static List<GameObject> obj_list_copy;
    static List<GameObject> attention_obj_list;
    /// <summary>
    /// False until the first attention effects are placed; it switches AddTargetObject from start
    /// checking to refilling marks.
    /// </summary>
    static bool attentionobj_flag;
    /// <summary>
    /// Set when a marked target is removed and the mark count drops below AttensionStateNum, and
    /// cleared after AddTargetObject adds a mark.
    /// </summary>
    static bool newobj_flag;
    static AudioSource intraction_audiosource;
    static AudioSource at_the_end_intraction_audiosource;

    static Material gaming_material;
    /// <summary>
    /// Static methods cannot start coroutines themselves, so they run them on this instance.
    /// </summary>
    static MonoBehaviour mono;

    private void Awake()
    {
        intraction_audiosource = sf_intraction_audiosource;
        gaming_material = sf_gaming_material;

        mono = this;

        // Resetting the flag and lists here makes a reloaded scene start with no registered or
        // marked targets.
        attentionobj_flag = false;
        obj_list = new List<GameObject>();
        attention_obj_list = new List<GameObject>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // IndexOf returns -1 for a name not in the list, and the next line falls back to index 0.
        attention_intraction_num = intraction_list.IndexOf(Option_Manager.AttensionState_str);
        if (attention_intraction_num == -1) attention_intraction_num = 0;

        string DwellState = Option_Manager.DwellAttensionState_str;
        // A setting such as "Fire+Sound" enables the audio source and is cut at '+' to "Fire",
        // index 2; without "Sound" the string is looked up as is.
        if (DwellState.Contains("Sound"))
        {
            intraction_audiosource.enabled = true;
            DwellState = DwellState.Split('+')[0];
        }
        else intraction_audiosource.enabled = false;

        dwellattention_intraction_num = intraction_list.IndexOf(DwellState);
        if (dwellattention_intraction_num == -1) dwellattention_intraction_num = 0;
        Debug.Log("Attention_str:" + Option_Manager.AttensionState_str);
        Debug.Log("DwellAttention_str:" + Option_Manager.DwellAttensionState_str);

        s_intraction_prefab_objs = intraction_prefab_objs;
        if (intraction_audiosource.enabled)
        {
            // The clip uses the same index as the dwell prefab, so the sound matches the effect.
            intraction_audiosource.clip = intraction_audio[dwellattention_intraction_num];
        }    
        at_the_end_intraction_audiosource = sf_at_the_end_intraction_audiosource;
        // Any other Beta_Mode is read as an effect name and must be in intraction_list for its
        // prefab and clip index to be valid; for Expansion or Explosion the end index and clip are
        // left as they were.
        if (Option_Manager.Beta_Mode != "Expansion" && Option_Manager.Beta_Mode != "Explosion")
        {
            at_the_end_intraction_num = intraction_list.IndexOf(Option_Manager.Beta_Mode);
            at_the_end_intraction_audiosource.clip = intraction_audio[at_the_end_intraction_num];
        }
    }

    /// <summary>
    /// Each level compares the target count with its own threshold, and a level name not listed
    /// does nothing.
    /// </summary>
    static void GameStartChecker() {        
        switch (Manager.Game_level) {
            case "Easy":
                if (Manager.target_count >= Option_Manager.CreateTargetNum_Sky) {
                    Debug.Log("Max");                    
                    CreateLoopIntractionObject_First();
                }
            break;
            case "Practice":
                if (Manager.target_count >= Option_Manager.CreateTargetNum_Pop)
                {
                    Debug.Log("Max");                    
                    CreateLoopIntractionObject_First();
                }

                break;
            case "Hard":
                if (Manager.target_count >= Option_Manager.CreateTargetNum_Invader)
                {
                    Debug.Log("Max");                    
                    CreateLoopIntractionObject_First();
                }

                break;
            case "Normal":
                if (Manager.target_count >= Option_Manager.CreateTargetNum_Dino)
                {
                    Debug.Log("Max");                    
                    CreateLoopIntractionObject_First();
                }

                break;
        }
    }

    /// <summary>
    /// Initializationによって生成されたTargetPrefabのインスタンスをリストに格納
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static IEnumerator AddTargetObject(GameObject obj) {
        // Adding first means the new target is included if this call triggers the start snapshot.
        obj_list.Add(obj);        
                
        if (attentionobj_flag == true){ //ゲームが開始した状態
            // This is an iterator, so the body only runs when started as a coroutine; after the
            // half-second wait the refill picks a random free target, not necessarily this one.
            obj_list_copy.Add(obj);            

            //新しく生成したオブジェクトにAttentionObjectが乗っていない時、AttentionObjectを乗せる
            yield return new WaitForSeconds(0.5f);
            if (attention_obj_list.Count < Option_Manager.AttensionStateNum)
            {
                Debug.Log("NewObjCreate");
                CreateLoopIntractionObject();
                newobj_flag = false;
            }
        }
        else GameStartChecker();       
    }

    public static void RemoveTargetObject(GameObject obj) {
        obj_list.Remove(obj);
        try
        {
            // obj_list_copy is null before the game starts; the catch logs that case and
            // continues.
            if (obj_list_copy.Contains(obj)) obj_list_copy.Remove(obj);
        }
        catch (System.NullReferenceException e) {
            Debug.Log(e);
        }
        if (attention_obj_list.Contains(obj)) attention_obj_list.Remove(obj);

        Debug.Log("attention_obj_list.Count: " + attention_obj_list.Count);
        // For example, with AttensionStateNum 3 and three marks, removing a marked target leaves
        // 2, so the next AddTargetObject places a new mark.
        if (attentionobj_flag == true && attention_obj_list.Count < Option_Manager.AttensionStateNum) {
            //AttentionObjectを乗せていないオブジェクトが存在する時フラグを立てる
            newobj_flag = true;
        }
    }
    
    /// <summary>
    /// 開始時にフラグを立てAttentionObjectを生成
    /// </summary>
    public static void CreateLoopIntractionObject_First()
    {
        Debug.Log("GameStart!");        
        // The snapshot is the pool of free targets; each placed mark removes one entry from it.
        obj_list_copy = new List<GameObject>(obj_list);    //最初に生成したオブジェクトをコピー

        int attentionStateNum = Option_Manager.AttensionStateNum;

        //生成されたオブジェクトの数がAttentionStateNumの設定値より小さい場合そちらを優先する
        if (attentionStateNum > Manager.target_count) attentionStateNum = Manager.target_count;

        Debug.Log("AttensionStateNumber: " + attentionStateNum);
        // Returning here leaves attentionobj_flag false, so the next registration runs
        // GameStartChecker and this method again.
        if (attentionStateNum == 0) return;

        if (attention_intraction_num == -1) return;
        // Each call removes its chosen target from obj_list_copy, so the marks land on different
        // targets.
        for (int i = 0; i < attentionStateNum; i++)
        {
            CreateLoopIntractionObject();
        }
        attentionobj_flag = true;
    }


    /// <summary>
    /// 開始前と開始時のリストからそれぞれランダムに取り出しAttentionのプレハブを乗せる
    /// </summary>
    static void CreateLoopIntractionObject() {
            Debug.Log("obj_list_copy.Count: " + obj_list_copy.Count);
            // Random.Range with int arguments excludes the maximum, so any free target can be
            // chosen; the list must not be empty.
            GameObject obj = obj_list_copy[Random.Range(0, obj_list_copy.Count)];
            Debug.Log("Attention_str:" + Option_Manager.AttensionState_str);
            
            GameObject intraction_obj_copy = Instantiate(s_intraction_prefab_objs[attention_intraction_num], obj.transform.position, obj.transform.rotation);
            intraction_obj_copy.GetComponent<ParticleSystem>().loop = true;
            // With worldPositionStays true, the effect keeps the target's position and rotation
            // given to Instantiate, so it sits on the target.
            intraction_obj_copy.transform.SetParent(obj.transform, true);

            // Rainbow and Swing animate the target itself, and the particle effect is destroyed;
            // both can apply if the setting names both.
            if (Option_Manager.AttensionState_str.Contains("Rainbow")){
                MeshRenderer mr = obj.GetComponentInChildren<MeshRenderer>();
                Material[] mat = mr.materials;
                Material thismat = new Material(mat[0]);
                int matchild_num = 0;

                // A renderer with one material animates slot 0, and one with two animates slot 1;
                // the copy is assigned back through mr.materials so the coroutine changes this
                // renderer's color.
                if (mat.Length == 1)mat[0] = thismat;
                else if(mat.Length == 2){
                    thismat = new Material(mat[1]);
                    matchild_num = 1;
                    mat[1] = thismat;
                }
                mr.materials = mat;

                
                // loop is true, so the color cycles until the target is destroyed.
                IEnumerator coroutine = DreamColorIntraction(obj, true, thismat, mr, matchild_num);
                mono.StartCoroutine(coroutine);
                
                Debug.Log("mat.Length" + mat.Length);
                Destroy(intraction_obj_copy);
            }
            if (Option_Manager.AttensionState_str.Contains("Swing"))
            {
                IEnumerator coroutine = ThinkingIntraction_Position(obj, true);
                mono.StartCoroutine(coroutine);
                Destroy(intraction_obj_copy);
            }
            obj_list_copy.Remove(obj);
            attention_obj_list.Add(obj);
    }

    /// <summary>
    /// Attentionの状態にない時当たり判定が起きた時Dwellは有効だがAttentionは無効な状態となり、このメソッドによりランダムにイベントが起こる(デフォルトは無し)
    /// </summary>
    /// <param name="obj">マージンのオブジェクト</param>
    public static void CreateIntractionObject(GameObject obj) {
        // obj is a child of the target; Swing and Rainbow act on its parent, while other effects
        // attach to obj itself.
        if (dwellattention_intraction_num == -1) return;
        if (Option_Manager.DwellAttension == true)
        {
            if (Option_Manager.DwellAttensionState_str.Contains("Swing"))
            {
                Debug.Log("obj_name:" + obj.transform.parent.name);
                // Run without looping, so the swing stops after six peaks.
                IEnumerator coroutine = ThinkingIntraction_Position(obj.transform.parent.gameObject, false);
                mono.StartCoroutine(coroutine);
            }
            else if (Option_Manager.DwellAttensionState_str.Contains("Rainbow"))
            {
                MeshRenderer mr = obj.transform.parent.gameObject.GetComponentInChildren<MeshRenderer>();
                Material[] mat = mr.materials;
                Material thismat = new Material(mat[0]);
                int matchild_num = 0;

                if (mat.Length == 1) mat[0] = thismat;
                else if (mat.Length == 2)
                {
                    thismat = new Material(mat[1]);
                    matchild_num = 1;
                    mat[1] = thismat;
                }
                mr.materials = mat;

                // Run without looping, so one three-second color cycle plays and the original
                // color is restored.
                IEnumerator coroutine = DreamColorIntraction(obj.transform.parent.gameObject, false, thismat, mr, matchild_num);
                mono.StartCoroutine(coroutine);

                Debug.Log("mat.Length" + mat.Length);                
            }
            else
            {                
                // The prefab is parented to obj with worldPositionStays true, so it stays where it
                // was spawned on obj and moves with it.
                GameObject intraction_obj_copy = Instantiate(s_intraction_prefab_objs[dwellattention_intraction_num], obj.transform.position, obj.transform.rotation);   //prehapsファイルを読み込むとき"s_"がつかないと何故か生成出来ない
                intraction_obj_copy.transform.SetParent(obj.transform, true);
                intraction_audiosource.PlayOneShot(intraction_audiosource.clip);

            }
        }
    }
   
    /// <summary>
    /// 疲労ゲージが満期になった時にTargetの下にイベント用のプレハブを生成する
    /// </summary>
    /// <param name="pos">プレハブを生成する座標</param>
    /// <returns>HeatMapへ記録するためにTargetの子要素に乗せたプレハブのオブジェクトを返す</returns>
    public static GameObject CreateIntractionObject_AtTheEnd(Vector3 pos)
    {        
        // The empty object anchors the effect at pos; with worldPositionStays false the prefab's
        // own local position and rotation are kept relative to it.
        GameObject empty_obj = new GameObject("empty_obj");        
        empty_obj.transform.position = pos;

        GameObject intraction_obj = Instantiate(s_intraction_prefab_objs[at_the_end_intraction_num]);
        intraction_obj.transform.SetParent(empty_obj.transform, false);        
        at_the_end_intraction_audiosource.PlayOneShot(at_the_end_intraction_audiosource.clip);
        
        // Returns the effect itself rather than its empty parent.
        return intraction_obj;
    }

    /// <summary>
    /// オブジェクトを揺らすのではなく回転させる
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="loop"></param>
    /// <returns></returns>
    static IEnumerator ThinkingIntraction_Rotate(GameObject obj, bool loop)
    {
        float maxtime = 0.6f;
        float amp = 45;
        Vector3 obj_angles = obj.transform.eulerAngles;

        // Each axis sweeps from 45 degrees below its starting angle to 45 above.
        AnimationCurve anim_x = new AnimationCurve(
            new Keyframe(0, obj_angles.x + -1 * amp),
            new Keyframe(maxtime, obj_angles.x + amp));

        AnimationCurve anim_y = new AnimationCurve(
            new Keyframe(0, obj_angles.y + -1 * amp),
            new Keyframe(maxtime, obj_angles.y + amp));

        AnimationCurve anim_z = new AnimationCurve(
            new Keyframe(0, obj_angles.z + -1 * amp),
            new Keyframe(maxtime, obj_angles.z + amp));

        float time = 0;
        int sign = 1;
        int count = 0;
        while (true)
        {
            if (obj == null) break;

            // Time moves 0.04 per frame toward 0.6 and back, about 15 frames per sweep; each
            // arrival at 0.6 counts as one peak.
            time += 0.04f * sign;
            obj.transform.eulerAngles = new Vector3(anim_x.Evaluate(time), anim_y.Evaluate(time), anim_z.Evaluate(time));
            if (time >= maxtime)
            {
                sign = -1;
                // count reaches 6 on the sixth peak, so a non-looping run ends there.
                if (loop == false && ++count > 5)
                {
                    Debug.Log("ThinkEnd");
                    break;
                }

            }
            if (time <= 0)
            {
                sign = +1;
                
            }

            yield return null;
        }        
    }


    /// <summary>
    /// 左右に揺れるようなアニメーションを再生する。loopをtrueだと永久に再生される
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="loop"></param>
    /// <returns></returns>
    static IEnumerator ThinkingIntraction_Position(GameObject obj, bool loop)
    {
        float maxtime = 0.5f;
        float amp = 0.25f;
        Vector3 obj_pos = obj.transform.position;

        // Only anim_x is evaluated below; y and z stay at the starting position, so the swing is
        // sideways on x, 0.25 each way.
        AnimationCurve anim_x = new AnimationCurve(
            new Keyframe(0, obj_pos.x + -1 * amp),
            new Keyframe(maxtime, obj_pos.x + amp));

        AnimationCurve anim_y = new AnimationCurve(
            new Keyframe(0, obj_pos.y + -1 * amp),
            new Keyframe(maxtime, obj_pos.y + amp));

        AnimationCurve anim_z = new AnimationCurve(
            new Keyframe(0, obj_pos.z + -1 * amp),
            new Keyframe(maxtime, obj_pos.z + amp));

        float time = 0;
        int sign = 1;
        int count = 0;
        while (true)
        {
            if (obj == null) break;
            // At 0.1 per frame, time reaches 0.5 in about five frames, then the sign flips and it
            // runs back to 0.
            time += 0.1f * sign;
            obj.transform.position = new Vector3(anim_x.Evaluate(time), obj_pos.y, obj_pos.z);

            if (time >= maxtime)
            {
                sign = -1;
                if (loop == false && ++count > 5)
                {
                    Debug.Log("ThinkEnd");
                    break;
                }
                else if (loop == true && ++count > 5){
                    yield return new WaitForSeconds(1.0f);
                    if (obj == null) break;
                    obj_pos = obj.transform.position;
                    anim_x = new AnimationCurve(
                    new Keyframe(0, obj_pos.x + -1 * amp),
                    new Keyframe(maxtime, obj_pos.x + amp));
                    count = 0;
                }

            }
            if (time <= 0)
            {
                sign = +1;
                
            }
            
            yield return null;
        }
    }

    /// <summary>
    /// 引数に渡したマテリアルの色を虹色に変化させる
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="loop"></param>
    /// <param name="mat"></param>
    /// <param name="mr"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    static IEnumerator DreamColorIntraction(GameObject obj, bool loop, Material mat, MeshRenderer mr, int num)
    {
        // A copy of the starting material keeps the original color for restoring at the end.
        var b_mat = new Material(mat);
        float maxtime = 3f;

        float time = 0;
        int count = 0;
        while (true)
        {
            if (obj == null) break;
            // 6π·time/3 equals 2π·time, so the color completes one cycle per second, and the
            // offsets 0, 2 and 4 radians put the channels out of phase.
            mat.color = new Color(Mathf.Cos(6f * Mathf.PI * time / 3f + 0f), Mathf.Cos(6f * Mathf.PI * time / 3f + 2f), Mathf.Cos(6f * Mathf.PI * time / 3f + 4f));
            time += Time.deltaTime;
            // maxtime of 3 gives three color cycles before time resets to 0.
            if (time >= maxtime)
            {
                time = 0;
                // count becomes 1 at the first reset, so a non-looping run ends after one
                // three-second period and restores the saved color.
                if (loop == false && ++count > 0)
                {
                    Debug.Log("ColorEnd");
                    mat.color = b_mat.color;
                    break;
                }
            }
            yield return null;
        }
    }
}
