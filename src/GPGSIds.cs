/// <summary>
/// Holds string constants for ten achievement identifiers and one leaderboard identifier, so
/// callers use field names instead of repeating string literals. Because the fields are const, each
/// value is copied into calling assemblies at compile time, so changing one requires rebuilding
/// every assembly that reads it.
/// </summary>
public static class GPGSIds {
    public const string achievement_3 = "YOUR_ACHIEVEMENT_3_ID";              // achievement_3
    public const string achievement_4 = "YOUR_ACHIEVEMENT_4_ID";              // achievement_4
    public const string achievement_5 = "YOUR_ACHIEVEMENT_5_ID";              // achievement_5
    public const string achievement_6 = "YOUR_ACHIEVEMENT_6_ID";              // achievement_6
    public const string achievement_7 = "YOUR_ACHIEVEMENT_7_ID";              // achievement_7
    public const string achievement_8 = "YOUR_ACHIEVEMENT_8_ID";              // achievement_8
    public const string achievement_9 = "YOUR_ACHIEVEMENT_9_ID";              // achievement_9
    public const string achievement_10 = "YOUR_ACHIEVEMENT_10_ID";             // achievement_10
    public const string leaderboard_best_score = "YOUR_LEADERBOARD_BEST_SCORE_ID";     // leaderboard_best_score
    public const string achievement_1 = "YOUR_ACHIEVEMENT_1_ID";              // achievement_1
    public const string achievement_2 = "YOUR_ACHIEVEMENT_2_ID";              // achievement_2
}
