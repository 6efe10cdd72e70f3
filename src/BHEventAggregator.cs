using UnityEngine.Events;

public class IntEvent : UnityEvent<int> { }
public class StringEvent : UnityEvent<string> { }

/// <summary>
/// Static events of the level: coins and experience earned, and the game state's name.
/// </summary>
public static class BHEventAggregator
{
    public static IntEvent coin = new IntEvent();
    public static IntEvent exp = new IntEvent();
    public static StringEvent gameState = new StringEvent();
}
