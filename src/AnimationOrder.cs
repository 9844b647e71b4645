/// <summary>
/// Values of the dancers' "dance" Animator parameter that CustomAnimator.PlayAnimation sets. The
/// routines are 1..29 and the hand-held moves 81..86 and 91..96; Stoping and the two team switches
/// keep the hands free (P001Role.ControlHandFloral).
/// </summary>
public enum AnimationOrder
{
    Stoping = 0,
    S_Stand01 = 30,
    Display01 = 40,
    SwitchToTeam2 = 100,
    SwitchToTeam1_2 = 101,
}
