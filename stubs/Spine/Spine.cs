// Stand-in for Spine (spine-csharp and spine-unity): Spine.Animation, AnimationState, TrackEntry; Spine.Unity.SkeletonDataAsset, SkeletonGraphic, SkeletonAnimation. Animation state kept and advanced on the engine's frames; nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    /// <summary>An animation of a skeleton. No authored data exists, so every animation is named on demand and lasts 1 s.</summary>
    public class Animation
    {
        internal const float PlainDuration = 1f;
        internal Animation(string name) { Name = name; Duration = PlainDuration; }
        public string Name { get; }
        public float Duration { get; set; }
        public override string ToString() => Name;
    }

    /// <summary>An animation playing on one track.</summary>
    public class TrackEntry
    {
        public Animation animation;
        public Animation Animation => animation;
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public override string ToString() => animation == null ? "<none>" : animation.Name;
    }

    /// <summary>Tracks of animations; the owning component advances it each frame.</summary>
    public class AnimationState
    {
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState() { }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (string.IsNullOrEmpty(animationName)) throw new ArgumentException("Animation cannot be null.", nameof(animationName));
            if (trackIndex < 0) throw new ArgumentOutOfRangeException(nameof(trackIndex));
            var entry = new TrackEntry { animation = new Animation(animationName), TrackIndex = trackIndex, Loop = loop };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= 0 && trackIndex < tracks.Count) tracks[trackIndex] = null;
        }

        public void Update(float delta)
        {
            foreach (var e in tracks) if (e != null) e.TrackTime += delta;
        }
    }
}

namespace Spine.Unity
{
    /// <summary>The skeleton data asset (the exported skeleton is absent).</summary>
    public class SkeletonDataAsset : UnityEngine.Object { }

    /// <summary>A skeleton drawn in UI space (state only).</summary>
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;
        public bool unscaledTime;
        [NonSerialized] Spine.AnimationState state;

        public Spine.AnimationState AnimationState => state;
        public bool IsValid => state != null;

        void Awake()
        {
            if (!IsValid) Initialize(false);
        }

        /// <summary>Builds a fresh animation state and starts startingAnimation on track 0.</summary>
        public void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite) return;
            state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
        }

        void Update()
        {
            if (freeze) return;
            Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            if (!IsValid) return;
            state.Update(deltaTime * timeScale);
        }
    }

    /// <summary>A skeleton in the world (state only).</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;
        public bool loop;
        [SerializeField] string _animationName;
        [NonSerialized] public Spine.AnimationState state;

        public Spine.AnimationState AnimationState => state;
        public bool valid => state != null;

        /// <summary>Setting a name plays it on track 0 (with <see cref="loop"/>); an empty name clears track 0.</summary>
        public string AnimationName
        {
            get
            {
                if (!valid) return _animationName;
                TrackEntry entry = state.GetCurrent(0);
                return entry?.Animation.Name;
            }
            set
            {
                if (!valid) { _animationName = value; return; }
                if (_animationName == value)
                {
                    TrackEntry current = state.GetCurrent(0);
                    if (current != null && current.Loop == loop) return;
                }
                _animationName = value;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        void Awake()
        {
            if (!valid) Initialize(false);
        }

        public void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        void Update()
        {
            if (!valid) return;
            Update(Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            if (!valid) return;
            state.Update(deltaTime * timeScale);
        }
    }
}
