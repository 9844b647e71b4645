/// <summary>
/// Values of the dancers' "dance" Animator parameter that CustomAnimator.PlayAnimation sets. As for
/// every parameter (show, walk, man, mouth), 100 brings the animator back to idle. The routines are
/// 1..29 and the hand-held moves 81..86 and 91..96; P001Role.ControlHandFloral frees the hands for
/// 0 (never set), Stoping and SwitchToTeam2.
/// </summary>
public enum AnimationOrder
{
    S_Stand01 = 30,
    Display01 = 40,
    Stoping = 100,
    SwitchToTeam2 = 101,
    SwitchToTeam1_2 = 102,
}
