/// <summary>
/// Callback signature taking three arguments, all of the same type.
/// </summary>
internal delegate void CheckpointInfo<T>(T t1, T t2, T t3);
