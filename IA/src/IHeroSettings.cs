/// <summary>
/// The settings asset of one hero; each holds the hero's InitHeroSettings.
/// </summary>
public interface IHeroSettings
{
    InitHeroSettings initSettings { get; set; }
}
