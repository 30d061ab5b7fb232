// Stand-in for UnityEngine's Behaviour (Unity engine is not served by any registry): a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                EngineLoop.OnEnabledChanged(this);
            }
        }

        internal override bool IsEnabledForMessages { get { return isEnabled; } }

        // Sets the flag without messages (used when cloning).
        internal void SetEnabledSilently(bool value)
        {
            isEnabled = value;
        }
    }
}
