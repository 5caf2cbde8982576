/*
 * Holds a character name and pose index and resolves that pose's AnimationClip from the HeroPoses
 * asset in Resources.
 */
using UnityEngine;

public class HeroPose
{
    private string character;

    public HeroPose(string character, int pose)
    {
        this.character = character;
        SetPose(pose);
    }

    public int pose { get; private set; }
    public AnimationClip poseClip { get; private set; }

    public void SetPose(int pose)
    {
        // Clearing the cached clip forces a fresh lookup; if none is found the index falls back to
        // -1.
        if (pose > -1)
        {
            this.pose = pose;
            poseClip = null;
            if (GetPose() == null)
                this.pose = -1;

        }
        else
        {
            this.pose = -1;
            poseClip = null;
        }
    }

    /// <summary>
    /// Returns the cached clip when present, otherwise loads the asset, finds the entry with the
    /// exact character name and takes the clip at the pose index, logging an error when the hero or
    /// pose is missing.
    /// </summary>
    private AnimationClip GetPose()
    {
        if (poseClip != null)
        {
            return poseClip;
        }
        else if (pose > -1)
        {
            var poses = Resources.Load("HeroPoses") as HeroPosesScriptable;

            for (var i = 0; i < poses.Heroes.Length; ++i)
            {
                if (poses.Heroes[i].Name == character)
                {
                    if (poses.Heroes[i].Animations.Length > pose)
                    {
                        poseClip = poses.Heroes[i].Animations[pose];
                        return poseClip;
                    }
                    else
                    {
                        Debug.LogErrorFormat("Hero {0} have not {1} poses!", character, pose + 1);
                        return null;
                    }
                }
            }
            Debug.LogErrorFormat("Hero {0} not found to do a pose {1}!", character, pose);
        }
        return null;
    }

}
