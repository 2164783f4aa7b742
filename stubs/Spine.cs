// Stand-in for the Spine runtime (namespaces Spine and Spine.Unity): a SkeletonAnimation component
// whose AnimationState plays animations by name on tracks. It keeps the current animation of each
// track and records every SetAnimation call in order so a test can read them back
// (AnimationState.History, AnimationState.Current(track)). There is no skeleton data and no
// playback over time: any non-empty animation name is accepted.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public TrackEntry(int trackIndex, string animationName, bool loop)
        {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
        }

        public int TrackIndex { get; }

        public string AnimationName { get; }

        public bool Loop { get; }

        public float timeScale = 1f;
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        private readonly List<TrackEntry> history = new List<TrackEntry>();

        // Replaces whatever plays on the track.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (trackIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(trackIndex));
            }
            if (string.IsNullOrEmpty(animationName))
            {
                throw new ArgumentException("animation name is empty", nameof(animationName));
            }
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop);
            current[trackIndex] = entry;
            history.Add(entry);
            return entry;
        }

        // Host-side read-back: the entry playing on the track, or null.
        public TrackEntry Current(int trackIndex)
        {
            TrackEntry entry;
            return current.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        // Host-side read-back: every SetAnimation call, oldest first (later timeScale changes show).
        public IReadOnlyList<TrackEntry> History
        {
            get { return history; }
        }
    }

    public class Skeleton
    {
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();

        public Spine.Skeleton skeleton = new Spine.Skeleton();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimationAttribute : Attribute
    {
        public SpineAnimationAttribute(string prefix, string dataSource, bool allowNone, bool textFallback)
        {
            this.prefix = prefix;
            this.dataSource = dataSource;
            this.allowNone = allowNone;
            this.textFallback = textFallback;
        }

        public string prefix;

        public string dataSource;

        public bool allowNone;

        public bool textFallback;
    }
}
