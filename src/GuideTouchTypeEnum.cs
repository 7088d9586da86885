/// <summary>
/// What starts a beginner guide step (TouchType column of the Guide table).
/// </summary>
public enum GuideTouchTypeEnum
{
    Fix = 0,
    ENTER_HALL = 1,
    AFTER_GRADE = 2,
    FINISH_QUEST = 3,
    ACCEPT_QUEST = 4,
    IS_UPGRADING = 5,
    VIP_Level = 6,
    BattleTip = 7,
}
