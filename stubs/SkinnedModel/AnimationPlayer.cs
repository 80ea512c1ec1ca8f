// Stand-in for the SkinnedModel animation library (not available here), written from the game's
// calls.
using System;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    /// <summary>
    /// Plays one clip on a skeleton: bone transforms from the keyframes, then world transforms
    /// through the hierarchy, then the skin transforms that the skinned effect takes.
    /// </summary>
    public class AnimationPlayer
    {
        private readonly SkinningData skinningData;
        private readonly Matrix[] boneTransforms;
        private readonly Matrix[] worldTransforms;
        private readonly Matrix[] skinTransforms;

        private AnimationClip currentClip;
        private AnimationClip nextClip;
        private bool holdLastFrame;
        private TimeSpan currentTime;
        private int currentKeyframe;

        public AnimationPlayer(SkinningData skinningData)
        {
            this.skinningData = skinningData;
            // A null skinningData fails here with a NullReferenceException in this stub, unlike
            // the XNA SkinnedModel sample, whose constructor throws ArgumentNullException.
            int bones = skinningData.BindPose.Count;
            boneTransforms = new Matrix[bones];
            worldTransforms = new Matrix[bones];
            skinTransforms = new Matrix[bones];
            skinningData.BindPose.CopyTo(boneTransforms);
        }

        /// <summary>
        /// holdLastFrame: stay on the clip's last frame once it ends. Otherwise the player goes
        /// on to next when one is given, or plays the clip again.
        /// </summary>
        public void StartClip(AnimationClip clip, bool holdLastFrame, AnimationClip next)
        {
            currentClip = clip;
            this.holdLastFrame = holdLastFrame;
            nextClip = next;
            currentTime = TimeSpan.Zero;
            currentKeyframe = 0;
            skinningData.BindPose.CopyTo(boneTransforms);
        }

        public void Update(TimeSpan time, bool relativeToCurrentTime, Matrix rootTransform)
        {
            UpdateBoneTransforms(time, relativeToCurrentTime);
            UpdateWorldTransforms(rootTransform);
            UpdateSkinTransforms();
        }

        private void UpdateBoneTransforms(TimeSpan time, bool relativeToCurrentTime)
        {
            if (currentClip == null)
            {
                // When Update runs before any StartClip, this stub returns and leaves the bone
                // transforms as they are, unlike the XNA SkinnedModel sample, which throws
                // InvalidOperationException.
                return;
            }
            if (relativeToCurrentTime)
            {
                time += currentTime;
            }

            if (time >= currentClip.Duration)
            {
                if (holdLastFrame)
                {
                    time = currentClip.Duration;
                }
                else if (nextClip != null)
                {
                    TimeSpan over = time - currentClip.Duration;
                    StartClip(nextClip, false, null);
                    time = currentClip.Duration > TimeSpan.Zero ? TimeSpan.FromTicks(over.Ticks % currentClip.Duration.Ticks) : TimeSpan.Zero;
                }
                else
                {
                    time = currentClip.Duration > TimeSpan.Zero ? TimeSpan.FromTicks(time.Ticks % currentClip.Duration.Ticks) : TimeSpan.Zero;
                }
            }

            // Going back in time replays the keyframes from the start.
            if (time < currentTime)
            {
                currentKeyframe = 0;
                skinningData.BindPose.CopyTo(boneTransforms);
            }
            currentTime = time;

            while (currentKeyframe < currentClip.Keyframes.Count && currentClip.Keyframes[currentKeyframe].Time <= currentTime)
            {
                Keyframe keyframe = currentClip.Keyframes[currentKeyframe];
                boneTransforms[keyframe.Bone] = keyframe.Transform;
                currentKeyframe++;
            }
        }

        public void UpdateWorldTransforms(Matrix rootTransform)
        {
            for (int bone = 0; bone < worldTransforms.Length; bone++)
            {
                int parent = skinningData.SkeletonHierarchy[bone];
                worldTransforms[bone] = boneTransforms[bone] * (parent < 0 ? rootTransform : worldTransforms[parent]);
            }
        }

        public void UpdateSkinTransforms()
        {
            for (int bone = 0; bone < skinTransforms.Length; bone++)
            {
                skinTransforms[bone] = skinningData.InverseBindPose[bone] * worldTransforms[bone];
            }
        }

        public Matrix[] GetWorldTransforms()
        {
            return worldTransforms;
        }

        public Matrix[] GetSkinTransforms()
        {
            return skinTransforms;
        }
    }
}
