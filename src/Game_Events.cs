/// <summary>
/// Two callback shapes: one takes no arguments, the other receives a GameEventInfo.
/// </summary>
public delegate void CoreEvent();

public delegate void GameEvent(GameEventInfo eventInfo);
