// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabled0 = true;

        public bool enabled
        {
            get { return this.enabled0; }
            set
            {
                if (this.enabled0 != value)
                {
                    this.enabled0 = value;
                    MonoBehaviour mb = this as MonoBehaviour;
                    if (mb != null)
                    {
                        Host.Sync(mb);
                    }
                }
            }
        }
    }
}
