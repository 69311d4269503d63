/// <summary>
/// Android SDK game event.
/// </summary>
public delegate void AndroidSDKGameEvent();

public delegate void AndroidSDKGameEvent<T>(T obj);
