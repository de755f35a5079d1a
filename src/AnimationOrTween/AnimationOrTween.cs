using UnityEngine;


namespace AnimationOrTween
{
public enum EnableCondition
{
    DoNothing = 0,
    EnableThenPlay = 1,
}

/// <summary>
/// Some of the more common conditions for disabling the object after animating it.
/// </summary>

public enum DisableCondition
{
    /// <summary>
    /// The -1, 0 and 1 values line up with Direction below.
    /// </summary>
    DisableAfterReverse = -1,
    DoNotDisable = 0,
    DisableAfterForward = 1,
}

/// <summary>
/// Animation direction.
/// </summary>

public enum Direction
{
    Reverse = -1,
    Toggle = 0,
    Forward = 1,
}

} // namespace AnimationOrTween
