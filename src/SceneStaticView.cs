/*
 * On high quality only, places one prefab copy at the local origin of each posList transform and
 * stores them in ojs; other quality levels create nothing.
 */
using UnityEngine;

/// <summary>
/// 场景装饰物
/// </summary>
public class SceneStaticView : MonoBehaviour
{
	public GameObject prefab;
	public Transform[] posList;
	public GameObject[] ojs;
	
	void Start ()
	{
		if(GameQuality.qualityLevel == QualityLevel.HIGH)
		{
			ojs = new GameObject[posList.Length];
			for(int i = 0; i < ojs.Length; ++i)
			{
				GameObject decoration = Instantiate(prefab) as GameObject;
				ojs[i] = decoration; 
				decoration.transform.parent = posList[i];
				decoration.transform.localPosition = Vector3.zero;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
