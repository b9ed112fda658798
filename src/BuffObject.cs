/// <summary>
/// A buff that a skill gives; only SkillBuffObject names it.
/// </summary>
public class BuffObject {
}
