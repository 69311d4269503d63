internal delegate Y GameEvent<T, Y>(T t);
