/// <summary>
/// Holds game-wide settings: a 9×9 board, obstacle settings, the three props' gold costs and unlock
/// scores, level paging, the rating prompt, and the score cap. Const values are fixed at compile
/// time, while the static fields can change at run time. model decides whether Grid requires a path
/// for a move.
/// </summary>
public class GameDefine
{
    public static GameModel model;
    public const int mapRowCount = 9;                // 行数
    public const int mapColumnCount = 9;             // 列数
    public static int obstacleTypeCount = 3;         // 障碍物类型最大值
    public const int obstacleCount = 3;              // 障碍物数量
    public const int gameOverGridCount = 3;          // 游戏失败还剩几个格子
    public const float ballSize = 1.5f;              // 球的缩小值
    public const int checkpointCountByPage = 15;     // 一页显示的关卡数量
    public static int removeBallCount = 5;           // 每个关卡提供的消除球的数量

    public const int removeBallGold = 2;             // 消除球道具的金币数
    public const int ballUnlockScore = 10;           // 消除球道具的解锁分数

    public const int removeBallTypeGold = 4;         // 消除球类型道具的金币数
    public const int ballTypeUnlockScore = 50;       // 消除球类型道具的解锁分数

    public const int changeBallGold = 2;             // 交换球道具的金币数
    public const int changeUnlockScore = 25;         // 交换球道具的解锁分数

    public static int RateCount = 5;                 // 完成关卡几次提示要不要好评

    public static int ShowRateByTime = 5;            // 评分提示框显示时间

    /// <summary>
    /// This cap sits just below int.MaxValue (2147483647).
    /// </summary>
    public const int intMax = 2147400000;            // 分数最大值
}
