/*
 * Holds only one static key string, shared by every instance and readable without one.
 */
using UnityEngine;

public class Balloon_Mode_Btn : MonoBehaviour
{
    //Option_Managerから渡される動作モードの保存キー
    public static string balloon_Mode_Key;
}
