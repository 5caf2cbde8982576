/*
 * Plain data record of one visual launch: delay, action type, launch data, position, speed,
 * direction and frames to advance.
 */
using UnityEngine;

public class BallVisualLaunchData
{
    public int delay;
    public BallActions.BallActionsEnum ballActionType;
    public HeroLaunchData launchData;
    public Vector3 position;
    public float speed;
    public int advanceVisualFrames;
    public Vector3 direction;
}

public class BallVisualNormalLaunchData
{
}
