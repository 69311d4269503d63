/// <summary>
/// Callback signature taking two arguments of different types.
/// </summary>
internal delegate void DifficultyInfo<T, Y>(T t, Y y);
