/*
 * Holds only a static flag, shared by every instance and usable without one.
 */
using UnityEngine;

public class AudioCreateAndMakeMovie : MonoBehaviour
{
    //動画保存をするかどうか
    public static bool use_recording_flag;
}
