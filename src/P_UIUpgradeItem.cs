/*
 * Shows one upgrade row: a name, a level bar whose width is a fraction of its starting width out
 * of five levels, and an upgrade button that can be greyed out and set to ignore input.
 */
using UnityEngine;

public class P_UIUpgradeItem : MonoBehaviour
{
	private const int LEVEL_COUNT = 5;

	public MyButton btUpgrade;

	public GUIText txtName;

	public GUITexture imgLevelProgress;

	public Texture texUpgraded;

	public Texture texUnUpgraded;

	private float levelProgressMaxLength;

	private bool isInit;

	private void init()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;
		levelProgressMaxLength = imgLevelProgress.pixelInset.width;
	}

	private void Start()
	{
		init();
	}

	public void setName(string name)
	{
		txtName.text = name;
	}

	/// <summary>
	/// Example: level 3 gives 3/5 = 0.6, so a bar 200 pixels wide becomes 120. init also runs here
	/// in case this call comes before Start.
	/// </summary>
	public void refreshLevelProgress(int level)
	{
		init();
		float progress = (float)level / LEVEL_COUNT;
		imgLevelProgress.pixelInset = new Rect(imgLevelProgress.pixelInset.x, imgLevelProgress.pixelInset.y, levelProgressMaxLength * progress, imgLevelProgress.pixelInset.height);
	}

	public void setIsUpgraded(bool enable)
	{
		if (enable)
		{
			btUpgrade.changeMainTexture(texUpgraded);
			btUpgrade.isExtraIgnoreInput = false;
		}
		else
		{
			btUpgrade.changeMainTexture(texUnUpgraded);
			btUpgrade.isExtraIgnoreInput = true;
		}
	}
}
