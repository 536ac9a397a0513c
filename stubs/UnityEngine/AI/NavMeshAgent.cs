// Stand-in for UnityEngine.AI.NavMeshAgent: keeps its settings and walks its transform in a straight line toward the
// destination at speed each frame (through a hidden runner object), stopping within stoppingDistance. No NavMesh.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public bool autoBraking { get; set; } = true;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public int avoidancePriority { get; set; } = 50;
        public bool hasPath { get; private set; }
        public bool pathPending => false;
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
        public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get; private set; }
        public Vector3 nextPosition => transform.position;

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public Vector3 destination
        {
            get => hasPath ? target : transform.position;
            set => SetDestination(value);
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            NavMeshAgentRunner.Track(this);
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
            desiredVelocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public bool SetPath(NavMeshPath path) =>
            path.corners.Length > 0 && SetDestination(path.corners[path.corners.Length - 1]);

        public void Move(Vector3 offset) => transform.position += offset;

        /// <summary>One frame of straight-line walking.</summary>
        internal void Step(float deltaTime)
        {
            if (!hasPath || isStopped || !isActiveAndEnabled)
            {
                velocity = Vector3.zero;
                desiredVelocity = Vector3.zero;
                return;
            }
            Vector3 position = transform.position;
            Vector3 toTarget = target - position;
            float distance = toTarget.magnitude;
            if (distance <= Mathf.Max(stoppingDistance, 0.001f))
            {
                velocity = Vector3.zero;
                desiredVelocity = Vector3.zero;
                if (distance <= 0.001f)
                {
                    hasPath = false;
                }
                return;
            }
            Vector3 dir = toTarget / distance;
            desiredVelocity = dir * speed;
            velocity = desiredVelocity;
            float move = Mathf.Min(speed * deltaTime, distance - stoppingDistance);
            if (updatePosition)
            {
                transform.position = position + dir * move;
            }
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f)
            {
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }

    /// <summary>Hidden runner that steps the agents that have a path each frame.</summary>
    internal class NavMeshAgentRunner : MonoBehaviour
    {
        private static NavMeshAgentRunner instance;
        private static readonly List<NavMeshAgent> Agents = new List<NavMeshAgent>();

        internal static void Track(NavMeshAgent agent)
        {
            if (instance == null)
            {
                Agents.Clear();
                var go = new GameObject("NavMeshAgentRunner");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<NavMeshAgentRunner>();
            }
            if (!Agents.Contains(agent))
            {
                Agents.Add(agent);
            }
        }

        private void Update()
        {
            Agents.RemoveAll(a => a == null);
            foreach (NavMeshAgent agent in Agents.ToArray())
            {
                agent.Step(Time.deltaTime);
            }
            Agents.RemoveAll(a => !a.hasPath);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving { get; set; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }

    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;

        public void ClearCorners() => corners = new Vector3[0];
    }

    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>Every point is on the mesh: the hit is the point itself.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
    }
}
