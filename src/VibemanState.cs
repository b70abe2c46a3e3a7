using UnityEngine;

/// <summary>
/// Keeps the message last written, for the vibration device's side to send.
/// </summary>
public class VibemanState : MonoBehaviour
{
    static string messeage;

    public static void Write_Messeage(string str)
    {
        messeage = str;
    }
}
