// Stand-in for the game services' sign-in and online score tables, which aren't rebuilt here:
// signing in succeeds for a local player, a posted score is kept as its table's best, and showing
// the tables prints each table's best.
using System.Collections.Generic;
using UnityEngine;

public static class GameServices
{
    private static readonly Dictionary<string, int> s_BestScores = new Dictionary<string, int>();

    public static void SignIn(Callback loggedIn)
    {
        Debug.Log("Signed in: local player");
        loggedIn();
    }

    public static void PostScore(string table, int score)
    {
        int best;
        if (!s_BestScores.TryGetValue(table, out best) || score > best)
        {
            s_BestScores[table] = score;
        }
    }

    public static void ShowTables()
    {
        foreach (KeyValuePair<string, int> table in s_BestScores)
        {
            Debug.Log(table.Key + ": " + table.Value);
        }
    }
}
