// Stand-in for the Spine runtime's SkeletonAnimation: nothing is drawn; its animation state only
// remembers which named animation plays on each track.
// Only what the game's scripts call. Own code, written from the callers.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public readonly Tracks state = new Tracks();

    public class Tracks
    {
        private readonly Dictionary<int, string> names = new Dictionary<int, string>();

        /// <summary>Plays the named animation on the track, replacing what played there.</summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            names[trackIndex] = animationName;
        }

        /// <summary>The animation playing on the track, or null (stand-in only, for checks).</summary>
        public string Playing(int trackIndex)
        {
            string name;
            return names.TryGetValue(trackIndex, out name) ? name : null;
        }
    }
}
