namespace GooglePlayGames.BasicApi
{

    public enum LeaderboardStart
    {
        TopScores = 1,      // Corresponds to top scores leaderboard
        PlayerCentered = 2,      // Indicates player-centered leaderboard results
    };
}
