/*
 * Holds the store screen's head object, back button, money label, buy buttons and their coin
 * labels.
 */
using UnityEngine;

public class UIStoreGetter : MonoBehaviour 
{
    public GameObject ojHead;
    public MyButton btBack;
    public GUIText txtMoney;
    public MyButton[] btBuyList;
    public GUIText[] txtMoneyAddList;
}
