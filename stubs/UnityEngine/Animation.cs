// Stand-in for UnityEngine.Animator and Animation (Unity engine): no clips run; Animation records that it was played.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public class Animation : Behaviour
    {
        [field: NonSerialized]
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            this.isPlaying = true;
            return true;
        }
    }
}
