/// <summary>
/// Declares two float-argument callback delegates, plus enums naming ad banner sizes and
/// leaderboard time ranges.
/// </summary>
public delegate void FadeMenuHandler(float a);
public delegate void SetGravityHandler(float force);

public enum AdMobAndroidAd
{
    phone320x50,
    tablet300x250,
    tablet468x60,
    tablet728x90,
}

public enum GameCenterLeaderboardTimeScope
{
    Today,
    Week,
    AllTime,
}
