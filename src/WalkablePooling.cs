using Pathfinding;
using UnityEngine;

public class WalkablePooling : MonoSingleton<WalkablePooling>
{
}
