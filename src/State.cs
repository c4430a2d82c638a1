//使用步骤
//1 定义 某了类 继承 State<T>

public class State<T>
{
	public State()
	{
	}

	/// <summary>
	/// All base hooks do nothing, so subclasses override only what they need.
	/// </summary>
	public virtual void enter(T owner)
	{
	}

	public virtual void exit(T owner)
	{
	}

	public virtual void update(T owner, float deltaTime)
	{
	}

	public virtual void onMessage(T owner, Telegram telegram)
	{
	}

	public virtual void onButtonDown(T owner, MyButton bt)
	{
	}
	
	public virtual void onButtonUp(T owner, MyButton bt)
	{
	}
	
	public virtual void onButtonClick(T owner, MyButton bt)
	{	
	}
	
	/// <summary>
	/// By default the back press reports true, and StateMachine.handleBackPress returns this
	/// result.
	/// </summary>
	public virtual bool onBackPress(T owner)
	{
		return true;
	}
	
	public virtual void onHomePress(T owner)
	{	
	}
}
