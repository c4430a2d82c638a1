/// <summary>
/// Fires once per accumulated period. Time left over past the period is dropped, not carried into
/// the next one.
/// </summary>
public class Regulator
{
	//该Regulator的时间周期
	private float timePeriod; 
	private float timePeriodInverse; //为了优化 计算
	
	//记录上一次 计时
	private float timeStep;
	
	public Regulator()
	{
		timePeriod = 1f;
		timePeriodInverse = 1f;

		timeStep = 0f;
	}
	
	public Regulator(float timePeriod)
	{
		this.timePeriod = timePeriod;
		// A period of zero gives an infinite inverse, though isReady still fires every call.
		this.timePeriodInverse = 1f / timePeriod;
		
		timeStep = 0f;
	}
	
	/// <summary>
	/// 重置为零
	/// </summary>
	public void reset()
	{
		timeStep = 0f;
	}
	
	/// <summary>
	/// 强行使之准备好，下一次调用isReady,一定返回true
	/// </summary>
	public void forceReady()
	{
		// Pushes the step past the period so the next isReady returns true even if deltaTime is
		// zero.
		timeStep = timePeriod + 1;
	}
	
	/// <summary>
	/// 设置新的时间周期
	/// </summary>
	/// <param name="timePeriod">时间周期</param>
	public void setTimePeriod(float timePeriod)
	{
		this.timePeriod = timePeriod;
		//为了优化 计算
		this.timePeriodInverse = 1f / timePeriod;
	}
	
	/// <summary>
	/// 返回 规范过的 时间 ，以消除不同 帧率的 帧对时间的影响
	/// 1帧中的时间 ，获得的时候必须 乘以 timePeriod
	/// </summary>
	/// <returns>规范的时间</returns>
	public float getNormalizedTime()
	{
		return timeStep * timePeriodInverse;
	}
	
	public float getTime()
	{
		return timeStep;
	}
	
	
	/// <summary>
	/// 判断本次帧更新是否满足 逻辑 时间的要求
	/// 如果 满足 
	/// 	本次 时间流逝 则置为 零
	/// </summary>
	/// <param name="deltaTime">本次帧 消耗的时间</param>
	/// <returns>本次pass判断是否通过</returns>
	public bool isReady(float deltaTime)
	{
		timeStep += deltaTime;
		if(timeStep < timePeriod)
		{
			return false;
		}
		// Resets to zero instead of subtracting the period, so the effective interval drifts up by
		// part of a frame.
		timeStep = 0f;
		return true;
	}
}
