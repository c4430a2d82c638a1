/// <summary>
/// A message for StateMachine.handleMessage; nothing sends one yet.
/// </summary>
public class Telegram
{
}
