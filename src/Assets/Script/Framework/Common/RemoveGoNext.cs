/// <summary>
/// Callback signature taking one value and then two of a second type.
/// </summary>
internal delegate void RemoveGoNext<T, Y>(T t1, Y y1, Y y2);
