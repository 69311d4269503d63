internal delegate void GameEvent();
