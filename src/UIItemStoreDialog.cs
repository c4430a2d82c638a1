using UnityEngine;

public class UIItemStoreDialog : UIBase { public static UIItemStoreDialog instance; public void showItemDialog(ItemType item) { } }
