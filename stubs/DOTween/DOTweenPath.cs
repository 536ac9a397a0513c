// Stand-in for DOTween's DOTweenPath component: keeps the path's waypoints, which the game reads.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
