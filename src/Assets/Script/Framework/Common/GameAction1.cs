internal delegate void GameEvent<T>(T t);
