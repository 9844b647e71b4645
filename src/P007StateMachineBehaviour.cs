/// <summary>
/// The nail salon's animator state events, raised as StateMachineBehaviour4DotX raises them.
/// </summary>
public class P007StateMachineBehaviour : StateMachineBehaviour4DotX
{
}
