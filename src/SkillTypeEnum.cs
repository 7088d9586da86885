/// <summary>
/// Research academy pages: development and war skills, and the upgrade page.
/// </summary>
public enum SkillTypeEnum
{
    Develop = 1,
    War = 2,
    ChangeQueue = 3,
}
