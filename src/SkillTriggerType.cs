/// <summary>
/// Skills are active unless they set passive in Awake.
/// </summary>
public enum SkillTriggerType
{
    active,
    passive
}
