using System.Linq;
using UnityEngine;

namespace ValrirexAJ.Math
{
    /// <summary>
    /// A path of cubic Bézier curves through the scene's points, four a curve: start, two controls, end.
    /// </summary>
    public class SumBezierCurves : MonoBehaviour
    {
        public Transform[] points;

        public LTBezierPath GetBezierCurvePath()
        {
            return new LTBezierPath(points.Select(point => point.position).ToArray());
        }
    }
}
