// Plain working stand-in for the Game Center plug-in (a sign-in and leaderboard service), not the
// plug-in: it signs the local player in, holds the leaderboards the host sets, keeps the best
// score reported to each and prints a board when asked to show it.
using System;
using System.Collections.Generic;
using System.Linq;

public class GameCenterLeaderboard
{
    public string categoryId;
}

public static class GameCenterManager
{
    public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;

    internal static void OnCategoriesLoaded(List<GameCenterLeaderboard> boards) => categoriesLoaded?.Invoke(boards);
}

public static class GameCenterBinding
{
    /// <summary>Host settings: the leaderboards by category id with their best scores, and whether sign-in succeeds.</summary>
    public static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    public static bool available = true, signInAllowed = true, authenticated;

    public static bool isGameCenterAvailable() => available;
    public static bool isPlayerAuthenticated() => authenticated;
    public static void authenticateLocalPlayer() => authenticated = signInAllowed;

    public static void loadLeaderboardCategoryTitles()
    {
        if (authenticated)
            GameCenterManager.OnCategoriesLoaded(bestScores.Keys.Select(id => new GameCenterLeaderboard { categoryId = id }).ToList());
    }

    /// <summary>Keeps the best score reported to each leaderboard.</summary>
    public static void reportScore(long score, string categoryId)
    {
        if (authenticated && bestScores.TryGetValue(categoryId, out long best) && score > best) bestScores[categoryId] = score;
    }

    public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
    {
        foreach (var board in bestScores) Console.WriteLine("Leaderboard " + board.Key + " (" + timeScope + "): " + board.Value);
    }
}
