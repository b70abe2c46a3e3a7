/*
 * Holds only two static key strings, shared by every instance and readable without one.
 */
using UnityEngine;

public class BackGroundSlider_Manager : MonoBehaviour
{
    //Option_Managerから渡される背景有効/無効の保存キー
    public static string background_Key;
    //Option_Managerから渡される背景動作有効/無効の保存キー
    public static string backmove_Key;
}
