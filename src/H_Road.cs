using UnityEngine;

/// <summary>
/// 公路车的赛道
/// </summary>
public class H_Road : H_MovableObject
{
    /// <summary>
    /// 公路车赛道的“碎片”，他们循环前进形成无尽公路
    /// </summary>
    public Transform[] roadParts;
    /// <summary>
    /// 当前碎片下标
    /// </summary>
    public int index;
    /// <summary>
    /// 赛道长度
    /// </summary>
    public float partLong;
    float deltaMove;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {

	}

	// Update is called once per frame
	void Update()
	{
		// All parts move by the same amount in a frame so gaps between them stay equal.
		deltaMove = getDeltaMove();
		for (int i = 0; i < roadParts.Length; i++)
		{
			move(roadParts[i], deltaMove);
		}
		// Parts must be ordered back to front with partLong between them, since the part that went
		// out of view is placed just ahead of the one before it.
		if (isMoveOver(roadParts[index]))
		{
			int preIndex = (index - 1 + roadParts.Length) %roadParts.Length;
			roadParts[index].position = roadParts[preIndex].position + Vector3.forward * partLong;
			// The index then moves to the next part due to pass the bottom.
			index = (index + 1) % roadParts.Length;
		}
	}
}
