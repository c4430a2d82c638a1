/*
 * Holds the inspector references to the upgrade screen's widgets, which P_UIUpgrade reads after it
 * creates the UI prefab.
 */
using UnityEngine;

public class P_UIUpgradeGetter : MonoBehaviour
{
	public P_UIUpgradeItem[] upgradeItems;

	public MyButton[] btUpgradeList;

	public GameObject ojPropertyBar;

	public MyButton btLast;

	public MyButton btNext;

	public MyButton btUnlock;

	public GameObject ojName;

	public GUIText txtName;

	public GameObject ojBuy;

	public MyText txtPrice;

	public MyButton btBuy;

	public GUITexture imgBuyBack;

	public GameObject ojDescribe;

	public GUITexture[] imgStarsPower;

	public GUITexture[] imgStarsRange;
}
