/// <summary>
/// The queen in the photo studio; poses play through Ani, the CustomAnimator on her object.
/// </summary>
public class P008Role : ChooseAniRole
{
}
