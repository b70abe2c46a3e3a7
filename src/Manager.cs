using UnityEngine;

/// <summary>
/// Set by the game's target spawner: the level being played ("Easy", "Practice", "Hard",
/// "Normal") and how many targets it has created.
/// </summary>
public class Manager : MonoBehaviour
{
    public static string Game_level;
    public static int target_count;
}
