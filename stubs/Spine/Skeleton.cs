// Stands in for the Spine runtime's Skeleton: a skeleton with no art, holding its colour alpha.
namespace Spine
{
    public class Skeleton
    {
        public float a = 1;

        public float A { get { return a; } set { a = value; } }
    }
}
