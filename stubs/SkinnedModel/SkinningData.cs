// Stand-in for the SkinnedModel animation library (not available here), written from the game's
// calls. The placeholder models carry no SkinningData, so no content reader is needed.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    /// <summary>
    /// A skinned model's animations by name, its bind pose, the inverse of the bind pose and each
    /// bone's parent (-1 for the root; parents come before their children).
    /// </summary>
    public class SkinningData
    {
        public Dictionary<string, AnimationClip> AnimationClips { get; private set; }
        public List<Matrix> BindPose { get; private set; }
        public List<Matrix> InverseBindPose { get; private set; }
        public List<int> SkeletonHierarchy { get; private set; }

        public SkinningData(Dictionary<string, AnimationClip> animationClips, List<Matrix> bindPose,
            List<Matrix> inverseBindPose, List<int> skeletonHierarchy)
        {
            AnimationClips = animationClips;
            BindPose = bindPose;
            InverseBindPose = inverseBindPose;
            SkeletonHierarchy = skeletonHierarchy;
        }
    }

    /// <summary>
    /// One animation: its length and its keyframes sorted by time.
    /// </summary>
    public class AnimationClip
    {
        public TimeSpan Duration { get; private set; }
        public List<Keyframe> Keyframes { get; private set; }

        public AnimationClip(TimeSpan duration, List<Keyframe> keyframes)
        {
            Duration = duration;
            Keyframes = keyframes;
        }
    }

    /// <summary>
    /// The transform of one bone, relative to its parent, from a point in time on.
    /// </summary>
    public class Keyframe
    {
        public int Bone { get; private set; }
        public TimeSpan Time { get; private set; }
        public Matrix Transform { get; private set; }

        public Keyframe(int bone, TimeSpan time, Matrix transform)
        {
            Bone = bone;
            Time = time;
            Transform = transform;
        }
    }
}
