// Stand-in for Lost Polygon Dynamic Water System's DynamicWaterSolver: the game's interfaces only name the type.
namespace LostPolygon.DynamicWaterSystem
{
    public class DynamicWaterSolver : UnityEngine.MonoBehaviour { }
}
