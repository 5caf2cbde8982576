/// <summary>
/// Concrete SkillManager that adds nothing; the base constructor sets up empty registries.
/// </summary>
public class SkillManagerClient : SkillManager {

	public SkillManagerClient() : base() {
	}

}
