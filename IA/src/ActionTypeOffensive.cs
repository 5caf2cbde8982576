/// <summary>
/// The player actions used with the ball (their names, as MatchPlayerActions creates them). In
/// MatchPlayerActions.ChangeControls one of these may share an input with an ActionTypeDefensive
/// action, as the default bindings do (Pass with Jump, NormalLaunch with Dash, ...).
/// </summary>
public enum ActionTypeOffensive
{
    Pass,
    NormalLaunch,
    EffectLaunch,
    ParabolicLaunch
}
