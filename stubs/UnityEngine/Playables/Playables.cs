// Stand-in for UnityEngine.Playables: a graph is a plain list of playables, a ScriptPlayable holds its behaviour,
// and a driver (the host or a test) plays one with PlayableGraph.Play, which calls OnBehaviourPlay. No timeline.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public interface IPlayable
    {
    }

    public interface IPlayableBehaviour
    {
        void OnGraphStart(Playable playable);
        void OnGraphStop(Playable playable);
        void OnPlayableCreate(Playable playable);
        void OnPlayableDestroy(Playable playable);
        void OnBehaviourPlay(Playable playable, FrameData info);
        void OnBehaviourPause(Playable playable, FrameData info);
        void PrepareFrame(Playable playable, FrameData info);
        void ProcessFrame(Playable playable, FrameData info, object playerData);
    }

    public abstract class PlayableBehaviour : IPlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void OnGraphStop(Playable playable)
        {
        }

        public virtual void OnPlayableCreate(Playable playable)
        {
        }

        public virtual void OnPlayableDestroy(Playable playable)
        {
        }

        public virtual void OnBehaviourPlay(Playable playable, FrameData info)
        {
        }

        public virtual void OnBehaviourPause(Playable playable, FrameData info)
        {
        }

        public virtual void PrepareFrame(Playable playable, FrameData info)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public struct FrameData
    {
        public float deltaTime { get; set; }
        public float weight { get; set; }
        public float effectiveSpeed { get; set; }
    }

    public struct Playable : IPlayable
    {
        internal Playable(IPlayableBehaviour behaviour, PlayableGraph graph)
        {
            Behaviour = behaviour;
            Graph = graph;
        }

        internal IPlayableBehaviour Behaviour { get; }
        internal PlayableGraph Graph { get; }
    }

    public struct ScriptPlayable<T> : IPlayable where T : class, IPlayableBehaviour, new()
    {
        private readonly Playable handle;

        private ScriptPlayable(Playable handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// inputCount is ignored in this stub, whereas Unity creates the playable with that many
        /// input ports.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            var playable = new ScriptPlayable<T>(new Playable(new T(), graph));
            graph.Add(playable.handle);
            playable.handle.Behaviour.OnPlayableCreate(playable.handle);
            return playable;
        }

        public static implicit operator Playable(ScriptPlayable<T> playable) => playable.handle;
    }

    /// <summary>A list of playables; Play starts the graph and plays each of them.</summary>
    public struct PlayableGraph
    {
        private sealed class Data
        {
            public readonly List<Playable> Playables = new List<Playable>();
            public bool Playing;
        }

        private Data data;

        public static PlayableGraph Create(string name = null) => new PlayableGraph { data = new Data() };

        private List<Playable> List => data?.Playables ?? new List<Playable>();

        internal void Add(Playable playable) => data?.Playables.Add(playable);

        /// <summary>
        /// Only OnGraphStart and OnBehaviourPlay are called here, once per Play. PrepareFrame and
        /// ProcessFrame are never invoked, while Unity calls them on every evaluation of a playing
        /// graph.
        /// </summary>
        public void Play()
        {
            if (data != null)
            {
                data.Playing = true;
            }
            var info = new FrameData { deltaTime = Time.deltaTime, weight = 1f, effectiveSpeed = 1f };
            foreach (Playable p in List.ToArray())
            {
                p.Behaviour.OnGraphStart(p);
                p.Behaviour.OnBehaviourPlay(p, info);
            }
        }
    }
}
