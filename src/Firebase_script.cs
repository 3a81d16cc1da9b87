using UnityEngine;

public class Firebase_script : MonoBehaviour
{
    // opens the platform's leaderboard screen
    public static void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
