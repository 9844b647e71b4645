// Stand-in for DOTween (DG.Tweening): tweens of values over game time, ticked by the player loop.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
