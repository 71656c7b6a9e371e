// Stand-in for UnityEngine.Animator and Animation (Unity engine): record what was played; no clips run.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string PlayedState { get; private set; }

        public void Play(string stateName) { this.PlayedState = stateName; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            this.isPlaying = true;
            return true;
        }
    }
}
