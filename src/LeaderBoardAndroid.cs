/// <summary>
/// Static string ids for achievements and the best-score leaderboard, with the Android set first
/// and the iOS set prefixed IOS_.
/// </summary>
public static class LeaderBoardAndroid
{
    /// <summary>
    /// These are const, so their values are copied into calling code at compile time, and changing
    /// one means rebuilding the callers.
    /// </summary>
    public const string achievement_achievements_10 = "ACHIEVEMENT_ID_10";
    public const string achievement_achievements_1 = "ACHIEVEMENT_ID_1";
    public const string achievement_achievements_2 = "ACHIEVEMENT_ID_2";
    public const string achievement_achievements_3 = "ACHIEVEMENT_ID_3";
    public const string achievement_achievements_4 = "ACHIEVEMENT_ID_4";
    public const string achievement_achievements_5 = "ACHIEVEMENT_ID_5";
    public const string achievement_achievements_6 = "ACHIEVEMENT_ID_6";
    public const string achievement_achievements_7 = "ACHIEVEMENT_ID_7";
    public const string achievement_achievements_8 = "ACHIEVEMENT_ID_8";
    public const string achievement_achievements_9 = "ACHIEVEMENT_ID_9";
    public const string leaderboard_best_score = "LEADERBOARD_ID_BEST_SCORE";

    /// <summary>
    /// The iOS leaderboard id and ten iOS achievement ids, numbered 1 to 10 like the Android set.
    /// </summary>
    public const string IOS_LEADER_BOARD = "IOS_LEADERBOARD_ID";
    public const string IOS_1 = "IOS_ACHIEVEMENT_ID_1";
    public const string IOS_2 = "IOS_ACHIEVEMENT_ID_2";
    public const string IOS_3 = "IOS_ACHIEVEMENT_ID_3";
    public const string IOS_4 = "IOS_ACHIEVEMENT_ID_4";
    public const string IOS_5 = "IOS_ACHIEVEMENT_ID_5";
    public const string IOS_6 = "IOS_ACHIEVEMENT_ID_6";
    public const string IOS_7 = "IOS_ACHIEVEMENT_ID_7";
    public const string IOS_8 = "IOS_ACHIEVEMENT_ID_8";
    public const string IOS_9 = "IOS_ACHIEVEMENT_ID_9";
    public const string IOS_10 = "IOS_ACHIEVEMENT_ID_10";

}
