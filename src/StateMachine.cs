//使用步骤
//1 定义 某了类 继承 state_machine<T>

using UnityEngine;

/// <summary>
/// Forwards updates, messages and input to the current state for one owner. Handlers do nothing
/// until initState or changeState sets a state.
/// </summary>
public class StateMachine<T>
{
	//所有者
	private T owner;

	// FSM
	private State<T> currentState;
	private State<T> preState;

	//当前状态所持续的时间
	public float timeInState;

	// Constructor
	public StateMachine(T _owner)
	{
		owner = _owner;
		currentState = null;
		preState = null;
	}

	// Update 函数在外部被调用，每当 owner 的逻辑被执行时
	public void update(float deltaTime)
	{
		// 执行所处状态的逻辑方法
		if(currentState != null)
			currentState.update(owner, deltaTime);
		
		// The timer advances even when no state is set.
		timeInState += deltaTime;
	}

	// 处理 信息 : 让当前状态等待处理
	public void handleMessage(Telegram telegram)
	{
		// 确保状态有效
		if(currentState != null) 
			currentState.onMessage(owner, telegram);
	}
	
	/// <summary>
	/// 设置 当前状态
	/// </summary>
	/// <param name="newState">新状态.</param>
	public void initState(State<T> newState)
	{
		if(newState == null)
		{
			Debug.LogError("null state");
			return;
		}
		currentState = newState;
		
		// Enters without exiting any earlier state and clears preState, so it suits only the first
		// state.
		currentState.enter(owner);
		preState = null;
		timeInState = 0;
	}


	public void changeState(State<T> newState)
	{
		if(newState == null)
		{
			Debug.LogError("null state");
			return;
		}
		
		// Changing to the same state is ignored: there is no exit or enter, and the timer is not
		// reset.
		if(newState == currentState)
		{
			Debug.LogWarning("new state == current state, " + newState.ToString());
			return;
		}
		
		//设置上一个状态
		preState = currentState;
		
		//退出当前状态
		if(currentState != null)
			currentState.exit(owner);

		currentState = newState;

		//进入下一个状态
		if(currentState != null)
			currentState.enter(owner);
		
		timeInState = 0;
	}

	// 返回 to the 上一个 state
	public void backToPreState()
	{
		if(preState == currentState)
		{
			Debug.LogError("prestate == currentState");
		}
		
		// After A→B this returns to A and sets preState to B, so repeated calls toggle. Right
		// after initState, preState is null and changeState logs and does nothing.
		changeState(preState);
	}

	//判断当前 状态 是不是state
	public bool isInState(State<T> state)
	{
		if(state == currentState)
			return true;
		return false;
	}
	
	//判断 preState
	public bool isPreState(State<T> state)
	{
		if(preState == state)
			return true;
		return false;
	}
	
	public void handleButtonDown(MyButton bt)
	{
		if(currentState != null)
		{
			currentState.onButtonDown(owner, bt);
		}
	}
	
	public void handleButtonUp(MyButton bt)
	{
		if(currentState != null)
			currentState.onButtonUp(owner, bt);
	}
	
	public void handleButtonClick(MyButton bt)
	{
		if(currentState != null)
			currentState.onButtonClick(owner, bt);
	}
	
	public bool handleBackPress()
	{
		if(currentState != null)
			return currentState.onBackPress(owner);
		// With no state, a back press reports true.
		return true;
	}
	
	public void handleHomePress()
	{
		if(currentState != null)
			currentState.onHomePress(owner);
	}
}
