// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled (OnEnable/OnDisable follow).
namespace UnityEngine
{
    /// <summary>
    /// Changes to enabled reach the engine only when an owner is set.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (owner != null)
                {
                    Engine.RefreshOne(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledFlag && owner != null && owner.activeInHierarchy && onEnabled;
    }
}
