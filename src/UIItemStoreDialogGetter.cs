/*
 * Scene references for the item store dialog: buy, back, balance, price.
 */
using UnityEngine;

public class UIItemStoreDialogGetter : MonoBehaviour { public MyButton btBuy, btBack; public GUIText txtMoney, txtPrice; }
