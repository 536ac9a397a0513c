// Stand-in for UnityEngine.ParticleSystem: keeps the module values the game sets and whether it plays; no particles.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool playing;

        private MinMaxGradient mainStartColor = new MinMaxGradient(Color.white);
        private bool emissionEnabled = true;
        private MinMaxCurve emissionRate = 10f;
        private Burst[] bursts = new Burst[0];

        /// <summary>
        /// Once Play has been called this stays true. Unity sets it back to false when a
        /// non-looping system finishes.
        /// </summary>
        public bool isPlaying => playing;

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

        /// <summary>
        /// Unity's Clear() also clears child systems by default. This stub resets only this
        /// system's count.
        /// </summary>
        public void Clear() => particleCount = 0;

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

            public void SetBursts(Burst[] bursts) => ps.bursts = (Burst[])bursts.Clone();
        }

        /// <summary>Sub-emitters are the child particle systems.</summary>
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
                    // This takes every descendant system, including inactive ones and
                    // grandchildren, in GetComponentsInChildren order. Unity uses only the systems
                    // set in the sub-emitters module.
                    return ps.gameObject.GetComponentsInChildren<ParticleSystem>(true).Where(p => p != self).ToList();
                }
            }

            public ParticleSystem GetSubEmitterSystem(int index)
            {
                List<ParticleSystem> list = Systems;
                return index >= 0 && index < list.Count ? list[index] : null;
            }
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

            public ParticleSystemCurveMode mode { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                colorMin = color;
                colorMax = color;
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
}
