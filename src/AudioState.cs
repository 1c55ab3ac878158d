//声音开关状态
public enum AudioState
{
    /// <summary>
    /// turnOn is 0, turnOff 1; in ReviewState, Off is 0.
    /// </summary>
    turnOn,
    turnOff
}

//点评状态
public enum ReviewState
{
    Off,
    On
}
