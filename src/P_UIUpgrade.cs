/*
 * Runs the garage upgrade screen for one category at a time: car, gun or rocket. setUpgradeType
 * points the screen's working arrays at that category's GameData and GameController tables, and
 * refreshState sorts the selected item into locked, unlocked but not bought, or bought.
 * showStateView and hideStateView swap in the lock button, the buy panel or the property bar to
 * match that state. Update runs a timed hide-then-show cycle whenever btLast or btNext moves the
 * selection. onButtonClick also serves the confirm and unlock-buy dialogs, which get it as their
 * callback; currentMoneyNeed is set when a dialog opens and charged when the dialog is confirmed.
 */
using UnityEngine;
using System;

public class P_UIUpgrade : UIBase
{
	/// <summary>
	/// Phase of the item-switch cycle that Update runs; btLast, btNext and btUnlock are ignored
	/// unless this is NULL.
	/// </summary>
	public SwitchState switchState;

	private const float swichHideTime = 0.5f;

	/// <summary>
	/// Seconds spent in the current SWITCH_HIDE or SWITCH_SHOW phase; it is reset to 0 at each
	/// phase change.
	/// </summary>
	private float timeFlag;

	public UIUpgradeType upgradeType;

	private const int WEAPON_PROPERTY_AMOUNTS = 4;

	private const int CAR_PROPERTY_AMOUNTS = 4;

	/// <summary>
	/// How many btUpgradeList buttons onButtonClick checks; it is 4 for every category, since both
	/// constants are 4.
	/// </summary>
	private int currentUpgradePropertyCount;

	public P_UIUpgradeGetter uiGetter;

	/// <summary>
	/// Row of the upgrade button last pressed. showSureDialog reads it, and upgradeItem gets it
	/// when the confirm dialog's OK arrives.
	/// </summary>
	private int currentUpgradeIndex;

	[HideInInspector]
	public int enterTypeIndex;

	/// <summary>
	/// This array and the ones below hold the references assigned in setUpgradeType, so writes such
	/// as boughtList[i] = true or a level increment change the GameData and GameController tables
	/// directly.
	/// </summary>
	private bool[] boughtList;

	/// <summary>
	/// Index of the item on show, kept within 0..boughtList.Length-1 by toLastIndex and
	/// toNextIndex.
	/// </summary>
	private int currentSubType;

	private int[] priceList;

	private int[] priceExtraList;

	private int[] missionLockList;

	private string[] nameList;

	/// <summary>
	/// Upgrade prices indexed as [item, current level, property].
	/// </summary>
	private int[,,] upgradPriceList;

	/// <summary>
	/// Upgrade level for each [item, property]; this screen raises it no higher than 5.
	/// </summary>
	private int[,] levelList;

	/// <summary>
	/// Price fixed when a confirm or unlock-buy dialog opens, and charged when that dialog is
	/// confirmed.
	/// </summary>
	private int currentMoneyNeed;

	public State state = State.BOUGHT;

	public static P_UIUpgrade instance;

	/// <summary>
	/// When false, the next btBuy press buys at once without a dialog and then sets this back to
	/// true.
	/// </summary>
	public bool isBuyShowSureDialog = true;

	/// <summary>
	/// Maps each visible upgrade row to its property column in levelList and upgradPriceList; the
	/// refresh*UpgradeView methods fill it.
	/// </summary>
	private int[] propertyIndexList = new int[4];

	/// <summary>
	/// Keeps the first instance as the singleton; a later duplicate only logs a warning and leaves
	/// instance and state as they were.
	/// </summary>
	protected void Awake()
	{
		if (instance != null && instance != this)
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
			return;
		}
		instance = this;
		state = State.BOUGHT;
	}

	protected void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	protected override MonoBehaviour internalGetUIGetter()
	{
		return uiGetter;
	}

	protected override void internalSetUIGetterNull()
	{
		uiGetter = null;
	}

	protected override void internalCreateUI()
	{
		// Builds the UI from prefabName under this transform and caches its getter; if creation
		// returns null, uiGetter keeps its previous value.
		GameObject uiObject = creator.createUI(transform, prefabName);
		if (uiObject != null)
		{
			uiGetter = uiObject.GetComponent<P_UIUpgradeGetter>();
		}
	}

	public override void show()
	{
		// Shows the current state's widgets and tells the tutorial the view was entered. For
		// rockets whose first entry is bought, the star ratings are refreshed; otherwise the
		// description panel is deactivated.
		base.show();
		switchState = SwitchState.SWITCH_SHOW;
		showStateView();
		MonoInstance<TutorialController>.instance.onRocketViewEnter();
		if (upgradeType == UIUpgradeType.ROCKET && GameData.boughtRocketList[0])
		{
			refreshStars(currentSubType);
		}
		else
		{
			uiGetter.ojDescribe.SetActiveRecursively(false);
		}
	}

	public override void hide()
	{
		hideStateView();
		uiGetter.btUnlock.gameObject.active = false;
		// The feature close-up is only closed when the carport is the current UI.
		if (MonoInstance<UISwitcher>.instance.getCurrentUI(false) == P_UICarport.instance)
		{
			MonoInstance<P_GameStateController>.instance.hideCurrentFeature();
		}
		GameData.saveAllData();
		// The base hide waits swichHideTime, so the hide animations can play out first.
		Invoke("doHide", swichHideTime);
	}

	/// <summary>
	/// Invoke in hide calls this by its name string, so renaming it breaks the delayed base hide.
	/// </summary>
	private void doHide()
	{
		base.hide();
	}

	private void Update()
	{
		switch (switchState)
		{
		case SwitchState.NULL:
			break;
		// Once the hide phase passes swichHideTime, the new selection is applied and its widgets
		// are shown. SWITCH_SHOW then runs another 0.5 s before input is accepted again.
		case SwitchState.SWITCH_HIDE:
			timeFlag += Time.deltaTime;
			if (timeFlag > swichHideTime)
			{
				// The state is captured before switchTo because refreshState may change it. The
				// old state's widgets are then switched off, since the hide clips only animate
				// them out.
				State previousState = state;
				switchTo();
				if (previousState != state)
				{
					switch (previousState)
					{
					case State.LOCKED:
						uiGetter.btUnlock.gameObject.active = false;
						break;
					case State.UNLOCKED_NOT_BOUGHT:
						uiGetter.ojBuy.SetActiveRecursively(false);
						break;
					case State.BOUGHT:
						uiGetter.ojPropertyBar.SetActiveRecursively(false);
						break;
					}
				}
				showStateView();
				timeFlag = 0f;
				switchState = SwitchState.SWITCH_SHOW;
			}
			break;
		case SwitchState.SWITCH_SHOW:
			timeFlag += Time.deltaTime;
			if (timeFlag > 0.5f)
			{
				timeFlag = 0f;
				switchState = SwitchState.NULL;
			}
			break;
		}
	}

	/// <summary>
	/// Handles the screen's own buttons and, as the callback handed to P_UIUnlockBuyDialog and
	/// UISureDialog, their buttons too. An upgrade-row press returns early after opening the
	/// confirm dialog.
	/// </summary>
	public override void onButtonClick(MyButton bt)
	{
		base.onButtonClick(bt);
		for (int i = 0; i < currentUpgradePropertyCount; i++)
		{
			if (bt == uiGetter.btUpgradeList[i])
			{
				currentUpgradeIndex = i;
				showSureDialog();
				return;
			}
		}
		if (bt == uiGetter.btLast)
		{
			// The selection index moves at once, but the new item only appears after Update's hide
			// phase; presses during a switch are dropped.
			if (switchState == SwitchState.NULL)
			{
				toLastIndex();
				switchState = SwitchState.SWITCH_HIDE;
				hideStateView();
			}
		}
		else if (bt == uiGetter.btNext)
		{
			if (switchState == SwitchState.NULL)
			{
				toNextIndex();
				switchState = SwitchState.SWITCH_HIDE;
				hideStateView();
			}
		}
		else if (bt == uiGetter.btUnlock)
		{
			if (switchState == SwitchState.NULL)
			{
				showSureUnlockBuyDialog();
			}
		}
		else if (bt == uiGetter.btBuy)
		{
			if (isBuyShowSureDialog)
			{
				showSureDialog();
			}
			else
			{
				// Direct purchase path, taken once after isBuyShowSureDialog was set false; it
				// charges the base price without opening a dialog.
				currentMoneyNeed = priceList[currentSubType];
				GameData.money -= currentMoneyNeed;
				UIHead.instance.refreshMoney(GameData.money);
				boughtList[currentSubType] = true;
				switchState = SwitchState.SWITCH_HIDE;
				hideStateView();
				MonoInstance<AudioController>.instance.play(AudioType.UPGRADE);
				isBuyShowSureDialog = true;
				logBuyEvent();
			}
		}
		if (P_UIUnlockBuyDialog.instance.uiGetter != null)
		{
			if (bt == P_UIUnlockBuyDialog.instance.uiGetter.btLater)
			{
				MonoInstance<UISwitcher>.instance.backToLastUI();
			}
			else if (bt == P_UIUnlockBuyDialog.instance.uiGetter.btUnlock_Buy)
			{
				// The price here is base price plus locked extra, set in showSureUnlockBuyDialog.
				// If money is short, the store opens as a dialog instead.
				if (GameData.money >= currentMoneyNeed)
				{
					GameData.money -= currentMoneyNeed;
					UIHead.instance.refreshMoney(GameData.money);
					boughtList[currentSubType] = true;
					switchState = SwitchState.SWITCH_HIDE;
					hideStateView();
					MonoInstance<UISwitcher>.instance.backToLastUI();
					MonoInstance<AudioController>.instance.play(AudioType.UPGRADE);
					logBuyEvent();
				}
				else
				{
					UIStore.instance.refreshMoney(GameData.money);
					UIStore.instance.isDialog = true;
					MonoInstance<UISwitcher>.instance.changeUI(UIStore.instance);
				}
			}
		}
		// OK applies either an upgrade or a purchase, depending on state. upgradeItem returns
		// false without charging when money is short, which sends the player to the store.
		if (bt == UISureDialog.instance.uiGetter.btOk)
		{
			if (state == State.BOUGHT)
			{
				if (upgradeItem(currentUpgradeIndex))
				{
					MonoInstance<UISwitcher>.instance.backToLastUI();
				}
				else
				{
					UIStore.instance.refreshMoney(GameData.money);
					UIStore.instance.isDialog = true;
					MonoInstance<UISwitcher>.instance.changeUI(UIStore.instance);
				}
			}
			else if (state == State.UNLOCKED_NOT_BOUGHT)
			{
				if (GameData.money >= currentMoneyNeed)
				{
					GameData.money -= currentMoneyNeed;
					UIHead.instance.refreshMoney(GameData.money);
					boughtList[currentSubType] = true;
					switchState = SwitchState.SWITCH_HIDE;
					hideStateView();
					MonoInstance<UISwitcher>.instance.backToLastUI();
					MonoInstance<AudioController>.instance.play(AudioType.UPGRADE);
					logBuyEvent();
				}
				else
				{
					UIStore.instance.refreshMoney(GameData.money);
					UIStore.instance.isDialog = true;
					MonoInstance<UISwitcher>.instance.changeUI(UIStore.instance);
				}
			}
		}
		else if (bt == UISureDialog.instance.uiGetter.btCancel)
		{
			MonoInstance<UISwitcher>.instance.backToLastUI();
		}
	}

	/// <summary>
	/// Opens the unlock-buy dialog for a locked item, with a mission number one higher than the
	/// lock value and the combined price. Example: lock 2, price 1000 and extra 500 show mission 3
	/// and ask 1500, with 1000 as the original price.
	/// </summary>
	private void showSureUnlockBuyDialog()
	{
		int missionIndex = missionLockList[currentSubType] + 1;
		int originalPrice = priceList[currentSubType];
		int lockedExtra = priceExtraList[currentSubType];
		currentMoneyNeed = originalPrice + lockedExtra;
		P_UIUnlockBuyDialog.instance.showDialog(missionIndex, currentMoneyNeed, originalPrice, onButtonClick);
	}

	/// <summary>
	/// Called on leaving the screen. An item not bought sends the switcher back to enterTypeIndex
	/// without a feature move; a bought item becomes the GameController's current car, gun or
	/// rocket type.
	/// </summary>
	public void checkSelectResult()
	{
		refreshState();
		if (state != State.BOUGHT)
		{
			MonoInstance<P_GameStateController>.instance.curerntSwitcher.toIndex(enterTypeIndex, false);
		}
		else if (upgradeType == UIUpgradeType.CAR)
		{
			GameController.carType = currentSubType;
		}
		else if (upgradeType == UIUpgradeType.GUN)
		{
			GameController.gunType = currentSubType;
		}
		else
		{
			GameController.rocketType = currentSubType;
		}
	}

	/// <summary>
	/// Sets currentMoneyNeed and opens the confirm dialog. For a bought item, the price is that of
	/// the row's property at its current level; nothing opens once that level reaches 5.
	/// </summary>
	private void showSureDialog()
	{
		if (state == State.BOUGHT)
		{
			int propertyIndex = propertyIndexList[currentUpgradeIndex];
			int level = levelList[currentSubType, propertyIndex];
			if (level < 5)
			{
				// Example: a property at level 2 reads upgradPriceList[item, 2, property], which
				// upgradeItem charges before raising it to 3.
				currentMoneyNeed = upgradPriceList[currentSubType, level, propertyIndex];
				UISureDialog.instance.isAddToUIStack = false;
				UISureDialog.instance.showSureDialog(currentMoneyNeed + " Upgrade?", onButtonClick, true);
			}
		}
		else if (state == State.UNLOCKED_NOT_BOUGHT)
		{
			currentMoneyNeed = priceList[currentSubType];
			UISureDialog.instance.isAddToUIStack = false;
			UISureDialog.instance.showSureDialog("Sure to Buy?", onButtonClick, true);
		}
	}

	/// <summary>
	/// Must run before show. It points every working array at the category's tables, starts on the
	/// GameController's current item, records that item as enterTypeIndex and computes state.
	/// </summary>
	public void setUpgradeType(UIUpgradeType type)
	{
		upgradeType = type;
		if (upgradeType == UIUpgradeType.CAR)
		{
			currentUpgradePropertyCount = CAR_PROPERTY_AMOUNTS;
		}
		else
		{
			currentUpgradePropertyCount = WEAPON_PROPERTY_AMOUNTS;
		}
		switch (upgradeType)
		{
		case UIUpgradeType.CAR:
			boughtList = GameData.boughtCarList;
			currentSubType = GameController.carType;
			priceList = GameController.carPriceList;
			priceExtraList = GameController.carPriceList_LockedExtra;
			missionLockList = GameController.carMissionLockList;
			nameList = GameController.carNameList;
			upgradPriceList = GameController.carUpgradePriceList;
			levelList = GameController.carLevelList;
			break;
		case UIUpgradeType.GUN:
			boughtList = GameData.boughtGunList;
			currentSubType = GameController.gunType;
			priceList = GameController.gunPriceList;
			priceExtraList = GameController.gunPriceList_LockedExtra;
			missionLockList = GameController.gunMissionLockList;
			nameList = GameController.gunNameList;
			upgradPriceList = GameController.gunUpgradePriceList;
			levelList = GameController.gunLevelList;
			break;
		case UIUpgradeType.ROCKET:
			boughtList = GameData.boughtRocketList;
			currentSubType = GameController.rocketType;
			priceList = GameController.rocketPriceList;
			priceExtraList = GameController.rocketPriceList_LockedExtra;
			missionLockList = GameController.rocketMissionLockList;
			nameList = GameController.rocketNameList;
			upgradPriceList = GameController.rocketUpgradePriceList;
			levelList = GameController.rocketLevelList;
			break;
		}
		enterTypeIndex = currentSubType;
		refreshState();
	}

	/// <summary>
	/// An item that is bought stays BOUGHT. Otherwise it unlocks when getUnlockedMission() is above
	/// its lock value: with lock 3, a result of 4 gives UNLOCKED_NOT_BOUGHT and 3 gives LOCKED.
	/// </summary>
	private void refreshState()
	{
		if (boughtList[currentSubType])
		{
			state = State.BOUGHT;
		}
		else if (GameController.getUnlockedMission() > missionLockList[currentSubType])
		{
			state = State.UNLOCKED_NOT_BOUGHT;
		}
		else
		{
			state = State.LOCKED;
		}
	}

	private void startShowBuy()
	{
		// The button, price and background start fully transparent before the show clip plays.
		uiGetter.ojBuy.SetActiveRecursively(true);
		uiGetter.btBuy.setAlpha(0f);
		uiGetter.txtPrice.setAlpha(0f);
		uiGetter.imgBuyBack.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		uiGetter.ojBuy.animation.Play("ui_carport_buy_show");
	}

	private void startHideBuy()
	{
		uiGetter.ojBuy.animation.Play("ui_carport_buy_hide");
	}

	private void startShowPropertyBar()
	{
		uiGetter.ojPropertyBar.SetActiveRecursively(true);
		// The bar is put back at its start offset before the move-in clip plays.
		uiGetter.ojPropertyBar.transform.localPosition = new Vector3(0f, -0.25f, 0f);
		uiGetter.ojPropertyBar.animation.Play("ui_carport_propertybar_move_in");
	}

	private void startHidePropertyBar()
	{
		uiGetter.ojPropertyBar.animation.Play("ui_carport_propertybar_move_out");
	}

	private void startShowLock()
	{
		uiGetter.btUnlock.gameObject.active = true;
	}

	private void startHideLock()
	{
		uiGetter.btUnlock.gameObject.active = false;
	}

	public void startShowName()
	{
		uiGetter.ojName.transform.position = new Vector3(0f, 0.35f, 0f);
		uiGetter.ojName.animation.Play("ui_carport_name_in");
	}

	public void startHideName()
	{
		uiGetter.ojName.animation.Play("ui_carport_name_out");
	}

	/// <summary>
	/// Starts the hide clips for the current state's widgets and for the name. The LOCKED unlock
	/// button has no clip; Update switches it off once the state changes.
	/// </summary>
	private void hideStateView()
	{
		switch (state)
		{
		case State.LOCKED:
			break;
		case State.UNLOCKED_NOT_BOUGHT:
			startHideBuy();
			break;
		case State.BOUGHT:
			startHidePropertyBar();
			break;
		}
		startHideName();
	}

	/// <summary>
	/// Deactivates the other states' widgets, then shows the current one; for BOUGHT it also fills
	/// the upgrade rows. The name text is set last.
	/// </summary>
	private void showStateView()
	{
		switch (state)
		{
		case State.LOCKED:
			uiGetter.ojPropertyBar.SetActiveRecursively(false);
			uiGetter.ojBuy.SetActiveRecursively(false);
			startShowLock();
			break;
		case State.UNLOCKED_NOT_BOUGHT:
			uiGetter.ojPropertyBar.SetActiveRecursively(false);
			uiGetter.btUnlock.gameObject.active = false;
			startShowBuy();
			uiGetter.txtPrice.text = priceList[currentSubType].ToString();
			break;
		case State.BOUGHT:
			uiGetter.ojBuy.SetActiveRecursively(false);
			startShowPropertyBar();
			uiGetter.btUnlock.gameObject.active = false;
			refreshPropertyBar();
			break;
		}
		startShowName();
		uiGetter.txtName.text = nameList[currentSubType];
	}

	/// <summary>
	/// Asks the current switcher, if there is one, to show the new item, passing true for its
	/// feature view, then recomputes state and, for rockets, the stars.
	/// </summary>
	private void switchTo()
	{
		if (MonoInstance<P_GameStateController>.instance.curerntSwitcher != null)
		{
			MonoInstance<P_GameStateController>.instance.curerntSwitcher.toIndex(currentSubType, true);
		}
		refreshState();
		if (upgradeType == UIUpgradeType.ROCKET)
		{
			refreshStars(currentSubType);
		}
	}

	private void toLastIndex()
	{
		// Adding the length keeps the result non-negative: with 3 items, index 0 becomes (0 - 1 +
		// 3) % 3 = 2.
		currentSubType = (currentSubType - 1 + boughtList.Length) % boughtList.Length;
	}

	private void toNextIndex()
	{
		currentSubType = (currentSubType + 1) % boughtList.Length;
	}

	/// <summary>
	/// Charges currentMoneyNeed, which showSureDialog set, then raises the mapped property level,
	/// capped at 5. It returns false with nothing charged when money is short.
	/// </summary>
	public bool upgradeItem(int index)
	{
		if (currentMoneyNeed > GameData.money)
		{
			return false;
		}
		GameData.money -= currentMoneyNeed;
		UIHead.instance.refreshMoney(GameData.money);
		int propertyIndex = propertyIndexList[index];
		if (levelList != null && levelList[currentSubType, propertyIndex] < 5)
		{
			levelList[currentSubType, propertyIndex]++;
		}
		refreshPropertyBar();
		MonoInstance<AudioController>.instance.play(AudioType.UPGRADE);
		return true;
	}

	public void refreshPropertyBar()
	{
		// Skipped while the getter's object is inactive, so state changes made then show up at the
		// next refresh.
		if (!uiGetter.gameObject.active)
		{
			return;
		}
		switch (upgradeType)
		{
		case UIUpgradeType.CAR:
			refreshCarUpgradeView();
			break;
		case UIUpgradeType.GUN:
			refreshGunUpgradeView();
			break;
		case UIUpgradeType.ROCKET:
			refreshRocketUpgradeView();
			break;
		}
	}

	private void refreshCarUpgradeView()
	{
		refreshItemView(uiGetter.upgradeItems[0], "Durability", GameController.carLevelList[currentSubType, 0]);
		refreshItemView(uiGetter.upgradeItems[1], "Gravity", GameController.carLevelList[currentSubType, 1]);
		refreshItemView(uiGetter.upgradeItems[2], "Alerter", GameController.carLevelList[currentSubType, 2]);
		// The Nitro Cap. row shows item index + 1 as its level and is always disabled; only rows
		// 0-2 get property columns.
		refreshItemView(uiGetter.upgradeItems[3], "Nitro Cap.", currentSubType + 1);
		propertyIndexList[0] = 0;
		propertyIndexList[1] = 1;
		propertyIndexList[2] = 2;
		uiGetter.upgradeItems[0].setIsUpgraded(GameController.carLevelList[currentSubType, 0] < 5);
		uiGetter.upgradeItems[1].setIsUpgraded(GameController.carLevelList[currentSubType, 1] < 5);
		uiGetter.upgradeItems[2].setIsUpgraded(GameController.carLevelList[currentSubType, 2] < 5);
		uiGetter.upgradeItems[3].setIsUpgraded(false);
	}

	private void refreshGunUpgradeView()
	{
		refreshWeaponUpgradeView(GameController.getGunProperty(currentSubType), levelList, currentSubType);
	}

	private void refreshRocketUpgradeView()
	{
		refreshWeaponUpgradeView(GameController.getRocketProperty(currentSubType), levelList, currentSubType);
	}

	/// <summary>
	/// Fills rows in order, but only for properties above 0.01. Example: with only magazineSize,
	/// damage and rate set, rows 0, 1 and 2 map to columns 1, 2 and 5. At most four may pass, since
	/// propertyIndexList holds four entries.
	/// </summary>
	private void refreshWeaponUpgradeView(WeaponProperty property, int[,] levelList, int type)
	{
		if (GameController.isLog)
		{
			Debug.Log(property);
		}
		int row = -1;
		if (property.amounts > 0.01f)
		{
			row++;
			refreshItemView(uiGetter.upgradeItems[row], "Ammo Cap.", levelList[type, 0]);
			propertyIndexList[row] = 0;
		}
		if (property.magazineSize > 0.01f)
		{
			row++;
			refreshItemView(uiGetter.upgradeItems[row], "Mag.Size", levelList[type, 1]);
			propertyIndexList[row] = 1;
		}
		if (property.damage > 0.01f)
		{
			row++;
			refreshItemView(uiGetter.upgradeItems[row], "Power", levelList[type, 2]);
			propertyIndexList[row] = 2;
		}
		if (property.damgeRadius > 0.01f)
		{
			row++;
			refreshItemView(uiGetter.upgradeItems[row], "Dmg.Radius", levelList[type, 3]);
			propertyIndexList[row] = 3;
		}
		if (property.attackRange > 0.01f)
		{
			row++;
			refreshItemView(uiGetter.upgradeItems[row], "Atk.Range", levelList[type, 4]);
			propertyIndexList[row] = 4;
		}
		if (property.rate > 0.01f)
		{
			row++;
			refreshItemView(uiGetter.upgradeItems[row], "Fire Rate", levelList[type, 5]);
			propertyIndexList[row] = 5;
		}
		if (property.accuracy > 0.01f)
		{
			row++;
			refreshItemView(uiGetter.upgradeItems[row], "Accuracy", levelList[type, 6]);
			propertyIndexList[row] = 6;
		}
		if (property.controlTime > 0.01f)
		{
			row++;
			refreshItemView(uiGetter.upgradeItems[row], "Ctrl.Time", levelList[type, 7]);
			propertyIndexList[row] = 7;
		}
		// Every one of the four mapped rows gets its button enabled below level 5 and disabled at
		// 5 or more.
		for (int i = 0; i < propertyIndexList.Length; i++)
		{
			if (levelList[type, propertyIndexList[i]] >= 5)
			{
				uiGetter.upgradeItems[i].setIsUpgraded(false);
			}
			else
			{
				uiGetter.upgradeItems[i].setIsUpgraded(true);
			}
		}
	}

	private void refreshItemView(P_UIUpgradeItem item, string name, int upgradeLevel)
	{
		item.setName(name);
		item.refreshLevelProgress(upgradeLevel);
	}

	/// <summary>
	/// Enables the first N star images for each rating: 3 power stars out of 5 images enables
	/// images 0-2.
	/// </summary>
	private void refreshStars(int index)
	{
		int powerStars = GameController.rocketPowerStars[index];
		int rangeStars = GameController.rocketRangeStars[index];
		for (int i = 0; i < uiGetter.imgStarsPower.Length; i++)
		{
			uiGetter.imgStarsPower[i].enabled = i < powerStars;
		}
		for (int j = 0; j < uiGetter.imgStarsRange.Length; j++)
		{
			uiGetter.imgStarsRange[j].enabled = j < rangeStars;
		}
	}

	/// <summary>
	/// Reports the purchase through Platform with the item index, choosing the car, gun or rocket
	/// event by category.
	/// </summary>
	private void logBuyEvent()
	{
		if (upgradeType == UIUpgradeType.CAR)
		{
			Platform.flurryEvent_onBuyCar(currentSubType);
		}
		else if (upgradeType == UIUpgradeType.GUN)
		{
			Platform.flurryEvent_onBuyGun(currentSubType);
		}
		else
		{
			Platform.flurryEvent_onBuyRocket(currentSubType);
		}
	}

	public enum SwitchState
	{
		NULL,
		SWITCH_HIDE,
		SWITCH_SHOW
	}

	public enum UIUpgradeType
	{
		CAR,
		GUN,
		ROCKET
	}

	/// <summary>
	/// Derived by refreshState; selects which widgets showStateView and hideStateView handle.
	/// </summary>
	public enum State
	{
		LOCKED,
		UNLOCKED_NOT_BOUGHT,
		BOUGHT
	}
}
