/// <summary>
/// The player actions used without the ball (their names, as MatchPlayerActions creates them). In
/// MatchPlayerActions.ChangeControls one of these may share an input with an ActionTypeOffensive
/// action, as the default bindings do (Jump with Pass, Dash with NormalLaunch, ...).
/// </summary>
public enum ActionTypeDefensive
{
    Jump,
    Dash,
    Block,
    GodBlessing
}
