/// <summary>
/// The player actions with the ball that may share an input with any other action in
/// MatchPlayerActions.ChangeControls, as ParabolicPass shares the pad's Action1 with Jump and Pass.
/// </summary>
public enum ActionTypeOffensiveSecondary
{
    ParabolicPass
}
