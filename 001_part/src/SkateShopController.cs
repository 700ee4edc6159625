/*
 * Runs an in-game store screen with five categories (supplies, upgrades, guns, suits, coins), each
 * with a category button, an icon and a scroll list, driven by gamepad input or by button
 * callbacks. Coins, ownership flags, equipped indices, ammo and health all live in PlayerPrefs, so
 * every purchase or equip is a write to those keys. A frame's input reaches GamepadControl, which
 * moves focus between the category bar (lockScrollControl true) and a list (false). List snaps go
 * through SnapDelegate, which records prevItem and starts OnStartSnap2D/3D; those call
 * BringInDescription, which sets the price text and decides whether the action button shows.
 * BuyItem then routes to ConfirmBuy, Purchase or ActivateItem. Coin items instead start ad or
 * store coroutines that run TestConnection first and are answered through UnityAdsCallback or
 * UnibillResult, which credit buyCoinAmount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class SkateShopController : MonoBehaviour{
	/// <summary>
	/// Dismissed in Awake and given "Main Panel" in Start; GamepadControl does nothing until this
	/// manager reports a current panel.
	/// </summary>
	public UIPanelManager PanelManager;

	[Header("QuitScreen")]
	public GameObject QuitScreen;
	public AudioSource Sound_BackButton;
	public GameObject FadeObj;
	/// <summary>
	/// Main camera object, looked up in Awake; FadeOut tweens its audio volume to zero.
	/// </summary>
	GameObject SoundTrack;
	public GameObject LoadingScreen;

	[Header("Wallet")]
	public SpriteText Text_PlayerCoins;

	[Header("Text Color")]
	public Color Color_InsufficientFunds = Color.red;
	public Color Color_FundsAvailable = Color.yellow;
	public Color Color_AlreadyPurchased = Color.white;
	public Color Color_CurrentlyEquipped = Color.green;

	[Header("Category Buttons")]
	public UIButton Button_Supplies;
	public UIButton Button_Upgrades;
	public UIButton Button_Guns;
	public UIButton Button_Suits;
	public UIButton Button_Coins;
	public AudioSource SelectSound;

	[Header("Category Icons")]
	public GameObject Roboto_Cinematic;
	public float SpectatorRotateSpeed = 60;
	public GameObject Icon_Supplies;
	public GameObject Icon_Upgrades;
	public GameObject Icon_Guns;
	public GameObject Icon_Suits;
	public GameObject Icon_Coins;

	public Vector3 ActiveScale = Vector3.one;
	public Color ActiveColor = Color.green;
	public Color SuspendedColor = Color.green;
	public Color InactiveColor = Color.white;
		
	/// <summary>
	/// Category button last chosen by SetScrollLists. SuspendCurrentCategoryButton and
	/// ReactivateCurrentCategoryButton recolour it, so they need SetScrollLists to have run at
	/// least once.
	/// </summary>
	UIButton activeButton;
	

	[Header("Scroll Lists")]
	public UIScrollList SuppliesScrollList;
	public UIScrollList UpgradesScrollList;
	public UIScrollList GunScrollList;
	public UIScrollList SuitScrollList;
	public UIScrollList CoinScrollList;
	public AudioSource ScollListSelectSound;
	public float DelayBeforeAutoSnap = 0.2f;
	public float AutoSnapTime = 0.5f;
	
	/// <summary>
	/// Index of the scroll list now shown: 0 supplies, 1 upgrades, 2 guns, 3 suits, 4 coins, and -1
	/// before any list is opened. MoveRight and MoveLeft do nothing for any other value, and each
	/// To*List method returns early when this already matches, except when DevicePrefs.OnFireTv is
	/// set.
	/// </summary>
	int CurrentList = -1;
	
	[Header("Snap Values")]
	public Vector3 SnapScale2D;
	public Vector3 SnapScale3D;
	public float SnapTime;
	public float SnapDelay;
	public iTween.EaseType SnapEaseType;
	public iTween.EaseType ShrinkEaseType;
	public AudioSource ItemSelectSound;
	
	/// <summary>
	/// Item the current list last snapped to. SnapDelegate sets it and DeactivateList clears it.
	/// ActivateItem, BuyItem, GetNextLevelForGun and the description code all read its name, so
	/// they depend on a snap having happened first.
	/// </summary>
	GameObject prevItem;
	/// <summary>
	/// True for the upgrade, gun and suit lists and false for supplies and coins. It selects
	/// OnStartSnap3D over OnStartSnap2D and SnapScale3D over SnapScale2D.
	/// </summary>
	bool ListOf3DObjects;
	
	[Header("Dynamic Ammo Items")]
	public GameObject Item_AmmoBounceGun;
	public RemoveFromListIfUnavailable Item_AmmoLaser;
	public RemoveFromListIfUnavailable Item_AmmoShotgun;
	public RemoveFromListIfUnavailable Item_AmmoDoubleLaser;
	public RemoveFromListIfUnavailable Item_AmmoBazooka;
	public UISlider HealthMeter;
	public GameObject[] HealthBars;
	public UISlider[] HealthBarsSliders;

	[Header("Dynamic Upgrade Items")]
	public GameObject Item_UpgradeBounceGun;
	public RemoveFromListIfUnavailable Item_UpgradeLaser;
	public RemoveFromListIfUnavailable Item_UpgradeShotgun;
	public RemoveFromListIfUnavailable Item_UpgradeDoubleLaser;
	public RemoveFromListIfUnavailable Item_UpgradeBazooka;

	[Header("Description Box")]
	public GameObject DescriptionBox;
	public SpriteText Text_Title;
	public SpriteText Text_Description;
	public SpriteText Text_Price;
	public Vector3 DescriptionPunchForce;
	public float DescriptionPunchTime;
	public float DescriptionDelay;
	
	
	[Header("Buy Button")]
	public UIButton Button_Action;
	public GameObject Legend_Action;


	[Header("Back Button")]
	public SpriteText Text_Legend_Back;
	
	
	[Header("Confirm Box")]
	public GameObject ConfirmBox;
	public SpriteText Text_BuyPanelDescription;
	public Transform StoreItems;
	public AudioSource ConfirmSound;
	[Header("Network")]
	public GameObject NetworkErrorContainer;
	public SpriteText Text_NetworkErrorMsg;
	public UIButton Button_NetworkError;
	/// <summary>
	/// Written by TestConnection and read by the purchase coroutines once that coroutine has
	/// finished.
	/// </summary>
	bool connected = true;
	
	
	[Header("Everyplay Interface")]
	public GameObject EveryplayContainer;
	public UIStateToggleBtn ToggleButton_Everyplay;
	[System.NonSerialized]
	public static bool EveryplayActive = false;
	
	[Header("Debug")]
	public SpriteText Text_Debug;
	
	
	/// <summary>
	/// Parent whose children SetItem shows or hides. BuyItem assigns it from StoreItems just before
	/// ActivateChosenItem.
	/// </summary>
	Transform Items;
	bool valuesUpdated;
	/// <summary>
	/// Set one second after Start. Until then SetScrollLists will not reveal Roboto_Cinematic.
	/// </summary>
	bool initComplete;

	[Header("Gamepad Control")]
	public float autoAxisTimeOut = 1;

	/// <summary>
	/// With axisTimeOut, this lets one stick push give one move. A new move needs the stick
	/// released, or autoAxisTimeOut seconds to pass, which gives auto-repeat while it is held.
	/// </summary>
	bool releasedAxis = true;
	float axisTimeOut;
	/// <summary>
	/// True while focus is on the category bar and false while it is inside a scroll list.
	/// Horizontal scrolling, the meaning of Jump and Button1, and whether descriptions appear all
	/// depend on it.
	/// </summary>
	bool lockScrollControl = true;
	/// <summary>
	/// Coins credited when an ad finishes or a store purchase succeeds. BringInDescription
	/// overwrites it with the parsed price text whenever a coin item is described.
	/// </summary>
	int buyCoinAmount = 1000;
	/// <summary>
	/// Category index 0–4 chosen by SetScrollLists, or -1 before any choice.
	/// ActivateSelectedScrollList and ActivateSelectedCategory do nothing while it is -1.
	/// </summary>
	int activeButtonIdx=-1;
	/// <summary>
	/// Sets the starting state before Start runs: audio, debug text, panels, boxes and icons
	/// hidden, and gamepad button navigation paused until MoveUp resumes it.
	/// </summary>
	public virtual void Awake () {
		
		
		SoundTrack = Camera.main.gameObject;
		// Full volume is the stored MusicVolume preference. ExitGame drops it to 0.2 times that
		// value, and CancelExit restores it.
		AudioListener.volume = 1.0f * PlayerPrefs.GetFloat("MusicVolume");
		
		if(!DevicePrefs.ShowOnScreenDebugText){
			Text_Debug.gameObject.SetActive(false);
		}
		
		PanelManager.Dismiss();
		
		DismissDescriptionBox();
		
		FadeObj.SetActive(false);
		DismissAllCategoryIcons();
		
		gameObject.SendMessage("PauseGamepadButtonControl");
		
		// The recording toggle is shown only when the queued scene is a level and the recorder
		// manager exists and is ready; otherwise the container is hidden and recording is forced
		// off.
		if(IsNextSceneLevel() && EveryPlayController.Manager && EveryPlayController.Manager.IsReady()){
			BringInEveryplayInterface();
		}
		else {
			DismissEveryplayInterface();
		}	
	}
	
	/// <summary>
	/// Coroutine. All five lists report snaps to the one SnapDelegate, so only CurrentList and
	/// ListOf3DObjects tell them apart.
	/// </summary>
	public virtual IEnumerator Start () {
		
		// Initialize list callbacks.
		SuppliesScrollList.AddItemSnappedDelegate(SnapDelegate);
		UpgradesScrollList.AddItemSnappedDelegate(SnapDelegate);
		GunScrollList.AddItemSnappedDelegate(SnapDelegate);
		SuitScrollList.AddItemSnappedDelegate(SnapDelegate);
		CoinScrollList.AddItemSnappedDelegate(SnapDelegate);
		
		// Set default list content
		if(DevicePrefs.OnFireTv){
			// With DevicePrefs.OnFireTv, focus stays on the category bar and MoveDown is invoked
			// after one second. Since lockScrollControl starts true, that call goes ahead. Other
			// devices unlock list scrolling at once.
			Invoke("MoveDown",1.0f);
		}
		else {
			lockScrollControl = false;
		}
		PanelManager.BringIn("Main Panel");
		
		
		// The one-second wait means initComplete is only set after the panel has been brought in.
		yield return new WaitForSeconds(1f);
		
		initComplete = true;
	}
		
	/// <summary>
	/// True unless the queued scene is the title menu, any "LevelSelect_W" scene, or missing. A
	/// missing key returns the "_not_set_" marker passed as the default.
	/// </summary>
	public virtual bool IsNextSceneLevel () {
		string queuedScene = Globals.GetString("QueuedScene","_not_set_");
		return ! (queuedScene=="TitleMenu" || queuedScene.Contains("LevelSelect_W") || queuedScene=="_not_set_");
	}
	    
	
	public virtual void BringInEveryplayInterface () {
		EveryplayActive = false;
		EveryplayContainer.SetActive(true);
	}
	
	/// <summary>
	/// Toggle state 0 means recording on; any other state means off.
	/// </summary>
	public virtual void EveryplayToggled () {
		if(ToggleButton_Everyplay.StateNum==0)
			EveryplayActive = true;
		else
			EveryplayActive = false;
		
		print("Everyplay Set to "+(EveryplayActive ? "Active":"Inactive"));
	}
	
	public virtual void DismissEveryplayInterface () {
		EveryplayActive = false;
		EveryplayContainer.SetActive(false);
	}
	
	/// <summary>
	/// Coroutine. Shows the loading screen and waits for TestConnection to finish before reading
	/// connected.
	/// </summary>
	public virtual IEnumerator PlayIncentivizedAd () {
		BringInLoadingScreen();
		yield return StartCoroutine("TestConnection");
		
		if(!connected){
			// When offline and DevicePrefs.OnFireTv is not set, the component is disabled. This
			// stops Update and all input here, leaving only the network error box that
			// TestConnection raised.
			if(!DevicePrefs.OnFireTv){
				enabled = false;
			}
			DismissLoadingScreen();
			
		}
		else {
			if(UnityAdController.Manager && UnityAdController.Manager.IsReady("incentivisedVideoZone")) {
				// The ad result comes back by name through UnityAdsCallback on this object, which
				// also dismisses the loading screen.
				UnityAdController.Manager.PlayAd("incentivisedVideoZone",gameObject,"UnityAdsCallback");
			}
			else {
				DismissLoadingScreen();
				// This error keeps the dismiss action rather than Quit, so the shop stays usable.
				BringInNetworkError("THERE WAS AN ISSUE INITIALIZING THE INCENTIVE PROGRAM.\nPLEASE TRY COMING BACK AGAIN LATER.",false);
			}
		}
	}
	
	/// <summary>
	/// Credits buyCoinAmount only when the video completed, e.g. balance 250 and amount 1000 give
	/// 1250, and the balance is saved at once. The loading screen is dismissed whether or not the
	/// video completed.
	/// </summary>
	public virtual void UnityAdsCallback(bool videoCompleted){
		if(videoCompleted){
			int newBalance = PlayerPrefs.GetInt("PlayerCoins") + buyCoinAmount;
			Text_PlayerCoins.Text = newBalance.ToString();
			PlayerPrefs.SetInt("PlayerCoins",newBalance);
			PlayerPrefs.Save();
			ConfirmSound.Play();
		}
		
		DismissLoadingScreen();
	}
	
	/// <summary>
	/// Coroutine. item is the store index 0–4, passed by ActivateItem for Coins_01 to Coins_05. On
	/// success the loading screen stays up until UnibillResult arrives.
	/// </summary>
	public virtual IEnumerator MakeUnibillPurchase(int item){
		BringInLoadingScreen();
		yield return StartCoroutine("TestConnection");
		if(!connected){
			if(!DevicePrefs.OnFireTv){
				enabled = false;
			}
			DismissLoadingScreen();
		}
		else {
			UnibillController.Me.InitiatePurchase(item,gameObject,"UnibillResult");
		}
	}
	
	
	/// <summary>
	/// Coroutine that sets connected for its caller. It fails at once when the device reports no
	/// reachability. Otherwise it sends a ping to a fixed host and counts the network as up if the
	/// ping completes within two seconds of Time.time.
	/// </summary>
	public virtual IEnumerator TestConnection(){
		connected = true;
		if(Application.internetReachability == NetworkReachability.NotReachable){
			connected = false;
			
			BringInNetworkError("ROBOTO REQUIRES AN INTERNET CONNECTION TO PLAY.\nPLEASE CONNECT TO A NETWORK VIA WIFI OR YOUR MOBILE DATA PROVIDER",true);
			
			yield break;
		}
		
		

		
		
		Ping ping = new Ping("8.8.8.8");
		float pingStartTime = Time.time;	
		// Time.time is scaled time, so while Time.timeScale is 0 (quit screen, lost focus) this
		// window does not advance.
		while(Time.time - pingStartTime < 2.0f){
			if(ping.isDone){
				yield break;
			}
			yield return null;
		}
		// Both failures set the error button to Quit, so the user cannot return to the shop from
		// them.
		connected = false;
		
		BringInNetworkError("THERE WAS AN ERROR CONNECTING TO THE SERVER.\nPLEASE VERIFY THAT YOU CAN CONNECT TO THE INTERNET",true);
	}
	
	

	
	
	
	
	
	/// <summary>
	/// Shows the error box. With DevicePrefs.OnFireTv the message is replaced by a fixed purchase
	/// message and the button's target is left as it was. Elsewhere the button invokes Quit or
	/// DismissNetworkError by method name.
	/// </summary>
	public virtual void BringInNetworkError (string msg, bool makeButtonQuitApplication) {
		NetworkErrorContainer.SetActive(true);
		
		if(DevicePrefs.OnFireTv){
			Text_NetworkErrorMsg.Text = "CANNOT MAKE PURCHASE AT THIS TIME.\nCHECK YOUR INTERNET CONNECTION AND TRY AGAIN.";
		}
		else {
			Text_NetworkErrorMsg.Text = msg;
			
			if(makeButtonQuitApplication) {
				Button_NetworkError.methodToInvoke = "Quit";
			}
			else {
				Button_NetworkError.methodToInvoke = "DismissNetworkError";
			}
		}
	}
	
	public virtual void DismissNetworkError () {
		NetworkErrorContainer.SetActive(false);
	}
	
	
	/// <summary>
	/// Gamepad navigation is skipped while the quit screen is up, so Jump there confirms the quit
	/// instead of also buying or entering a list.
	/// </summary>
	public virtual void Update () {
		
		if(!QuitScreen.activeSelf) GamepadControl();
		
		if(!DevicePrefs.OnFireTv){
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("BackXbox")) ExitGame();
		}
		
		// While the quit screen shows, Jump quits and Button1 closes the screen.
		if(Input.GetButtonDown("Jump")) if(QuitScreen.activeSelf) Quit();
		if(Input.GetButtonDown("Button1")){
			if(QuitScreen.activeSelf) if(QuitScreen.activeSelf) {
				Sound_BackButton.Play();
				CancelExit();
			}

		}		
	}
	
	/// <summary>
	/// Debug helper: Fire1 adds 10000 coins, L removes 500, and keypad 3–7 sets maximum health to
	/// 3–7 through HealthMeterChange, which also swaps the health bar.
	/// </summary>
	public virtual void DebugInput () {
		int coins = default(int);
		if (Input.GetButtonDown("Fire1")){
			coins = PlayerPrefs.GetInt("PlayerCoins");
			coins += 10000;
			PlayerPrefs.SetInt("PlayerCoins", coins);
			Text_PlayerCoins.Text = coins.ToString();
		}
		
		if (Input.GetKeyDown("l")){
			coins = PlayerPrefs.GetInt("PlayerCoins");
			coins -= 500;
			PlayerPrefs.SetInt("PlayerCoins", coins);
			Text_PlayerCoins.Text = coins.ToString();
		}
		
		if(Input.GetKeyDown(KeyCode.Keypad3)) HealthMeterChange(0);
		if(Input.GetKeyDown(KeyCode.Keypad4)) HealthMeterChange(1);
		if(Input.GetKeyDown(KeyCode.Keypad5)) HealthMeterChange(2);
		if(Input.GetKeyDown(KeyCode.Keypad6)) HealthMeterChange(3);
		if(Input.GetKeyDown(KeyCode.Keypad7)) HealthMeterChange(4);
	}
	
	/// <summary>
	/// Input goes to the first open layer: the network error box, then the confirm box, then the
	/// main panel. Other panels get no gamepad handling here.
	/// </summary>
	public virtual void GamepadControl () {
		float horizontalAxis=0,verticalAxis=0;
		if(PanelManager.CurrentPanel != null){
			if (NetworkErrorContainer.activeSelf){
				if(Input.GetButtonDown("Jump")) DismissNetworkError();
			}
			else if(ConfirmBox.activeSelf){
				if(Input.GetButtonDown("Jump")){
					ConfirmBuy();
				}
				else if(Input.GetButtonDown("Button1")){
					CancelBuy();
				}
			}
			else if(PanelManager.CurrentPanel.name == "Main Panel"){
				
				// GATHER EXTRA FireTV INPUT
				if(DevicePrefs.OnFireTv){
					// With DevicePrefs.OnFireTv, stick and d-pad axes are summed and clamped to
					// [-1, 1]. The d-pad vertical axis is subtracted, so its sign runs opposite to
					// Vertical.
					horizontalAxis = Mathf.Clamp(Input.GetAxis("Horizontal") + Input.GetAxis("FireTVDpadHorizontal"),-1,1);
					verticalAxis = Mathf.Clamp(Input.GetAxis("Vertical") - Input.GetAxis("FireTVDpadVertical"),-1,1);
					float spectatorRotation = Mathf.Clamp(Input.GetAxis("RThumbStickHorizontalXBox")
					                                       + Input.GetAxis("RThumbStickHorizontalFireTV"),-1,1);
					// The right stick turns the preview model only while focus is on the category
					// bar, at SpectatorRotateSpeed degrees per second at full deflection. For
					// example, 60 × 1 × 0.5 s gives 30 degrees.
					if(lockScrollControl) Roboto_Cinematic.transform.Rotate(Vector3.up*SpectatorRotateSpeed*spectatorRotation*Time.deltaTime);
				}
				
				if(!DevicePrefs.OnFireTv){
					horizontalAxis = Input.GetAxis("Horizontal");
					verticalAxis = Input.GetAxis("Vertical");	
				}
				
				
				// A move fires only past 0.9 deflection and only after release. Release means both
				// axes under 0.1 or Time.time passing axisTimeOut. With autoAxisTimeOut 1, holding
				// right repeats MoveRight about once a second.
				if(releasedAxis){
					// Checks the horizontal axis
					if(!lockScrollControl && (Mathf.Abs(horizontalAxis) > 0.9f)){
						releasedAxis = false;
						axisTimeOut = Time.time+autoAxisTimeOut;
						
						if(horizontalAxis > 0){
							MoveRight();				
						}		
						else {
							MoveLeft();
						}
					}
					// Checks the vertical axis
					if(Mathf.Abs(verticalAxis) > 0.9f){
						releasedAxis = false;
						axisTimeOut = Time.time+autoAxisTimeOut;
						
						if(verticalAxis < 0){
							MoveDown();	
						}
						else {
							MoveUp();
						}	
						
					}
				}
				else {
					if( ( Mathf.Abs(horizontalAxis) < 0.1f && Mathf.Abs(verticalAxis) < 0.1f ) 
						|| Time.time > axisTimeOut){
						releasedAxis = true;	
					}
				}
				
				
					
				
				// On the category bar, Jump enters the list. Inside a list, it buys only when the
				// action button (or legend) is visible, which BringInDescription decides.
				if(Input.GetButtonDown("Jump")) {
					if(lockScrollControl){
						MoveDown();	
					}
					else {
						if(IsActionAvailable()){
							BuyItem();
						}
					}
					
				}
				
				else if(Input.GetButtonDown("Button1")) {
					if(lockScrollControl){
						Back();	
					}
					else {
						MoveUp();
					}
				}
					
				
			}
		}
	}
	
	/// <summary>
	/// For a CurrentList outside 0–4, result stays false and nothing else happens.
	/// </summary>
	public virtual void MoveRight (){
		bool result = default(bool);
		
		if (CurrentList == 0)
			result = SuppliesScrollList.ScrollToNextItem(AutoSnapTime); 
		else if (CurrentList == 1)
			result = UpgradesScrollList.ScrollToNextItem(AutoSnapTime); 
		else if (CurrentList == 2)
			result = GunScrollList.ScrollToNextItem(AutoSnapTime); 
		else if (CurrentList == 3)
			result = SuitScrollList.ScrollToNextItem(AutoSnapTime); 
		else if (CurrentList == 4)
			result = CoinScrollList.ScrollToNextItem(AutoSnapTime); 
			
		
		
		if(result){
			// If the MoveNext/MovePrevious deletegate returns false this assumes
			// the list has reached an end. SO we only issue this code IF scrolling happens properly.
			DisableActionButton();
			DismissDescriptionBox();	
		}
	}
		
	public virtual void MoveLeft (){
		bool result = default(bool);
		
		if (CurrentList == 0)
			result = SuppliesScrollList.ScrollToPreviousItem(AutoSnapTime); 
		else if (CurrentList == 1)
			result = UpgradesScrollList.ScrollToPreviousItem(AutoSnapTime); 
		else if (CurrentList == 2)
			result = GunScrollList.ScrollToPreviousItem(AutoSnapTime); 
		else if (CurrentList == 3)
			result = SuitScrollList.ScrollToPreviousItem(AutoSnapTime); 
		else if (CurrentList == 4)
			result = CoinScrollList.ScrollToPreviousItem(AutoSnapTime); 
		
		
		if(result){
			// If the MoveNext/MovePrevious deletegate returns false this assumes
			// the list has reached an end. SO we only issue this code IF scrolling happens properly.
			DisableActionButton();
			DismissDescriptionBox();
		}
	}
	/// <summary>
	/// No-op when focus is already on the category bar. ActivateSelectedCategory swaps the list for
	/// its icon and hides every scroll list. DeactivateList resets item scales and clears prevItem,
	/// so re-entering the list snaps fresh.
	/// </summary>
	public virtual void MoveUp (){
		if(lockScrollControl) return;
		
		Text_Legend_Back.Text = "LET'S GO!";
		
		lockScrollControl = true;
		
		gameObject.SendMessage("ResumeGamepadButtonControl");
		SelectSound.Play();
		EnableActionButton("SELECT");
		DismissDescriptionBox();
		ActivateSelectedCategory();
		DeactivateList();
		ReactivateCurrentCategoryButton();	
	}
	
	/// <summary>
	/// No-op when focus is already in a list. It opens the list for activeButtonIdx and greys the
	/// other category labels, while gamepad button navigation stays paused until MoveUp.
	/// </summary>
	public virtual void MoveDown (){
		if(!lockScrollControl) return;
		SelectSound.Play();
		
		Text_Legend_Back.Text = "BACK";
		
		lockScrollControl = false;
		gameObject.SendMessage("PauseGamepadButtonControl");
		ActivateSelectedScrollList();
		SuspendCurrentCategoryButton();
	}
	
	
	
	/// <summary>
	/// With DevicePrefs.OnFireTv the action is shown as a legend object rather than a button, so
	/// availability is read from whichever one EnableActionButton uses.
	/// </summary>
	public virtual bool IsActionAvailable () {
		if(DevicePrefs.OnFireTv){
			return Legend_Action.activeSelf;
		}
		
		return Button_Action.gameObject.activeSelf;
	}
	
	/// <summary>
	/// Shows exactly one of the button and the legend, chosen by DevicePrefs.OnFireTv, with the
	/// given caption. The legend's first SpriteText child holds the caption.
	/// </summary>
	public virtual void EnableActionButton(string text){
		if(DevicePrefs.OnFireTv){
			Button_Action.gameObject.SetActive(false);
			Legend_Action.SetActive(true);
			
			SpriteText legend = (SpriteText)Legend_Action.GetComponentInChildren(typeof(SpriteText));
			
			legend.Text = text;
		}	
		else {
			
			Button_Action.gameObject.SetActive(true);
			Button_Action.Text = text;
			Legend_Action.SetActive(false);
		}
	}
	
	public virtual void DisableActionButton(){
		Button_Action.gameObject.SetActive(false);
		Legend_Action.SetActive(false);
	}
	
	public virtual void DismissDescriptionBox(){
		DescriptionBox.SetActive(false);
	}
	
	/// <summary>
	/// Adds 10000 coins to the stored balance and refreshes the wallet text.
	/// </summary>
	public virtual void MoreMoney() {
		int coins = default(int);
		
		coins = PlayerPrefs.GetInt("PlayerCoins");
		coins += 10000;
		PlayerPrefs.SetInt("PlayerCoins", coins);
		Text_PlayerCoins.Text = coins.ToString();
	}
	
	/// <summary>
	/// Subtracts 500 coins from the stored balance and refreshes the wallet text.
	/// </summary>
	public virtual void LessMoney() {
		int coins = default(int);
		
		coins = PlayerPrefs.GetInt("PlayerCoins");
		coins -= 500;
		PlayerPrefs.SetInt("PlayerCoins", coins);
		Text_PlayerCoins.Text = coins.ToString();
	}	
	
	
	
	
	
	/// <summary>
	/// Picks which preview model to show for the selected item. Any gun, gun-ammo or gun-upgrade
	/// entry maps to that gun's shared model, e.g. "Gun_03_Ammo" becomes "Gun_Shotgun". Suits and
	/// boards use their own name, such as "Suit_02".
	/// </summary>
	public virtual void ActivateChosenItem(){
		
		string newItemToActivate = string.Empty;
		string prevItemName = prevItem.gameObject.name;
		
		if(prevItemName == "Gun_01" || prevItemName == "Gun_01_Ammo" || prevItemName == "Gun_01_Upgrade"){
			newItemToActivate = "Gun_Bounce";
		}
		
		else if(prevItemName == "Gun_02" || prevItemName == "Gun_02_Ammo" || prevItemName == "Gun_02_Upgrade"){
			newItemToActivate = "Gun_Laser";
		}
		
		else if(prevItemName == "Gun_03" || prevItemName == "Gun_03_Ammo" || prevItemName == "Gun_03_Upgrade"){
			newItemToActivate = "Gun_Shotgun";
		}
		
		else if(prevItemName == "Gun_04" || prevItemName == "Gun_04_Ammo" || prevItemName == "Gun_04_Upgrade"){
			newItemToActivate = "Gun_LaserDouble";
		}
		
		else if(prevItemName == "Gun_05" || prevItemName == "Gun_05_Ammo" || prevItemName == "Gun_05_Upgrade"){
			newItemToActivate = "Gun_Bazooka";
		}
		else{
			newItemToActivate = prevItem.gameObject.name;
		}
		
		SetItem(newItemToActivate);
		
		
	}

	
	/// <summary>
	/// Enables each direct child of Items whose name matches exactly and disables the rest, so an
	/// unmatched name hides every child.
	/// </summary>
	public virtual void SetItem(string name) {
		print("SETITEM: "+name);
		foreach (Transform item in Items) {
			if (item.name == name) {
				item.gameObject.SetActive(true);
			}
			else {
				item.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Returns null when the global table is missing or has no entry. Callers then fall back to
	/// placeholder titles, descriptions and prices.
	/// </summary>
	public virtual ItemInfo GetItemInfo(string name){
		if(Globals.Items != null && Globals.Items.ContainsKey(name)){
			return (ItemInfo)Globals.Items[name];
		}
		else {
			return null;
		}
	}
	
	
	
	
	
	/// <summary>
	/// Compares the stored CurrentSuit, CurrentBoard or CurrentGun index with the item. Gun names
	/// count from 01 but CurrentGun counts from 0, so Gun_01 matches 0. PlayerPrefs.GetInt returns
	/// 0 for a missing key, so with nothing saved Suit_00, Board_00 and Gun_01 report as equipped.
	/// Other names return false.
	/// </summary>
	public virtual bool AlreadyEquipped (string name) {
		switch(name){
		case "Suit_00":
			return PlayerPrefs.GetInt("CurrentSuit") == 0;
		case "Suit_01":
			return PlayerPrefs.GetInt("CurrentSuit") == 1;
		case "Suit_02":
			return PlayerPrefs.GetInt("CurrentSuit") == 2;
		case "Suit_03":
			return PlayerPrefs.GetInt("CurrentSuit") == 3;
		case "Suit_04":
			return PlayerPrefs.GetInt("CurrentSuit") == 4;
		case "Suit_05":
			return PlayerPrefs.GetInt("CurrentSuit") == 5;
		case "Suit_06":
			return PlayerPrefs.GetInt("CurrentSuit") == 6;
		case "Suit_07":
			return PlayerPrefs.GetInt("CurrentSuit") == 7;
		case "Suit_08":
			return PlayerPrefs.GetInt("CurrentSuit") == 8;
		case "Board_00":
			return PlayerPrefs.GetInt("CurrentBoard") == 0;
		case "Board_01":
			return PlayerPrefs.GetInt("CurrentBoard") == 1;
		case "Board_02":
			return PlayerPrefs.GetInt("CurrentBoard") == 2;
		case "Board_03":
			return PlayerPrefs.GetInt("CurrentBoard") == 3;
		case "Board_04":
			return PlayerPrefs.GetInt("CurrentBoard") == 4;
		case "Board_05":
			return PlayerPrefs.GetInt("CurrentBoard") == 5;
		case "Board_06":
			return PlayerPrefs.GetInt("CurrentBoard") == 6;
		case "Board_07":
			return PlayerPrefs.GetInt("CurrentBoard") == 7;
		case "Board_08":
			return PlayerPrefs.GetInt("CurrentBoard") == 8;		
		case "Gun_01":
			return PlayerPrefs.GetInt("CurrentGun") == 0;
		case "Gun_02":
			return PlayerPrefs.GetInt("CurrentGun") == 1;
		case "Gun_03":
			return PlayerPrefs.GetInt("CurrentGun") == 2;
		case "Gun_04":
			return PlayerPrefs.GetInt("CurrentGun") == 3;
		case "Gun_05":
			return PlayerPrefs.GetInt("CurrentGun") == 4;	
		}
		
		return false;
	}
	
	/// <summary>
	/// Suit_00 and Board_00 are always owned; other suits, boards and guns need their stored flag
	/// to equal 1. Supplies, upgrades and coin items return false, so they always go through a
	/// purchase path.
	/// </summary>
	public virtual bool AlreadyPurchased (string name) {
		switch(name){
		case "Suit_00":
			return true;
		case "Suit_01":
			return PlayerPrefs.GetInt("hasSuit1") == 1;
		case "Suit_02":
			return PlayerPrefs.GetInt("hasSuit2") == 1;
		case "Suit_03":
			return PlayerPrefs.GetInt("hasSuit3") == 1;
		case "Suit_04":
			return PlayerPrefs.GetInt("hasSuit4") == 1;
		case "Suit_05":
			return PlayerPrefs.GetInt("hasSuit5") == 1;
		case "Suit_06":
			return PlayerPrefs.GetInt("hasSuit6") == 1;
		case "Suit_07":
			return PlayerPrefs.GetInt("hasSuit7") == 1;
		case "Suit_08":
			return PlayerPrefs.GetInt("hasSuit8") == 1;
		case "Board_00":
			return true;
		case "Board_01":
			return PlayerPrefs.GetInt("hasBoard1") == 1;
		case "Board_02":
			return PlayerPrefs.GetInt("hasBoard2") == 1;
		case "Board_03":
			return PlayerPrefs.GetInt("hasBoard3") == 1;
		case "Board_04":
			return PlayerPrefs.GetInt("hasBoard4") == 1;
		case "Board_05":
			return PlayerPrefs.GetInt("hasBoard5") == 1;
		case "Board_06":
			return PlayerPrefs.GetInt("hasBoard6") == 1;
		case "Board_07":
			return PlayerPrefs.GetInt("hasBoard7") == 1;
		case "Board_08":
			return PlayerPrefs.GetInt("hasBoard8") == 1;		
		case "Gun_01":
			return PlayerPrefs.GetInt("Gun") == 1;
		case "Gun_02":
			return PlayerPrefs.GetInt("Laser") == 1;
		case "Gun_03":
			return PlayerPrefs.GetInt("Shotgun") == 1;
		case "Gun_04":
			return PlayerPrefs.GetInt("DoubleLaser") == 1;
		case "Gun_05":
			return PlayerPrefs.GetInt("Bazooka") == 1;	
		}
		
		return false;
	}
		
	
	
	/// <summary>
	/// Applies the effect of buying or equipping prevItem. purchased is read before the switch
	/// because the switch sets the ownership flags; read afterwards, every transaction would log as
	/// an equip.
	/// </summary>
	public virtual void ActivateItem() {		
		
		int newMax = default(int);
		bool purchased = AlreadyPurchased(prevItem.gameObject.name);
		switch(prevItem.gameObject.name){
		case "Suit_00":
			PlayerPrefs.SetInt("CurrentSuit",0);
			
			// Maximum health comes from the item table when Suit_00 has an entry; otherwise the
			// fallback literal is used. The fallbacks range from 3 to 6 across suits, and
			// GetHealthBar only has bars for 3 to 7.
			newMax = 3;
			if(Globals.Items.ContainsKey("Suit_00")) newMax = ((GizmoInfo)Globals.Items["Suit_00"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);

			break;
			
		case "Suit_01":
			PlayerPrefs.SetInt("hasSuit1",1);
			PlayerPrefs.SetInt("CurrentSuit",1);
			
			newMax = 3;
			if(Globals.Items.ContainsKey("Suit_01")) newMax = ((GizmoInfo)Globals.Items["Suit_01"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);
			
			break;
			
		case "Suit_02":
			PlayerPrefs.SetInt("hasSuit2",1);
			PlayerPrefs.SetInt("CurrentSuit",2);
			
			newMax = 3;
			if(Globals.Items.ContainsKey("Suit_02")) newMax = ((GizmoInfo)Globals.Items["Suit_02"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);
			
			break;
			
		case "Suit_03":
			PlayerPrefs.SetInt("hasSuit3",1);
			PlayerPrefs.SetInt("CurrentSuit",3);
			
			newMax = 4;
			if(Globals.Items.ContainsKey("Suit_03")) newMax = ((GizmoInfo)Globals.Items["Suit_03"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);
			
			break;
			
		case "Suit_04":
			PlayerPrefs.SetInt("hasSuit4",1);
			PlayerPrefs.SetInt("CurrentSuit",4);
			
			newMax = 4;
			if(Globals.Items.ContainsKey("Suit_04")) newMax = ((GizmoInfo)Globals.Items["Suit_04"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);
			
			break;
			
		case "Suit_05":		
			PlayerPrefs.SetInt("hasSuit5",1);
			PlayerPrefs.SetInt("CurrentSuit",5);
			
					
			newMax = 5;
			if(Globals.Items.ContainsKey("Suit_05")) newMax = ((GizmoInfo)Globals.Items["Suit_05"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);
			
			break;
			
		case "Suit_06":		
			PlayerPrefs.SetInt("hasSuit6",1);
			PlayerPrefs.SetInt("CurrentSuit",6);
			
					
			newMax = 6;
			if(Globals.Items.ContainsKey("Suit_06")) newMax = ((GizmoInfo)Globals.Items["Suit_06"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);
			
			break;
			
		case "Suit_07":
			PlayerPrefs.SetInt("hasSuit7",1);
			PlayerPrefs.SetInt("CurrentSuit",7);
			
					
			newMax = 4;
			if(Globals.Items.ContainsKey("Suit_07")) newMax = ((GizmoInfo)Globals.Items["Suit_07"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);
			
			break;
			
		case "Suit_08":
			PlayerPrefs.SetInt("hasSuit8",1);
			PlayerPrefs.SetInt("CurrentSuit",8);
			
			newMax = 3;
			if(Globals.Items.ContainsKey("Suit_08")) newMax = ((GizmoInfo)Globals.Items["Suit_08"]).MaxHealth;
			PlayerPrefs.SetInt("MaxPlayerHealth",newMax);
			
			break;
			
		case "Board_00":
			PlayerPrefs.SetInt("CurrentBoard",0);
			break;
			
		case "Board_01":
			PlayerPrefs.SetInt("hasBoard1",1);
			PlayerPrefs.SetInt("CurrentBoard",1);
			break;
			
		case "Board_02":
			PlayerPrefs.SetInt("hasBoard2",1);
			PlayerPrefs.SetInt("CurrentBoard",2);
			break;
			
		case "Board_03":
			PlayerPrefs.SetInt("hasBoard3",1);
			PlayerPrefs.SetInt("CurrentBoard",3);
			break;
			
		case "Board_04":
			PlayerPrefs.SetInt("hasBoard4",1);
			PlayerPrefs.SetInt("CurrentBoard",4);
			break;
			
		case "Board_05":
			PlayerPrefs.SetInt("hasBoard5",1);
			PlayerPrefs.SetInt("CurrentBoard",5);
			break;
			
		case "Board_06":
			PlayerPrefs.SetInt("hasBoard6",1);
			PlayerPrefs.SetInt("CurrentBoard",6);
			break;
			
		case "Board_07":
			PlayerPrefs.SetInt("hasBoard7",1);
			PlayerPrefs.SetInt("CurrentBoard",7);
			break;
			
		case "Board_08":
			PlayerPrefs.SetInt("hasBoard8",1);
			PlayerPrefs.SetInt("CurrentBoard",8);
			break;
		
		case "Gun_01":
			PlayerPrefs.SetInt("Gun",1);
			PlayerPrefs.SetInt("CurrentGun",0);
			
			break;
			
		case "Gun_02":
			PlayerPrefs.SetInt("Laser",1);
			PlayerPrefs.SetInt("CurrentGun",1);
			break;
			
		case "Gun_03":
			PlayerPrefs.SetInt("Shotgun",1);
			PlayerPrefs.SetInt("CurrentGun",2);
			break;
			
		case "Gun_04":
			PlayerPrefs.SetInt("DoubleLaser",1);
			PlayerPrefs.SetInt("CurrentGun",3);
			break;
			
		case "Gun_05":
			PlayerPrefs.SetInt("Bazooka",1);
			PlayerPrefs.SetInt("CurrentGun",4);
			break;
		
		
		
		// Coin items change no prefs here. The coroutine shows the loading screen, and the credit
		// happens later in UnityAdsCallback or UnibillResult.
		case "Coins_00":
			StartCoroutine(PlayIncentivizedAd());
			break;
			
		case "Coins_01":
			StartCoroutine(MakeUnibillPurchase(0));
			break;
			
		case "Coins_02":
			StartCoroutine(MakeUnibillPurchase(1));
			break;
			
		case "Coins_03":
			StartCoroutine(MakeUnibillPurchase(2));
			break;
			
		case "Coins_04":
			StartCoroutine(MakeUnibillPurchase(3));
			break;
			
		case "Coins_05":
			StartCoroutine(MakeUnibillPurchase(4));
			break;
		
		
		// Refill sets current health to the stored maximum.
		case "EnergyRefill":
			PlayerPrefs.SetInt("PlayerHealth", PlayerPrefs.GetInt("MaxPlayerHealth"));
			break;
			
		// Adds 20 rounds but never past the gun's maximum, e.g. 50 of 60 becomes 60. The
		// description is then refreshed without delay, so it shows FULL once the cap is reached.
		case "Gun_01_Ammo":
			int ammo = Mathf.Min(PlayerPrefs.GetInt("GunAmmo") +20,PlayerPrefs.GetInt("GunMaxAmmo"));
			PlayerPrefs.SetInt("GunAmmo",ammo);
			StartCoroutine(OnStartSnap2D(prevItem.gameObject, false));
			Item_AmmoBounceGun.BroadcastMessage("UpdateValues");
			break;
			
		case "Gun_02_Ammo":
			ammo = Mathf.Min(PlayerPrefs.GetInt("LaserAmmo") +20,PlayerPrefs.GetInt("LaserMaxAmmo"));
			PlayerPrefs.SetInt("LaserAmmo",ammo);
			StartCoroutine(OnStartSnap2D(prevItem.gameObject, false));
			Item_AmmoLaser.gameObject.BroadcastMessage("UpdateValues");
			break;
			
		case "Gun_03_Ammo":
			ammo = Mathf.Min(PlayerPrefs.GetInt("ShotgunAmmo") +20,PlayerPrefs.GetInt("ShotgunMaxAmmo"));
			PlayerPrefs.SetInt("ShotgunAmmo",ammo);
			StartCoroutine(OnStartSnap2D(prevItem.gameObject, false));
			Item_AmmoShotgun.gameObject.BroadcastMessage("UpdateValues");
			break;
			
		case "Gun_04_Ammo":
			ammo = Mathf.Min(PlayerPrefs.GetInt("DoubleLaserAmmo") +20,PlayerPrefs.GetInt("DoubleLaserMaxAmmo"));
			PlayerPrefs.SetInt("DoubleLaserAmmo",ammo);
			StartCoroutine(OnStartSnap2D(prevItem.gameObject, false));
			Item_AmmoDoubleLaser.gameObject.BroadcastMessage("UpdateValues");
			break;
			
		case "Gun_05_Ammo":
			ammo = Mathf.Min(PlayerPrefs.GetInt("BazookaAmmo") +20,PlayerPrefs.GetInt("BazookaMaxAmmo"));
			PlayerPrefs.SetInt("BazookaAmmo",ammo);
			StartCoroutine(OnStartSnap2D(prevItem.gameObject, false));
			Item_AmmoBazooka.gameObject.BroadcastMessage("UpdateValues");
			break;
			
		// Raises maximum ammo by 20 up to its cap, e.g. 80 with cap 200 becomes 100.
		// GetNextLevelForGun then reports 100/20+1 = 6.
		case "Gun_01_Upgrade":
			int newAmmoMax = Mathf.Min(PlayerPrefs.GetInt("GunMaxAmmo") +20,PlayerPrefs.GetInt("GunMaxAmmoCap"));
			PlayerPrefs.SetInt("GunMaxAmmo",newAmmoMax);
			Item_UpgradeBounceGun.BroadcastMessage("UpdateValues");
			break;
		case "Gun_02_Upgrade":
			newAmmoMax = Mathf.Min(PlayerPrefs.GetInt("LaserMaxAmmo") +20,PlayerPrefs.GetInt("LaserMaxAmmoCap"));
			PlayerPrefs.SetInt("LaserMaxAmmo",newAmmoMax);
			Item_UpgradeLaser.gameObject.BroadcastMessage("UpdateValues");
			break;
			
		case "Gun_03_Upgrade":
			newAmmoMax = Mathf.Min(PlayerPrefs.GetInt("ShotgunMaxAmmo") +20,PlayerPrefs.GetInt("ShotgunMaxAmmoCap"));
			PlayerPrefs.SetInt("ShotgunMaxAmmo",newAmmoMax);
			Item_UpgradeShotgun.gameObject.BroadcastMessage("UpdateValues");
			break;
			
		case "Gun_04_Upgrade":
			newAmmoMax = Mathf.Min(PlayerPrefs.GetInt("DoubleLaserMaxAmmo") +20,PlayerPrefs.GetInt("DoubleLaserMaxAmmoCap"));
			PlayerPrefs.SetInt("DoubleLaserMaxAmmo",newAmmoMax);
			Item_UpgradeDoubleLaser.gameObject.BroadcastMessage("UpdateValues");
			break;
			
		case "Gun_05_Upgrade":
			newAmmoMax = Mathf.Min(PlayerPrefs.GetInt("BazookaMaxAmmo") +20,PlayerPrefs.GetInt("BazookaMaxAmmoCap"));
			PlayerPrefs.SetInt("BazookaMaxAmmo",newAmmoMax);
			Item_UpgradeBazooka.gameObject.BroadcastMessage("UpdateValues");
			break;
		
		// Names with no case return here, so they produce no analytics event.
		default:
			return;
		}
		
		// The event is sent only when the analytics manager exists. It records the item name and
		// whether it was an equip or a purchase.
		if(UnityAnalyticsIntegration.Manager != null){
			Dictionary<string,object> customParams = new Dictionary<string, object>();
			customParams["Item"] = prevItem.gameObject.name;
			customParams["Action"] = purchased ? "Equip" : "Purchase";
			
			UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Shop Transaction",customParams);
		}
	}
	
	
	

	
	
	/// <summary>
	/// params[0] is a status string and params[1] a boxed int, which is only logged. On "SUCCESS"
	/// the credited amount is buyCoinAmount from the description, not the returned value. The
	/// loading screen is dismissed for every result.
	/// </summary>
	public virtual void UnibillResult(ArrayList @params){
		DismissLoadingScreen();
		string val = (string)@params[0];
		int coin = RuntimeServices.UnboxInt32(@params[1]);
		print(val+" "+coin); 
		
		if(val == "SUCCESS"){
			int newBalance = PlayerPrefs.GetInt("PlayerCoins") + buyCoinAmount;
			Text_PlayerCoins.Text = newBalance.ToString();
			PlayerPrefs.SetInt("PlayerCoins",newBalance);
			PlayerPrefs.Save();
			ConfirmSound.Play();
		}
	}
	
	public virtual void BringInLoadingScreen () {
		LoadingScreen.SetActive(true);
	}
	
	public virtual void DismissLoadingScreen () {
		LoadingScreen.SetActive(false);
	}
	
	/// <summary>
	/// Ammo counts as full when the stored count is at or above the stored maximum. Names other
	/// than the five ammo items return true.
	/// </summary>
	public virtual bool IsAmmoFull (string item) {
		switch(item){
		case "Gun_01_Ammo":
			return PlayerPrefs.GetInt("GunAmmo") >= PlayerPrefs.GetInt("GunMaxAmmo");
		case "Gun_02_Ammo":
			return PlayerPrefs.GetInt("LaserAmmo") >= PlayerPrefs.GetInt("LaserMaxAmmo");
		case "Gun_03_Ammo":
			return PlayerPrefs.GetInt("ShotgunAmmo") >= PlayerPrefs.GetInt("ShotgunMaxAmmo");
		case "Gun_04_Ammo":
			return PlayerPrefs.GetInt("DoubleLaserAmmo") >= PlayerPrefs.GetInt("DoubleLaserMaxAmmo");
		case "Gun_05_Ammo":
			return PlayerPrefs.GetInt("BazookaAmmo") >= PlayerPrefs.GetInt("BazookaMaxAmmo");
		}
		return true;
	}

	/// <summary>
	/// Routes the action for prevItem. Coin items start their ad or store flow directly. Supplies
	/// skip the dialog and charge at once. Owned items are equipped free and their description
	/// refreshed. Anything else opens the confirm box with the preview model.
	/// </summary>
	public virtual void BuyItem() {
		
		SelectSound.Play();
		
		// In coin store, no funds check needed here since we are purchasing from a web service
		if(CoinScrollList.gameObject.activeSelf) {
			BringInLoadingScreen();
			ActivateItem();	
		}
		
		// Can only purchase supplies
		else if(SuppliesScrollList.gameObject.activeSelf){
			ConfirmBuy();
		}
		else if (AlreadyPurchased(prevItem.gameObject.name)){
			ActivateItem();
			
			if (ListOf3DObjects) {
				StartCoroutine(OnStartSnap3D(prevItem.gameObject, false));
			}
			else {
				StartCoroutine(OnStartSnap2D(prevItem.gameObject, false));
			}
		}
		else {
			BringInConfirmBox();
			
			// Title and price are copied from the description texts, so the description must be
			// showing for this item.
			Text_BuyPanelDescription.Text = "DO YOU WANT TO BUY "+Text_Title.Text+"\nFOR "+Text_Price.Text+" COINS?";
			// in case of FireTV
			Items = StoreItems;
			ActivateChosenItem();
		}
	}
		
	/// <summary>
	/// The price is parsed from the displayed price text, not from the item table. With
	/// insufficient coins it only logs, and the confirm box stays open. Example: 1200 coins and
	/// price 500 charge the item and leave 700.
	/// </summary>
	public virtual void ConfirmBuy() {
		// TEST FUNDS
		int currentCoins = PlayerPrefs.GetInt("PlayerCoins");
		int buyPrice = UnityBuiltins.parseInt(Text_Price.Text);
		if(currentCoins < buyPrice) {
			print("ERROR: INSUFFICIENT FUNDS");
		}
		else {
			Purchase(buyPrice,currentCoins);
			ConfirmSound.Play();
			// The description refresh runs without delay and sees the new balance, so prices may
			// turn red or the item may show EQUIPPED.
			if (ListOf3DObjects) {
				StartCoroutine(OnStartSnap3D(prevItem.gameObject, false));
			}
			else {
				StartCoroutine(OnStartSnap2D(prevItem.gameObject, false));
			}
		}
	}
	
	public virtual void CancelBuy() {
		DismissConfirmBox();
		SelectSound.Play();
	}
	
	/// <summary>
	/// Shows the new balance, applies the item through ActivateItem, then stores and saves the
	/// reduced balance and closes the confirm box.
	/// </summary>
	public virtual void Purchase(int price, int currentCoins) {
		Text_PlayerCoins.Text = (currentCoins - price).ToString();
		
		ActivateItem();
		PlayerPrefs.SetInt("PlayerCoins",currentCoins - price);
		
		PlayerPrefs.Save();
		DismissConfirmBox();
	}
	
	public virtual void BringInConfirmBox() {
		ConfirmBox.SetActive(true);
	}
	
	public virtual void DismissConfirmBox() {
		ConfirmBox.SetActive(false);
	}
	
	/// <summary>
	/// Coroutine. After DelayBeforeAutoSnap, scrolls the chosen list back to its last snapped item
	/// over AutoSnapTime. That snap reaches SnapDelegate and so brings up the description.
	/// </summary>
	public virtual IEnumerator SnapToStartIndex(int list) {
		yield return new WaitForSeconds(DelayBeforeAutoSnap);
//		list Ints
//		0 - supplies
//		1 - upgrades
//		2 - gun
//		3 - suit
//		4 - coin
		
		
		
		if (list == 0)
			SuppliesScrollList.ScrollToLastSnappedItem(AutoSnapTime); 
		else if (list == 1)
			UpgradesScrollList.ScrollToLastSnappedItem(AutoSnapTime); 
		else if (list == 2)
			GunScrollList.ScrollToLastSnappedItem(AutoSnapTime);
		else if (list == 3)
			SuitScrollList.ScrollToLastSnappedItem(AutoSnapTime); 
		else if (list == 4)
			CoinScrollList.ScrollToLastSnappedItem(AutoSnapTime); 
		
	}
	
	/// <summary>
	/// Stops running tweens on every sibling of prevItem and resets them to unit scale. Clearing
	/// prevItem lets SnapDelegate accept the next snap, even onto the same item.
	/// </summary>
	public virtual void DeactivateList (){
		
		if(prevItem == null) return;
		foreach (Transform listItem in prevItem.transform.parent) {
			iTween.Stop(listItem.gameObject);
			listItem.transform.localScale = Vector3.one;
		}
		prevItem = null;
	}
	
	/// <summary>
	/// Repeated snaps onto the current item are ignored. Otherwise the old item loses its frame and
	/// rotation and shrinks back, and the new one grows to the 2D or 3D snap scale.
	/// </summary>
	public virtual void SnapDelegate (IUIListObject item) {
		if(prevItem == item.gameObject) return;
		
		if (prevItem != null) {
			prevItem.BroadcastMessage("DeactivateFrame",SendMessageOptions.DontRequireReceiver);
			prevItem.BroadcastMessage("DeactivateRotation",SendMessageOptions.DontRequireReceiver);
			
			if(!prevItem.activeInHierarchy){
				// An inactive previous item gets its scale reset directly rather than tweened.
				prevItem.transform.localScale = Vector3.one;
			}
			else {
				iTween.ScaleTo (prevItem, iTween.Hash ("scale", Vector3.one, "time", SnapTime, "delay", SnapDelay, "easetype", ShrinkEaseType));
			}
		}
		if (ListOf3DObjects) {
			iTween.ScaleTo (item.gameObject, iTween.Hash ("scale", SnapScale3D, "time", SnapTime, "delay", SnapDelay, "easetype", SnapEaseType));
			// The description coroutine waits DescriptionDelay first, so prevItem, assigned just
			// below, already names this item when the coroutine reads it.
			StartCoroutine(OnStartSnap3D(item.gameObject,true));
		}
		else {
			iTween.ScaleTo (item.gameObject, iTween.Hash ("scale", SnapScale2D, "time", SnapTime, "delay", SnapDelay, "easetype", SnapEaseType));
			StartCoroutine(OnStartSnap2D(item.gameObject,true));
		}	
		// Assigned after the coroutines start; their first yield happens before they use prevItem.
		prevItem = item.gameObject;
	}
	
	
	
	/// <summary>
	/// Coroutine. It stops without a description if focus returned to the category bar during the
	/// delay. Status is chosen in order: equipped, purchased, upgrade pricing, then plain price.
	/// </summary>
	public virtual IEnumerator OnStartSnap3D (GameObject obj, bool withDelay) {
		
		if(withDelay){
			yield return new WaitForSeconds(DescriptionDelay);
		}
		
		if(lockScrollControl) yield break;
		
		ItemInfo info = GetItemInfo(obj.name);
		
		if(AlreadyEquipped(obj.name)){
			if(info == null){
				BringInDescription(obj.name,"This is a default description","EQUIPPED");
			}
			else {
				BringInDescription(info.Name,info.Description,"EQUIPPED");
			}
			
		}
		else if (AlreadyPurchased(obj.name)){
			if(info == null){
				BringInDescription(obj.name,"This is a default description","PURCHASED");
			}
			else {
				BringInDescription(info.Name,info.Description,"PURCHASED");
			}
		}
		else if(UpgradesScrollList.gameObject.activeSelf ){
			// Upgrade levels above 10, meaning maximum ammo of 200 or more, are shown as MAX
			// LEVEL.
			int lvl = GetNextLevelForGun();
			if(lvl > 10) {
				if(info == null){
					BringInDescription(obj.name,string.Empty,"MAX LEVEL");
				}
				else {
					BringInDescription(info.Name,string.Empty,"MAX LEVEL");
				}
			}
			else {
				// calculate next level up price
				if(info == null){
					BringInDescription(obj.name,"This is a default description","10000");
				}
				else {
					int upgradePrice = info.GetPriceOrAmount();
					// The price multiplier is (level − 2) × Multiplier, except level 2 uses 1.
					// Example: maximum ammo 60 gives level 4; with Multiplier 2 and base price 100
					// the price is 100 × 4 = 400.
					int mult = lvl != 2 ? (lvl-2) * ((UpgradeInfo)info).Multiplier : 1;	
					BringInDescription(info.Name, info.Description, (upgradePrice*mult).ToString());
				}
				
				
			}
		}
		else {
			if(info == null){
				BringInDescription(obj.name,"This is a default description","10000");
			}
			else {
				BringInDescription(info.Name, info.Description, info.GetPriceOrAmount().ToString());
			}
			
		}
		
		
		ItemSelectSound.Play();
		// Rotation is switched on for prevItem, which SnapDelegate has already set to obj by now.
		prevItem.BroadcastMessage("ActivateRotation",SendMessageOptions.DontRequireReceiver);
	}
	
	
	
	
	
	/// <summary>
	/// Coroutine for flat items (supplies, coins). Like the 3D version it waits, then bails out if
	/// focus is on the category bar. It fills the description and turns on the item's frame.
	/// </summary>
	public virtual IEnumerator OnStartSnap2D (GameObject obj, bool withDelay) {
		
		if(withDelay){
			yield return new WaitForSeconds(DescriptionDelay);
		}
		
		if(lockScrollControl) yield break;
		
		ItemInfo info = GetItemInfo(obj.name);
		
		
		if(info == null){
			if(obj.name == "EnergyRefill") {
				// The cast to float keeps the division fractional, e.g. health 2 of 4 gives 0.5
				// rather than 0.
				HealthMeter.Value = ((float)PlayerPrefs.GetInt("PlayerHealth") + 0) / PlayerPrefs.GetInt("MaxPlayerHealth");
				// BuyHealthCalc at or below zero means health is already full, so FULL is shown
				// and the action button is disabled.
				if(BuyHealthCalc() <= 0){
					BringInDescription(obj.name,"This is a default description","FULL");
				}
				else {
					float price = 100;
					BringInDescription(obj.name,"This is a default description",price.ToString());	
				}
			}
			else if(obj.name.Contains("Ammo")){
				if(IsAmmoFull(obj.name)){
					BringInDescription(obj.name,string.Empty,"FULL");
				}
				else {
					// Ammo items without a table entry get placeholder text "10" and price 100.
					BringInDescription(obj.name,"10","100");
				}
					
			}
			else {
				BringInDescription(obj.name,"This is a default description","5000");
			}
		}
		else {
			if(obj.name == "EnergyRefill") {
				HealthMeter.Value = ((float)PlayerPrefs.GetInt("PlayerHealth") + 0) / PlayerPrefs.GetInt("MaxPlayerHealth");
				if(BuyHealthCalc() <= 0){
					BringInDescription(info.Name,string.Empty,"FULL");
				}
				else {
					BringInDescription(info.Name, info.Description, info.GetPriceOrAmount().ToString());	
				}
			}
			else if(obj.name.Contains("Ammo") && IsAmmoFull(obj.name)){
				BringInDescription(info.Name,string.Empty,"FULL");
			}
			else {
				BringInDescription(info.Name, info.Description, info.GetPriceOrAmount().ToString());
			}
		}
		
		ItemSelectSound.Play();
		prevItem.BroadcastMessage("ActivateFrame",SendMessageOptions.DontRequireReceiver);
		
	}
	
	/// <summary>
	/// Level derived from stored maximum ammo with integer division, e.g. 45/20 = 2 plus 1 gives 3.
	/// Names other than the five upgrades give 0.
	/// </summary>
	public virtual int GetNextLevelForGun() {
		switch(prevItem.gameObject.name){
		case "Gun_01_Upgrade":
			return (PlayerPrefs.GetInt("GunMaxAmmo")/20)+1;
		case "Gun_02_Upgrade":
			return (PlayerPrefs.GetInt("LaserMaxAmmo")/20)+1;
		case "Gun_03_Upgrade":
			return (PlayerPrefs.GetInt("ShotgunMaxAmmo")/20)+1;
		case "Gun_04_Upgrade":
			return (PlayerPrefs.GetInt("DoubleLaserMaxAmmo")/20)+1;
		case "Gun_05_Upgrade":
			return (PlayerPrefs.GetInt("BazookaMaxAmmo")/20)+1;	
		}
		return 0;
	}
	
	
	/// <summary>
	/// Fills the description box and sets the action button. In the coin list the price text
	/// becomes buyCoinAmount and the action is always offered. Elsewhere a numeric price enables
	/// BUY only when affordable, and a word price decides between EQUIP and no action.
	/// </summary>
	public virtual void BringInDescription (string name, string description, string price) {
		if(!DescriptionBox.activeSelf) DescriptionBox.SetActive(true);
		
		Text_Title.Text = name;
		// The check is case-sensitive, so only titles containing "UPGRADE" get "[level]" replaced
		// by the next level.
		if(name.Contains("UPGRADE")){
			Text_Description.Text = description.Replace("[level]",GetNextLevelForGun().ToString());
		}
		else {
			Text_Description.Text = description;
		}
		
		int priceValue;
		if(CoinScrollList.gameObject.activeSelf){
			// Coin item prices are the coin amount credited later, e.g. "1000" makes a completed
			// ad add 1000.
			buyCoinAmount = UnityBuiltins.parseInt(price);
			Text_Price.Text = price;
			Text_Price.Color = Color_FundsAvailable;
			if(prevItem.gameObject.name != "Coins_00"){
				EnableActionButton("BUY");
			}
			else {
				EnableActionButton("WATCH");
			}
		}
		else {
			if (int.TryParse(price, out priceValue) ) {
				Text_Price.Text = price;		
				// A price above the stored balance turns red and hides the action, so BuyItem
				// cannot be reached for it through Jump.
				if(priceValue > PlayerPrefs.GetInt("PlayerCoins")){
					Text_Price.Color = Color_InsufficientFunds;

					DisableActionButton();
				}
				else {
					Text_Price.Color = Color_FundsAvailable;
					EnableActionButton("BUY");
				}
			}
			else {
				Text_Price.Text = price;
				
				// PURCHASED offers EQUIP. Every other word (EQUIPPED, FULL, MAX LEVEL) hides the
				// action and uses the equipped colour.
				if(price == "PURCHASED"){
					EnableActionButton("EQUIP");
					Text_Price.Color = Color_AlreadyPurchased;
				}
				else {
					DisableActionButton();
					Text_Price.Color = Color_CurrentlyEquipped;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Runs the availability test on the four configured ammo items; the bounce-gun item is a plain
	/// object and is not tested.
	/// </summary>
	public virtual void DeactivateUnavailableSupplyItems () {
		StartCoroutine(Item_AmmoLaser.TestAvailability());
		StartCoroutine(Item_AmmoShotgun.TestAvailability());
		StartCoroutine(Item_AmmoDoubleLaser.TestAvailability());
		StartCoroutine(Item_AmmoBazooka.TestAvailability());
	}
	
	/// <summary>
	/// Runs the availability test on the four configured upgrade items; the bounce-gun upgrade is
	/// not tested.
	/// </summary>
	public virtual void DeactivateUnavailableUpgradeItems () {
		StartCoroutine(Item_UpgradeLaser.TestAvailability());
		StartCoroutine(Item_UpgradeShotgun.TestAvailability());
		StartCoroutine(Item_UpgradeDoubleLaser.TestAvailability());
		StartCoroutine(Item_UpgradeBazooka.TestAvailability());
	}
	
	
	/// <summary>
	/// With DevicePrefs.OnFireTv only the category icon is shown and CurrentList is untouched;
	/// MoveDown later opens the list through ActivateSelectedScrollList.
	/// </summary>
	public virtual void ToSuppliesCategory(){
		
		if(DevicePrefs.OnFireTv){
			// FireTV needs to load icon for right side
			SetScrollLists(0,true);
		}
		else {		
			ToSuppliesList();
		}
	}
	
	/// <summary>
	/// Opens the supplies list: hides other lists, prunes unavailable ammo, clears frames, and
	/// selects the health bar matching maximum health. It then snaps back to the last item and sets
	/// the health meter to current over maximum.
	/// </summary>
	public virtual void ToSuppliesList(){
		// So the Right Action button doesn't flicker, on the FireTV. 
		if(CurrentList == 0 && !DevicePrefs.OnFireTv) return;
		
		
		CurrentList = 0;
		SetScrollLists(0,false);
		DeactivateUnavailableSupplyItems();
		SuppliesScrollList.BroadcastMessage("DeactivateFrame",SendMessageOptions.DontRequireReceiver);
		SuppliesScrollList.BroadcastMessage("DeactivateRotation",SendMessageOptions.DontRequireReceiver);
		GetHealthBar();
		StartCoroutine("SnapToStartIndex",CurrentList);
		HealthMeter.Value = ((float)PlayerPrefs.GetInt("PlayerHealth") + 0) / PlayerPrefs.GetInt("MaxPlayerHealth");
		// Set after the snap coroutine starts; that coroutine waits DelayBeforeAutoSnap first, so
		// the flag is in place before the snap fires.
		ListOf3DObjects = false;
		
		DisableActionButton();
		DismissDescriptionBox();
	}
	public virtual void ToUpgradesCategory(){
		
		if(DevicePrefs.OnFireTv){
			// on fireTV load icon
			SetScrollLists(1,true);
		}	
		else {
			ToUpgradesList();
		}
	}
	/// <summary>
	/// Opens the upgrades list and prunes upgrades for unavailable guns before snapping.
	/// </summary>
	public virtual void ToUpgradesList(){
		// So the Right Action button doesn't flicker, on the FireTV. 
		if(CurrentList == 1 && !DevicePrefs.OnFireTv) return;
		
		
		CurrentList = 1;
		SetScrollLists(1,false);
		DeactivateUnavailableUpgradeItems();
		UpgradesScrollList.BroadcastMessage("DeactivateRotation",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("SnapToStartIndex",CurrentList);
		ListOf3DObjects = true;
		
		DisableActionButton();
		DismissDescriptionBox();
	}
	public virtual void ToGunCategory(){

		if(DevicePrefs.OnFireTv){
			// need to load icon on fire tv
			SetScrollLists(2,true);
		}	
		else {
			ToGunList();
		}
	}
	/// <summary>
	/// Opens the gun list with rotation reset on all items before snapping.
	/// </summary>
	public virtual void ToGunList(){
		// So the Right Action button doesn't flicker, on the FireTV. 
		if(CurrentList == 2 && !DevicePrefs.OnFireTv) return;
		
		
		CurrentList = 2;
		SetScrollLists(2,false);
		GunScrollList.BroadcastMessage("DeactivateRotation",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("SnapToStartIndex",CurrentList);
		ListOf3DObjects = true;
		
		DisableActionButton();
		DismissDescriptionBox();
	}
	public virtual void ToSuitCategory(){
		
		if(DevicePrefs.OnFireTv){
			// load icon for fire TV
			SetScrollLists(3,true);
		}
		else {
			ToSuitList();
		}
	}
	/// <summary>
	/// Opens the suit list with rotation reset on all items before snapping.
	/// </summary>
	public virtual void ToSuitList(){
		// So the Right Action button doesn't flicker, on the FireTV. 
		if(CurrentList == 3 && !DevicePrefs.OnFireTv) return;
		
		
		CurrentList = 3;
		SetScrollLists(3,false);
		SuitScrollList.BroadcastMessage("DeactivateRotation",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("SnapToStartIndex",CurrentList);
		ListOf3DObjects = true;
		
		DisableActionButton();
		DismissDescriptionBox();
	}
	public virtual void ToCoinCategory(){
		if(DevicePrefs.OnFireTv){
			// load icon for fire TV
			SetScrollLists(4,true);
		}
		else {
			ToCoinList();
		}
	}
	
	/// <summary>
	/// Opens the coin list with frames cleared before snapping.
	/// </summary>
	public virtual void ToCoinList(){
		// So the Right Action button doesn't flicker, on the FireTV. 
		if(CurrentList == 4 && !DevicePrefs.OnFireTv) return;
		
		
		CurrentList = 4;
		SetScrollLists(4,false);
		CoinScrollList.BroadcastMessage("DeactivateFrame",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("SnapToStartIndex",CurrentList);
		ListOf3DObjects = false;
		
		DisableActionButton();
		DismissDescriptionBox();
	}
	
	/// <summary>
	/// Opens the list for the highlighted category and hides all icons. With no category chosen
	/// (-1) nothing changes.
	/// </summary>
	public virtual void ActivateSelectedScrollList () {
		if(activeButtonIdx == 0) ToSuppliesList();
		else if(activeButtonIdx == 1) ToUpgradesList();
		else if(activeButtonIdx == 2) ToGunList();
		else if(activeButtonIdx == 3) ToSuitList();
		else if(activeButtonIdx == 4) ToCoinList();
		else return;
		
		DismissAllCategoryIcons();
	}
	
	/// <summary>
	/// Shows the highlighted category (icon or list, depending on DevicePrefs.OnFireTv), then hides
	/// every scroll list. With no category chosen nothing changes.
	/// </summary>
	public virtual void ActivateSelectedCategory () {
	
		if(activeButtonIdx == 0) ToSuppliesCategory();
		else if(activeButtonIdx == 1) ToUpgradesCategory();
		else if(activeButtonIdx == 2) ToGunCategory();
		else if(activeButtonIdx == 3) ToSuitCategory();
		else if(activeButtonIdx == 4) ToCoinCategory();
		else return;
		
		DismissAllScrollLists();
	}
	
	/// <summary>
	/// Tints the active button with SuspendedColor, keeps its label white and greys the other four
	/// labels while focus is inside the list.
	/// </summary>
	public virtual void SuspendCurrentCategoryButton () {
		activeButton.Color = SuspendedColor;
		Button_Supplies.spriteText.Color = activeButtonIdx != 0 ? Color.gray : Color.white;
		Button_Upgrades.spriteText.Color = activeButtonIdx != 1 ? Color.gray : Color.white;
		Button_Guns.spriteText.Color = activeButtonIdx != 2 ? Color.gray : Color.white;
		Button_Suits.spriteText.Color = activeButtonIdx != 3 ? Color.gray : Color.white;
		Button_Coins.spriteText.Color = activeButtonIdx != 4 ? Color.gray : Color.white;
		
	}
	
	/// <summary>
	/// Restores the active button to ActiveColor and all five labels to white.
	/// </summary>
	public virtual void ReactivateCurrentCategoryButton () {
		activeButton.Color = ActiveColor;
		Button_Supplies.spriteText.Color = Color.white;
		Button_Upgrades.spriteText.Color = Color.white;
		Button_Guns.spriteText.Color = Color.white;
		Button_Suits.spriteText.Color = Color.white;
		Button_Coins.spriteText.Color = Color.white;
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Highlights category idx: its button gets ActiveColor and ActiveScale and is made
	/// non-clickable, while the other four are reset. For idx outside 0–4 every button and view is
	/// reset, but activeButton keeps its previous value.
	/// </summary>
	public virtual void SetScrollLists(int idx, bool useIconInstead) {
		
		bool suppliesActive = false;
		bool upgradesActive = false;
		bool gunsActive = false;
		bool suitsActive = false;
		bool coinsActive = false;
		
		if(idx == 0){
			suppliesActive = true;
			activeButton = Button_Supplies;
		}
		else if(idx == 1) {
			upgradesActive = true;
			activeButton = Button_Upgrades;
		}
		else if(idx == 2){
			gunsActive = true;
			activeButton = Button_Guns;
		}
		else if(idx == 3){
			suitsActive = true;
			activeButton = Button_Suits;
		}
		else if(idx == 4){
			coinsActive = true;
			activeButton = Button_Coins;
		}
		
		activeButtonIdx = idx;
		
		// The preview model appears only in icon mode and only after Start's one-second wait.
		if(useIconInstead && initComplete) Roboto_Cinematic.SetActive(true);
		
		// Icon mode toggles only the icons and list mode only the scroll lists; the other set
		// keeps its current visibility.
		if(useIconInstead) Icon_Supplies.SetActive(suppliesActive);
		else SuppliesScrollList.gameObject.SetActive(suppliesActive);
		Button_Supplies.Color = !suppliesActive ? InactiveColor : ActiveColor;
		Button_Supplies.transform.localScale = !suppliesActive ? Vector3.one : ActiveScale;
		Button_Supplies.controlIsEnabled = ! suppliesActive;
		
		if(useIconInstead) Icon_Upgrades.SetActive(upgradesActive);
		else UpgradesScrollList.gameObject.SetActive(upgradesActive);
		Button_Upgrades.Color = !upgradesActive ? InactiveColor : ActiveColor;
		Button_Upgrades.transform.localScale = !upgradesActive ? Vector3.one : ActiveScale;
		Button_Upgrades.controlIsEnabled = ! upgradesActive;
		
		
		if(useIconInstead) Icon_Guns.SetActive(gunsActive);
		else GunScrollList.gameObject.SetActive(gunsActive);
		Button_Guns.Color = !gunsActive ? InactiveColor : ActiveColor;
		Button_Guns.transform.localScale = !gunsActive ? Vector3.one : ActiveScale;
		Button_Guns.controlIsEnabled = ! gunsActive;
		
		
		
		if(useIconInstead) Icon_Suits.SetActive(suitsActive);
		else SuitScrollList.gameObject.SetActive(suitsActive);
		Button_Suits.Color = !suitsActive ? InactiveColor : ActiveColor;
		Button_Suits.transform.localScale = !suitsActive ? Vector3.one : ActiveScale;
		Button_Suits.controlIsEnabled = ! suitsActive;
		
		
		if(useIconInstead) Icon_Coins.SetActive(coinsActive);
		else CoinScrollList.gameObject.SetActive(coinsActive);
		Button_Coins.Color = !coinsActive ? InactiveColor : ActiveColor;
		Button_Coins.transform.localScale = !coinsActive ? Vector3.one : ActiveScale;
		Button_Coins.controlIsEnabled = ! coinsActive;
	}
	
	
	public virtual void DismissAllCategoryIcons () {
		Roboto_Cinematic.SetActive(false);
		Icon_Supplies.SetActive(false);
		Icon_Upgrades.SetActive(false);
		Icon_Guns.SetActive(false);
		Icon_Suits.SetActive(false);
		Icon_Coins.SetActive(false);
	}
	
	public virtual void DismissAllScrollLists () {
		SuppliesScrollList.gameObject.SetActive(false);
		UpgradesScrollList.gameObject.SetActive(false);
		GunScrollList.gameObject.SetActive(false);
		SuitScrollList.gameObject.SetActive(false);
		CoinScrollList.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Leaves the shop for the scene stored as PrevScene; PrevSceneName is only printed.
	/// </summary>
	public virtual void Back() {
		SelectSound.Play();
		
		
		string scene = Globals.GetString("PrevScene","_not_set_");
		string name = Globals.GetString("PrevSceneName","_not_set_");
		
		print(scene);
		print(name);
		
		LoadLevel(scene,name);
	}
	
	/// <summary>
	/// Fades the main camera's audio to 0 over one second and the overlay from clear to black over
	/// half a second.
	/// </summary>
	public virtual void FadeOut() {
		FadeObj.SetActive(true);
		iTween.AudioTo(SoundTrack,0,1.0f,1.0f);
		FadeMaterial.Do(FadeObj.renderer.material,EZAnimation.ANIM_MODE.By,Color.clear,Color.black,EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear),0.5f,0,null,null);
	}
	
	/// <summary>
	/// Only "TitleMenu" is matched. Every other value, including the "_not_set_" marker, loads
	/// LevelSplash, and levelName is not used.
	/// </summary>
	public virtual void LoadLevel (string sceneName, string levelName) {
		if(sceneName == "TitleMenu")
		Application.LoadLevel("TitleMenu");
		else
		Application.LoadLevel("LevelSplash");
	}
	
	/// <summary>
	/// World indices 0–3 set the display name; other values leave the previous name. The scene
	/// loaded is "LevelSelect_W" plus the index, e.g. 2 loads LevelSelect_W2.
	/// </summary>
	public virtual void LoadMap() {
		int worldMap = Globals.WorldMap;
		if(worldMap == 0){
			LevelLoadDoor.LevelToLoadName = "SKATE PARK";
		}
		else if(worldMap == 1){
			LevelLoadDoor.LevelToLoadName = "MARS CITY";
		}
		else if(worldMap == 2){
			LevelLoadDoor.LevelToLoadName = "SPACE PORT";
		}
		else if(worldMap == 3){
			LevelLoadDoor.LevelToLoadName = "SHIP WRECKAGE";
		}
		
		LevelLoadDoor.currentLevel = "LevelSelect_W"+Globals.WorldMap;
		Application.LoadLevel("LevelSelect_W"+Globals.WorldMap);

	}
	
	/// <summary>
	/// Does nothing when the manager is missing. Otherwise the loading screen stays until
	/// UpsightEventHandler is called back on this object.
	/// </summary>
	public virtual void ShowUpsightMoreGames () {
		if(UpsightController.Manager){
			BringInLoadingScreen();
			UpsightEventListener.Manager.SetupCallbackObject(gameObject);
			UpsightController.Manager.ShowMoreGames();
		}
	}
	
	
	/// <summary>
	/// A "Failed" first value raises an error whose button quits the application.
	/// </summary>
	public virtual void UpsightEventHandler (string[] vals) {
		DismissLoadingScreen();
		
		if(vals[0] == "Failed"){
			BringInNetworkError("INTERNET CONNECTION IS REQUIRED TO PLAY ROBOTO. PLEASE VERIFY THAT YOU CAN SUCCESSFULLY CONNECT TO THE INTERNET AND TRY AGAIN.",true);	
		}
	}
	
	
	
	/// <summary>
	/// Missing health points, e.g. maximum 5 and current 3 give 2. The starting value of 1 is
	/// always overwritten.
	/// </summary>
	public virtual int BuyHealthCalc() {
		int output = 1;
		output = PlayerPrefs.GetInt("MaxPlayerHealth") - PlayerPrefs.GetInt("PlayerHealth");
	
		return output;
	}
	
	/// <summary>
	/// Maximum health 3–7 selects bar index 0–4, shows only that bar and slider, and points
	/// HealthMeter at it so later meter writes land on the visible slider. Other values leave
	/// everything as before. Both arrays need at least five entries.
	/// </summary>
	public virtual void GetHealthBar() {
		int maxHealth = PlayerPrefs.GetInt("MaxPlayerHealth");

		if(maxHealth == 3){
			HealthBars[0].renderer.enabled = true;
			HealthBars[1].renderer.enabled = false;
			HealthBars[2].renderer.enabled = false;
			HealthBars[3].renderer.enabled = false;
			HealthBars[4].renderer.enabled = false;
			
			HealthBarsSliders[0].Hide(false);
			HealthBarsSliders[1].Hide(true);
			HealthBarsSliders[2].Hide(true);
			HealthBarsSliders[3].Hide(true);
			HealthBarsSliders[4].Hide(true);

			HealthMeter = HealthBarsSliders[0];
		}

		else if (maxHealth == 4){
			HealthBars[0].renderer.enabled = false;
			HealthBars[1].renderer.enabled = true;
			HealthBars[2].renderer.enabled = false;
			HealthBars[3].renderer.enabled = false;
			HealthBars[4].renderer.enabled = false;
			
			HealthBarsSliders[0].Hide(true);
			HealthBarsSliders[1].Hide(false);
			HealthBarsSliders[2].Hide(true);
			HealthBarsSliders[3].Hide(true);
			HealthBarsSliders[4].Hide(true);
			
			HealthMeter = HealthBarsSliders[1];
		}
		
		else if (maxHealth == 5){
			HealthBars[0].renderer.enabled = false;
			HealthBars[1].renderer.enabled = false;
			HealthBars[2].renderer.enabled = true;
			HealthBars[3].renderer.enabled = false;
			HealthBars[4].renderer.enabled = false;
			
			HealthBarsSliders[0].Hide(true);
			HealthBarsSliders[1].Hide(true);
			HealthBarsSliders[2].Hide(false);
			HealthBarsSliders[3].Hide(true);
			HealthBarsSliders[4].Hide(true);

			HealthMeter = HealthBarsSliders[2];			
		}
		
		else if (maxHealth == 6){
			HealthBars[0].renderer.enabled = false;
			HealthBars[1].renderer.enabled = false;
			HealthBars[2].renderer.enabled = false;
			HealthBars[3].renderer.enabled = true;
			HealthBars[4].renderer.enabled = false;
			
			HealthBarsSliders[0].Hide(true);
			HealthBarsSliders[1].Hide(true);
			HealthBarsSliders[2].Hide(true);
			HealthBarsSliders[3].Hide(false);
			HealthBarsSliders[4].Hide(true);
			
			HealthMeter = HealthBarsSliders[3];
		}
		
		else if (maxHealth == 7){
			HealthBars[0].renderer.enabled = false;
			HealthBars[1].renderer.enabled = false;
			HealthBars[2].renderer.enabled = false;
			HealthBars[3].renderer.enabled = false;
			HealthBars[4].renderer.enabled = true;
			
			HealthBarsSliders[0].Hide(true);
			HealthBarsSliders[1].Hide(true);
			HealthBarsSliders[2].Hide(true);
			HealthBarsSliders[3].Hide(true);
			HealthBarsSliders[4].Hide(false);
			
			HealthMeter = HealthBarsSliders[4];
		}
	}
	
	/// <summary>
	/// Bars 0–4 set maximum health to 3–7, then redraw the bar; other values change nothing but
	/// still redraw.
	/// </summary>
	public virtual void HealthMeterChange(int bar) {
		if(bar == 0) PlayerPrefs.SetInt("MaxPlayerHealth", 3);
		else if (bar == 1) PlayerPrefs.SetInt("MaxPlayerHealth", 4);
		else if (bar == 2) PlayerPrefs.SetInt("MaxPlayerHealth", 5);
		else if (bar == 3) PlayerPrefs.SetInt("MaxPlayerHealth", 6);
		else if (bar == 4) PlayerPrefs.SetInt("MaxPlayerHealth", 7);
		GetHealthBar();
	}
	
	/// <summary>
	/// Time.timeScale 0 freezes scaled time, including TestConnection's ping window, until
	/// CancelExit or Quit.
	/// </summary>
	public virtual void ExitGame() {
	
		Time.timeScale = 0;
		QuitScreen.SetActive(true);
		
		AudioListener.volume = 0.2f * PlayerPrefs.GetFloat("MusicVolume");
	}

	/// <summary>
	/// Resumes time, hides the quit screen and restores full music volume.
	/// </summary>
	public virtual void CancelExit() {
	
		Time.timeScale = 1;
		QuitScreen.SetActive(false);
		Sound_BackButton.Play();
		
		AudioListener.volume = 1.0f * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	public virtual void Quit() {
		print("QUIT GAME");
		Application.Quit();
	}
	
	/// <summary>
	/// Losing focus pauses time and audio. Regaining focus resumes time only if the quit screen is
	/// hidden, so its pause is kept.
	/// </summary>
	public virtual void OnApplicationFocus(bool focusStatus) {
		if(!focusStatus) {
			Time.timeScale = 0;
			AudioListener.pause = true;
		}
		else {
			if(!QuitScreen.activeSelf) Time.timeScale = 1;
			AudioListener.pause = false;
		}
	}
	
	public virtual void Main() {}
}
