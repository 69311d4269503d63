internal delegate void GameEvent();
internal delegate void GameEvent<T>(T t);
internal delegate Y GameEvent<T, Y>(T t);
