// Stand-in for the Spine runtime (not served by any registry): a plain renderer stand-in. No
// skeleton files are shipped, so a SkeletonData is made by name with the names of its animations;
// every animation plays for one second. AnimationState raises Start when an animation is set,
// Complete each time it reaches its end (every cycle when looping) and End when it is cleared or
// replaced. The renderer draws nothing.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items;

        public ExposedList(T[] items)
        {
            Items = items;
        }
    }

    public class BoneData
    {
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
    }

    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class SkeletonData
    {
        public string Name { get; }
        public ExposedList<BoneData> Bones { get; }
        public ExposedList<Animation> Animations { get; }

        /// <summary>
        /// A skeleton with one root bone and one animation, of one second, for each name given.
        /// </summary>
        public SkeletonData(string name, params string[] animationNames)
        {
            Name = name;
            Bones = new ExposedList<BoneData>(new BoneData[] { new BoneData() });
            Animation[] animations = new Animation[animationNames.Length];
            for (int i = 0; i < animationNames.Length; i++)
            {
                animations[i] = new Animation(animationNames[i], 1f);
            }
            Animations = new ExposedList<Animation>(animations);
        }

        public Animation FindAnimation(string animationName)
        {
            foreach (Animation animation in Animations.Items)
            {
                if (animation.Name == animationName)
                {
                    return animation;
                }
            }
            return null;
        }
    }

    public class Skeleton
    {
        public SkeletonData Data { get; }
        public bool FlipX { get; set; }
        public float X { get; set; }
        public float Y { get; set; }

        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        /// <summary>
        /// Nothing to compute: the stand-in's skeletons have no attachments to place.
        /// </summary>
        public void UpdateWorldTransform()
        {
        }
    }

    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; }

        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }
    }

    public class TrackEntry
    {
        public int trackIndex;
        public Animation Animation { get; }
        public bool Loop { get; }
        public float TrackTime { get; set; }

        public TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            this.trackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public bool IsComplete
        {
            get { return TrackTime >= Animation.Duration; }
        }
    }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class AnimationState
    {
        public AnimationStateData Data { get; }
        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;

        Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            }
            return SetAnimation(trackIndex, animation, loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            TrackEntry old;
            if (tracks.TryGetValue(trackIndex, out old))
            {
                tracks.Remove(trackIndex);
                End?.Invoke(old);
            }
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            tracks[trackIndex] = entry;
            Start?.Invoke(entry);
            return entry;
        }

        public void ClearTracks()
        {
            List<TrackEntry> entries = new List<TrackEntry>(tracks.Values);
            tracks.Clear();
            foreach (TrackEntry entry in entries)
            {
                End?.Invoke(entry);
            }
        }

        /// <summary>
        /// Advances every track by delta seconds and raises Complete for each end reached: once
        /// for a one-shot animation, every cycle for a looping one. A handler may clear or set
        /// tracks; an entry it removed gets no further events.
        /// </summary>
        public void Update(float delta)
        {
            foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values))
            {
                if (!tracks.ContainsValue(entry))
                {
                    continue;
                }
                float duration = entry.Animation.Duration;
                int endsBefore = (int)(entry.TrackTime / duration);
                entry.TrackTime += delta;
                int endsAfter = (int)(entry.TrackTime / duration);
                if (!entry.Loop)
                {
                    endsBefore = Math.Min(endsBefore, 1);
                    endsAfter = Math.Min(endsAfter, 1);
                }
                for (int i = endsBefore; i < endsAfter && tracks.ContainsValue(entry); i++)
                {
                    Complete?.Invoke(entry);
                }
            }
        }

        /// <summary>
        /// Poses the skeleton; the stand-in has no bones to pose. Returns whether any animation is
        /// playing.
        /// </summary>
        public bool Apply(Skeleton skeleton)
        {
            return tracks.Count > 0;
        }
    }

    /// <summary>
    /// Draws nothing.
    /// </summary>
    public class SkeletonRenderer
    {
        public bool PremultipliedAlpha { get; set; }

        public SkeletonRenderer(GraphicsDevice device)
        {
        }

        public void Begin()
        {
        }

        public void Draw(Skeleton skeleton)
        {
        }

        public void End()
        {
        }
    }
}
