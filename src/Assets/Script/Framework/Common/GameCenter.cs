/// <summary>
/// Game center sign.
/// </summary>
public delegate void GameCenterSign(bool isbool);


/// <summary>
/// These two take no arguments, unlike the sign and upload delegates, which pass one bool.
/// </summary>
public delegate void LeaderboardLoad();

public delegate void AchievementLoad();

public delegate void UploadLeaderboard(bool isbool);

public delegate void UploadAchievement(bool isbool);
