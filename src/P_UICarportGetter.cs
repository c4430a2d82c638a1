/*
 * Holds the carport screen's play and upgrade buttons plus the badge objects and texts that
 * P_UICarport fills with buyable counts.
 */
using UnityEngine;

public class P_UICarportGetter : MonoBehaviour
{
	public MyButton btPlay;

	public MyButton btUpgradeCar;
	public MyButton btUpgradeGun;
	public MyButton btUpgradeRocket;

    public GameObject ojCanBuyNum_Car;
    public GameObject ojCanBuyNum_Gun;
    public GameObject ojCanBuyNum_Rocket;

    public GUIText txtCanBuyNum_Car;
    public GUIText txtCanBuyNum_Gun;
    public GUIText txtCanBuyNum_Rocket;
}
