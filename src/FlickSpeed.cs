/*
 * Estimates a smoothed speed from a stream of move and time samples. update writes each sample
 * into a fixed-size ring buffer, keeps running sums, and drops the oldest samples once the summed
 * time exceeds smoothTime. getSpeed divides the summed move by the summed time. Call reset before
 * each new gesture so old sums do not carry over.
 */
using UnityEngine;
using System.Collections;

//滑动速度处理类
public class FlickSpeed
{
	int length = 32;
	
	float[] deltaMoves;
	float[] deltaTimes;
	int headIndex;
	int tailIndex;
	
	float preAllMoves;
	float preAllTimes;
	
	float smoothTime = 1f;
	
	public FlickSpeed(int _length, float _smoothTime)
	{
		length = _length;
		deltaMoves = new float[length];
		deltaTimes = new float[length];
		
		smoothTime = _smoothTime;
	}
	
	public void reset()
	{
		headIndex = 0;
		tailIndex = 0;
		for(int i = 0; i < length; ++i)
		{
			deltaMoves[i] = 0;
			deltaTimes[i] = 0;
		}
		preAllMoves = 0;
		preAllTimes = 0;
	}
	
	int nextIndex(int index)
	{
		return (index + 1) % (length);
	}
	
	int lastIndex(int index)
	{
		return (index - 1 + length) % length;
	}
	
	int getBufferLength()
	{
		int count = headIndex - tailIndex;
		if(tailIndex > headIndex)
		{
			count = headIndex + this.length - tailIndex;
		}
		if(count < 1)
		{
			Debug.LogError("error calc in value smooth Queue Buffer");
			count = 1;	
		}
		return count;
	}
	
	public void update(float deltaMove, float deltaTime)
	{
		preAllMoves += deltaMove;
		preAllTimes += deltaTime;
		
		deltaMoves[headIndex] = deltaMove;
		deltaTimes[headIndex] = deltaTime;
		
		headIndex = nextIndex(headIndex);
		// Head catching tail means the buffer is full, so the oldest sample is dropped; one slot
		// always stays empty, so at most length - 1 samples count.
		if(headIndex == tailIndex)
		{
			preAllMoves -= deltaMoves[tailIndex];
			preAllTimes -= deltaTimes[tailIndex];
			tailIndex = nextIndex(tailIndex);
		}
		
		while(preAllTimes > smoothTime)
		{
			int nextTailIndex = nextIndex(tailIndex);
			// Stops with one sample left, so a single long frame still gives a speed.
			if(nextTailIndex == headIndex)
				break;
			
			preAllTimes -= deltaTimes[tailIndex];
			preAllMoves -= deltaMoves[tailIndex];
			
			tailIndex = nextTailIndex;
		}
	}
	
	public float getSpeed()
	{
		// With no time summed (after reset), the speed is 0 rather than a division by near zero.
		if(preAllTimes < 0.00001f)
			return 0;
		
		return preAllMoves / (preAllTimes);
	}
}
