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
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        /// <summary>
        /// Always complete, and SetDestination always returns true; Unity can report partial or
        /// invalid paths and returns false off the NavMesh.
        /// </summary>
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
        /// <summary>
        /// No NavMesh here: any enabled agent in an active object counts as on it.
        /// </summary>
        public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get; private set; }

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
            // Velocity jumps to full speed and rotation snaps to the heading; Unity ramps speed by
            // acceleration and turns at angularSpeed, both ignored here.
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
    }

    public class NavMeshPath
    {
    }

    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }
}
