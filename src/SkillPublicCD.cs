/// <summary>
/// The public cooldown after a skill: no other skill may be used for totalTime milliseconds.
/// </summary>
public class SkillPublicCD
{
    public int totalTime;
}
