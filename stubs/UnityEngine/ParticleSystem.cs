// Stand-in for UnityEngine.ParticleSystem: keeps the module values the game sets and whether it plays; no particles.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool playing;
        private readonly List<ParticleSystem> subSystems = new List<ParticleSystem>();

        private MinMaxGradient mainStartColor = new MinMaxGradient(Color.white);
        private MinMaxCurve mainStartSize = 1f;
        private MinMaxCurve mainStartSpeed = 5f;
        private MinMaxCurve mainStartLifetime = 5f;
        private float mainDuration = 5f;
        private bool mainLoop = true;
        private bool mainPlayOnAwake = true;
        private float mainSimulationSpeed = 1f;
        private int mainMaxParticles = 1000;
        private bool emissionEnabled = true;
        private MinMaxCurve emissionRate = 10f;
        private Burst[] bursts = new Burst[0];

        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public bool isEmitting => playing && emissionEnabled;

        /// <summary>Particles asked for with Emit, in total since the last Clear.</summary>
        public int particleCount { get; private set; }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public SubEmittersModule subEmitters => new SubEmittersModule(this);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            playing = true;
            if (withChildren)
            {
                ForChildren(p => p.Play(false));
            }
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            playing = false;
            if (withChildren)
            {
                ForChildren(p => p.Stop(false));
            }
        }

        public void Pause() => playing = false;

        public void Clear() => particleCount = 0;

        public void Clear(bool withChildren) => Clear();

        public void Emit(int count) => particleCount += count;

        public bool IsAlive() => playing;

        private void ForChildren(System.Action<ParticleSystem> action)
        {
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != this)
                {
                    action(p);
                }
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem ps;

            internal MainModule(ParticleSystem ps)
            {
                this.ps = ps;
            }

            public MinMaxGradient startColor { get => ps.mainStartColor; set => ps.mainStartColor = value; }
            public MinMaxCurve startSize { get => ps.mainStartSize; set => ps.mainStartSize = value; }
            public MinMaxCurve startSpeed { get => ps.mainStartSpeed; set => ps.mainStartSpeed = value; }
            public MinMaxCurve startLifetime { get => ps.mainStartLifetime; set => ps.mainStartLifetime = value; }
            public float duration { get => ps.mainDuration; set => ps.mainDuration = value; }
            public bool loop { get => ps.mainLoop; set => ps.mainLoop = value; }
            public bool playOnAwake { get => ps.mainPlayOnAwake; set => ps.mainPlayOnAwake = value; }
            public float simulationSpeed { get => ps.mainSimulationSpeed; set => ps.mainSimulationSpeed = value; }
            public int maxParticles { get => ps.mainMaxParticles; set => ps.mainMaxParticles = value; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem ps;

            internal EmissionModule(ParticleSystem ps)
            {
                this.ps = ps;
            }

            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => ps.emissionRate; set => ps.emissionRate = value; }
            public int burstCount => ps.bursts.Length;

            public void SetBursts(Burst[] bursts) => ps.bursts = (Burst[])bursts.Clone();

            public int GetBursts(Burst[] bursts)
            {
                int n = System.Math.Min(bursts.Length, ps.bursts.Length);
                System.Array.Copy(ps.bursts, bursts, n);
                return n;
            }
        }

        /// <summary>Sub-emitters are those added with AddSubEmitter, or else the child particle systems.</summary>
        public struct SubEmittersModule
        {
            private readonly ParticleSystem ps;

            internal SubEmittersModule(ParticleSystem ps)
            {
                this.ps = ps;
            }

            private List<ParticleSystem> Systems
            {
                get
                {
                    ParticleSystem self = ps;
                    return ps.subSystems.Count > 0
                        ? ps.subSystems
                        : ps.gameObject.GetComponentsInChildren<ParticleSystem>(true).Where(p => p != self).ToList();
                }
            }

            public int subEmittersCount => Systems.Count;

            public ParticleSystem GetSubEmitterSystem(int index)
            {
                List<ParticleSystem> list = Systems;
                return index >= 0 && index < list.Count ? list[index] : null;
            }

            public void AddSubEmitter(ParticleSystem subEmitter, ParticleSystemSubEmitterType type, ParticleSystemSubEmitterProperties properties) =>
                ps.subSystems.Add(subEmitter);
        }

        public struct Burst
        {
            public Burst(float time, short count)
            {
                this.time = time;
                this.count = count;
                cycleCount = 1;
                repeatInterval = 0.01f;
            }

            public float time { get; set; }
            public MinMaxCurve count { get; set; }
            public int cycleCount { get; set; }
            public float repeatInterval { get; set; }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                mode = ParticleSystemCurveMode.Constant;
                constantMin = constant;
                constantMax = constant;
            }

            public MinMaxCurve(float min, float max)
            {
                mode = ParticleSystemCurveMode.TwoConstants;
                constantMin = min;
                constantMax = max;
            }

            public ParticleSystemCurveMode mode { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }

            public float constant
            {
                get => constantMax;
                set
                {
                    constantMin = value;
                    constantMax = value;
                }
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                colorMin = color;
                colorMax = color;
            }

            public Color color
            {
                get => colorMax;
                set
                {
                    colorMin = value;
                    colorMax = value;
                }
            }

            public Color colorMin { get; set; }
            public Color colorMax { get; set; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public enum ParticleSystemCurveMode
    {
        Constant = 0,
        Curve = 1,
        TwoCurves = 2,
        TwoConstants = 3
    }

    public enum ParticleSystemSubEmitterType
    {
        Birth = 0,
        Collision = 1,
        Death = 2
    }

    [System.Flags]
    public enum ParticleSystemSubEmitterProperties
    {
        InheritNothing = 0,
        InheritEverything = 31
    }
}
