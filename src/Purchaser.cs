/*
 * Registers five non-consumable store products, buys them on request and applies their effects to
 * the game. Awake builds each product ID from the lowercased bundle identifier, localizes the
 * texts and starts store initialization only while the static controller is null. OnInitialized
 * keeps the controller, regrants products found in locally validated receipts and calls
 * RestorePurchases. A purchase runs BuyNonConsumable, then BuyProductID; the store then calls
 * ProcessPurchase, which validates the receipt, may report revenue and hands the ID to BuyItem.
 * The static flags isTap and restore are shared by all these steps and decide which grant and UI
 * branches BuyItem takes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static, so a Purchaser created after a scene reload sees the controller from the first
	/// initialization; IsInitialized requires both this and the extension provider, which only
	/// OnInitialized sets.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// Holds a localization key until Awake replaces it with localizeManager.GetString's result;
	/// the same happens to the three texts below, while okButtonText is used as written.
	/// </summary>
	public string buyText = "購入";
	public string restoreFinishText = "完了しました。";
	[Multiline]
	public string purchaseErrorText = string.Empty;
	[Multiline]
	public string connectErrorText = string.Empty;
	public string okButtonText = "OK";

	/// <summary>
	/// Suffixes for the five products; BuyNonConsumable maps ids 0 to 4 to them in this order.
	/// </summary>
	static string baseProductIDNonConsumable1 = "vip";
	static string baseProductIDNonConsumable2 = "noad";
	static string baseProductIDNonConsumable3 = "donation.gold";
	static string baseProductIDNonConsumable4 = "donation.silver";
	static string baseProductIDNonConsumable5 = "donation.bronze";

	/// <summary>
	/// Full product IDs, empty until Awake runs. Example: bundle identifier "Com.Example.Game"
	/// gives "com.example.game.vip".
	/// </summary>
	static string kProductIDNonConsumable1 = string.Empty;
	static string kProductIDNonConsumable2 = string.Empty;
	static string kProductIDNonConsumable3 = string.Empty;
	static string kProductIDNonConsumable4 = string.Empty;
	static string kProductIDNonConsumable5 = string.Empty;

	// static: after a scene reload the store still answers the first instance
	static bool isTap;//連打対策
	/// <summary>
	/// Set during OnInitialized's receipt scan and while an Apple restore runs; BuyItem then keeps
	/// higher trophy ranks and takes the restore branch of its UI cleanup.
	/// </summary>
	static bool restore; //リストア中かどうか
	bool normalStore;


	/// <summary>
	/// The IDs must be built before InitializePurchasing registers them. The scene must hold an
	/// object named localizeManager with that component, since Find returns null otherwise.
	/// </summary>
	void Awake()
	{
		kProductIDNonConsumable1 = Application.bundleIdentifier.ToLower() + "." + baseProductIDNonConsumable1;
		kProductIDNonConsumable2 = Application.bundleIdentifier.ToLower() + "." + baseProductIDNonConsumable2;
		kProductIDNonConsumable3 = Application.bundleIdentifier.ToLower() + "." + baseProductIDNonConsumable3;
		kProductIDNonConsumable4 = Application.bundleIdentifier.ToLower() + "." + baseProductIDNonConsumable4;
		kProductIDNonConsumable5 = Application.bundleIdentifier.ToLower() + "." + baseProductIDNonConsumable5;

		localizeManager localize = GameObject.Find ("localizeManager").GetComponent<localizeManager> ();
		buyText = localize.GetString (buyText);
		restoreFinishText = localize.GetString (restoreFinishText);
		purchaseErrorText = localize.GetString (purchaseErrorText);
		connectErrorText = localize.GetString (connectErrorText);


		if (m_StoreController == null)
		{

			InitializePurchasing();
		}
	}

	/// <summary>
	/// Returns at once when already initialized; otherwise registers each product under the same ID
	/// for both the Apple and Google Play stores and starts asynchronous initialization, whose
	/// outcome arrives in OnInitialized or OnInitializeFailed.
	/// </summary>
	public void InitializePurchasing() 
	{
		
		if (IsInitialized())
		{
			return;
		}

		var module = StandardPurchasingModule.Instance();
		module.useMockBillingSystem = true;
		module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(kProductIDNonConsumable1, ProductType.NonConsumable, new IDs(){{kProductIDNonConsumable1,AppleAppStore.Name},{kProductIDNonConsumable1,GooglePlay.Name}});
		builder.AddProduct(kProductIDNonConsumable2, ProductType.NonConsumable, new IDs(){{kProductIDNonConsumable2,AppleAppStore.Name},{kProductIDNonConsumable2,GooglePlay.Name}});
		builder.AddProduct(kProductIDNonConsumable3, ProductType.NonConsumable, new IDs(){{kProductIDNonConsumable3,AppleAppStore.Name},{kProductIDNonConsumable3,GooglePlay.Name}});
		builder.AddProduct(kProductIDNonConsumable4, ProductType.NonConsumable, new IDs(){{kProductIDNonConsumable4,AppleAppStore.Name},{kProductIDNonConsumable4,GooglePlay.Name}});
		builder.AddProduct(kProductIDNonConsumable5, ProductType.NonConsumable, new IDs(){{kProductIDNonConsumable5,AppleAppStore.Name},{kProductIDNonConsumable5,GooglePlay.Name}});

		// Until OnInitialized runs, IsInitialized stays false, so BuyProductID and
		// RestorePurchases only log and GetMoneyNum returns a blank.
		UnityPurchasing.Initialize(this, builder);

	}


	public bool IsInitialized() 
	{

		return m_StoreController != null && m_StoreExtensionProvider != null;

	}

	public void BuyConsumable(int id)
	{
	}

	/// <summary>
	/// Maps an index to a product ID: 0 vip, 1 noad, 2 donation.gold, 3 donation.silver, 4
	/// donation.bronze, each prefixed by the bundle identifier.
	/// </summary>
	public void BuyNonConsumable(int id)
	{
		if (isTap)
			return;

		Debug.Log("BuyNonConsumable!!!");

		isTap = true;

		switch (id) 
		{
		case 0:
			BuyProductID(kProductIDNonConsumable1);
			break;
		case 1:
			BuyProductID(kProductIDNonConsumable2);
			break;
		case 2:
			BuyProductID(kProductIDNonConsumable3);
			break;
		case 3:
			BuyProductID(kProductIDNonConsumable4);
			break;
		case 4:
			BuyProductID(kProductIDNonConsumable5);
			break;

		}

	}

	public void BuySubscription()
	{
	}


	/// <summary>
	/// Starts a store purchase only when initialized and the product exists and is available; the
	/// outcome comes back later through ProcessPurchase or OnPurchaseFailed. Exceptions are logged
	/// and not rethrown.
	/// </summary>
	public void BuyProductID(string productId)
	{
		try 
		{
			if (IsInitialized())
			{

				Product product = m_StoreController.products.WithID(productId);

				if (product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}' - '{1}'", product.definition.id, product.definition.storeSpecificId));

					m_StoreController.InitiatePurchase(product);		
				}
				else
				{
					Debug.Log("なんか失敗" + "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}
		catch (Exception e)
		{
			Debug.Log("例外" + "BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{

		// Proceeds only when a restore is in progress, the game requested one through
		// GameManager.revivalIsTap, or a purchase tap is pending; OnInitialized sets restore first
		// so its call passes this guard.
		if (!restore && !GameManager.revivalIsTap&& !isTap) 
		{
			Debug.Log("Init restore!!");
			return;
		}

		if (!IsInitialized())
		{

			Debug.Log("RestorePurchases FAIL. Not initialized.");

			// The request flag is cleared on every path past the guard, here and at the end.
			GameManager.revivalIsTap = false;
			return;
		}



		if (Application.platform == RuntimePlatform.IPhonePlayer ||Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			restore = true;

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();

			apple.RestoreTransactions ((result) => 
				{
					// 結果を受け取る
					Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

					// The callback ends the restore state; the completion dialog appears only when
					// the store reports success.
					restore = false;
					if(result)
					{
						NativeDialogs.Instance.ShowMessageBox (string.Empty, restoreFinishText, new string[]{ okButtonText }, false, (string button) => 
							{
								return;
							});
					}


				}
			);
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}

		// Runs right after the restore request is sent, before its callback, and also on other
		// platforms.
		GameManager.revivalIsTap = false;
	}




	//
	// --- IStoreListener
	//
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Keeps the controller and extensions, then with restore set validates each registered
		// product's receipt and grants through BuyItem every product its own receipt lists;
		// invalid receipts are logged and skipped. RestorePurchases then runs and restore is
		// cleared.
		Debug.Log("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		restore = true;

		foreach( var product in controller.products.all )
		{

			var validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(
				UnityEngine.Purchasing.Security.GooglePlayTangle.Data(), UnityEngine.Purchasing.Security.AppleTangle.Data(),Application.bundleIdentifier);


			try
			{ 
				var result = validator.Validate(product.receipt);
				foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
				{ 

					// A receipt can list several products, so only the entry whose ID equals this
					// product's grants it; other entries are only logged.
					if(product.definition.id == productReceipt.productID)
					{
						// With restore set, BuyItem keeps higher trophy ranks and runs its restore
						// UI branch; its return value is not needed here.
						BuyItem(product.definition.id);

						Debug.Log("Check: 購入済みID: " + product.definition.id);
					}


					Debug.Log("Check:" + productReceipt.productID);
					Debug.Log("Check:" + productReceipt.purchaseDate);
					Debug.Log("Check:" + productReceipt.transactionID);

					
				}
			}
			catch (UnityEngine.Purchasing.Security.IAPSecurityException)
			{
				Debug.Log("Invalid receipt, not unlocking content");
			} 
		}

		RestorePurchases();
		restore = false;
	}


	/// <summary>
	/// Only logs; the controller stays null, so the next Purchaser whose Awake runs calls
	/// InitializePurchasing again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded.
		Debug.Log("初期化失敗" + "OnInitializeFailed InitializationFailureReason:" + error);

	}


	/// <summary>
	/// Refuses to grant when validation fails; otherwise reports revenue for a tapped, non-restore,
	/// first-time purchase and grants through BuyItem, whose Complete result tells the store the
	/// transaction is finished.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{

		bool _isDouble = false;
		bool validPurchase = true;

		var validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(
			UnityEngine.Purchasing.Security.GooglePlayTangle.Data(), UnityEngine.Purchasing.Security.AppleTangle.Data(),Application.bundleIdentifier);
		try
		{ 
			// On Google Play, result has a single product ID.
			// On Apple stores, receipts contain multiple products.
			var result = validator.Validate(args.purchasedProduct.receipt);
			// For informational purposes, we list the receipt(s)
			Debug.Log("Receipt is valid. Contents:");
			foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
			{

				  // Marks a repeat when the receipt already holds this product under another
				  // transaction. Example: receipt entry vip with transaction A while the current
				  // purchase has transaction B sets _isDouble, so no revenue event is sent.
				  if(args.purchasedProduct.definition.id == productReceipt.productID && productReceipt.transactionID != args.purchasedProduct.transactionID)
				  {
					   _isDouble = true;
				   }



					Debug.Log("productReceipt.productID:" + productReceipt.productID);
					Debug.Log("productReceipt.purchaseDate:" + productReceipt.purchaseDate);
					Debug.Log("productReceipt.transactionID:" + productReceipt.transactionID);
					Debug.Log("PurchaseEventArgs.transactionID:" + args.purchasedProduct.transactionID);

					
			}
		}
		catch (UnityEngine.Purchasing.Security.IAPSecurityException)
		{
			Debug.Log("Invalid receipt, not unlocking content");
			validPurchase = false;
		} 

		// An invalid receipt still returns Complete, so the store will not deliver it again, and
		// isTap is cleared to allow another tap.
		if (!validPurchase)
		{
			isTap = false;
			return PurchaseProcessingResult.Complete;
		}

		if(!restore && isTap && !_isDouble)
		{
			// Invariant culture keeps a dot as decimal separator, so 0.99 stays "0.99" on a device
			// using a comma locale.
			string transValue = args.purchasedProduct.metadata.localizedPrice.ToString(System.Globalization.CultureInfo.InvariantCulture);
			Dictionary<string, string> eventValue = new Dictionary<string, string>();
			eventValue.Add ("af_revenue", transValue);
			eventValue.Add("af_currency", args.purchasedProduct.metadata.isoCurrencyCode);
			eventValue.Add ("af_content_type", args.purchasedProduct.definition.id);

			Debug.Log("currency : " + args.purchasedProduct.metadata.isoCurrencyCode);
			Debug.Log("type : " + args.purchasedProduct.definition.id);
			
			AppsFlyer.trackRichEvent (args.purchasedProduct.definition.id, eventValue);
		}




		return BuyItem(args.purchasedProduct.definition.id);
	}



	/// <summary>
	/// Applies one product's effect by ordinal comparison with the five IDs; an unknown ID grants
	/// nothing yet still clears isTap and returns Complete. Trophy products also close the open
	/// trophy window and either recreate the trophy button after a purchase or reset IconManager
	/// and colliders after a restore.
	/// </summary>
	PurchaseProcessingResult BuyItem(string id)
	{

		if (String.Equals (id, kProductIDNonConsumable1, StringComparison.Ordinal)) 
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", id));

			// VIP sets both flags, switches to looping VIP music, saves through the GameManager
			// object's SaveIAP and changes the ExecManager rate.
			GameManager.isVIP = true;
			GameManager.isVipBGM = true;

			GameObject.Find ("SoundManager").GetComponent<SoundManager>().PlayBGM(SoundManager.BGM.VIP,true);



			GameObject.Find ("GameManager").SendMessage ("SaveIAP");

			GameObject.Find ("ExecManager").GetComponent<ExecManager>().SetSpanBaseRate (0.5);




		}

		if (String.Equals (id, kProductIDNonConsumable2, StringComparison.Ordinal)) 
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", id));

			// Ad removal persists the flag through SaveIAP and hides the banner on the object
			// named AdMob.
			GameManager.isAdDelete = true;
			
			GameObject.Find ("GameManager").SendMessage ("SaveIAP");

			GameObject.Find ("AdMob").SendMessage ("HideBanner");





		}
		if (String.Equals (id, kProductIDNonConsumable3, StringComparison.Ordinal)) 
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", id));

			// Gold is set unconditionally; the silver and bronze branches never overwrite it
			// during a restore.
			GameManager.trophyState = GameManager.TROPHY_STATE.GOLD;
			GameObject.Find ("GameManager").SendMessage ("SaveIAP");


			// Neither tapped nor restoring: state is saved but no window is touched; isTap is
			// already false, so skipping the reset at the end changes nothing.
			if (!isTap && !restore)
			{
				return PurchaseProcessingResult.Complete;
			}

			// Two trophy window variants exist: VipTrophyWindow leads to CreateTrophyButton,
			// VipTrophyWindow1 to CreateTrophyButton2, and their restore cleanups differ.
			if (GameObject.Find ("VipTrophyWindow(Clone)") != null) {

				Destroy(GameObject.Find("VipTrophyWindow(Clone)"));
				if(!restore)
				{
					if(GameObject.Find("coin_yell_kannsyajou01") != null)
					{
						GameObject.Find ("coin_yell_kannsyajou01").GetComponent<VipTrophyButton> ().CreateTrophyButton ();
					}
				}
				else
				{
					GameObject.Find("IconManager").GetComponent<IconManager>().SetIsPopup(false);
					GameObject.Find("IconManager").GetComponent<IconManager>().SetAlpha(false);
					GameObject.Find("IconManager").GetComponent<IconManager>().SetIsOpenMenu(false);	
					
					GameObject.Find("SetColliderGrp").BroadcastMessage ("SetBoxCollider", SendMessageOptions.DontRequireReceiver);

				}
			}
			else
			{
				Destroy (GameObject.Find ("VipTrophyWindow1(Clone)"));
				if(!restore)
				{
					if(GameObject.Find("coin_yell_kannsyajou01") != null)
					{
						GameObject.Find ("coin_yell_kannsyajou01").GetComponent<VipTrophyButton> ().CreateTrophyButton2 ();
					}
				}
				else
				{
					// During a restore, the review buttons' colliders are enabled again only when
					// option_button03 is absent.
					if(GameObject.Find("option_button03") == null)
					{
						if(GameObject.Find("Review_button_yes") != null)
						{
							GameObject.Find("Review_button_yes").GetComponent<BoxCollider2D>().enabled = true;
						}
						
						if(GameObject.Find("Review_button_no") != null)
						{
							GameObject.Find("Review_button_no").GetComponent<BoxCollider2D>().enabled = true;
						}
					}
				}
			}
		}
		
		if (String.Equals (id, kProductIDNonConsumable4, StringComparison.Ordinal)) 
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", id));
						
			// A purchase always sets silver; a restore keeps gold. Example: restoring gold then
			// silver leaves GOLD, and silver then gold also ends at GOLD, so scan order does not
			// matter.
			if(!restore)
			{
				GameManager.trophyState = GameManager.TROPHY_STATE.SILVER;
				GameObject.Find ("GameManager").SendMessage ("SaveIAP");
			}
			else
			{
				if(GameManager.trophyState != GameManager.TROPHY_STATE.GOLD)
				{
					GameManager.trophyState = GameManager.TROPHY_STATE.SILVER;
					GameObject.Find ("GameManager").SendMessage ("SaveIAP");				
				}
			}


			if (!isTap && !restore)
			{
				return PurchaseProcessingResult.Complete;
			}

			if (GameObject.Find ("VipTrophyWindow(Clone)") != null) {

				Destroy(GameObject.Find("VipTrophyWindow(Clone)"));
				if(!restore)
				{
					if(GameObject.Find("coin_yell_kannsyajou01") != null)
					{
						GameObject.Find ("coin_yell_kannsyajou01").GetComponent<VipTrophyButton> ().CreateTrophyButton ();
					}
				}
				else
				{
					GameObject.Find("IconManager").GetComponent<IconManager>().SetIsPopup(false);
					GameObject.Find("IconManager").GetComponent<IconManager>().SetAlpha(false);
					GameObject.Find("IconManager").GetComponent<IconManager>().SetIsOpenMenu(false);	
					
					GameObject.Find("SetColliderGrp").BroadcastMessage ("SetBoxCollider", SendMessageOptions.DontRequireReceiver);

				}
			}
			else
			{
				Destroy (GameObject.Find ("VipTrophyWindow1(Clone)"));
				if(!restore)
				{
					if(GameObject.Find("coin_yell_kannsyajou01") != null)
					{
						GameObject.Find ("coin_yell_kannsyajou01").GetComponent<VipTrophyButton> ().CreateTrophyButton2 ();
					}
				}
				else
				{
					if(GameObject.Find("option_button03") == null)
					{
						if(GameObject.Find("Review_button_yes") != null)
						{
							GameObject.Find("Review_button_yes").GetComponent<BoxCollider2D>().enabled = true;
						}
						
						if(GameObject.Find("Review_button_no") != null)
							{
								GameObject.Find("Review_button_no").GetComponent<BoxCollider2D>().enabled = true;
							}
					}
				}
			}


		}
		if (String.Equals (id, kProductIDNonConsumable5, StringComparison.Ordinal)) 
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", id));
			
		
			if(!restore)
			{
				GameManager.trophyState = GameManager.TROPHY_STATE.COPPER;
				GameObject.Find ("GameManager").SendMessage ("SaveIAP");
			}
			else
			{
				// Same rule one rank lower: a restored bronze never replaces gold or silver.
				if(GameManager.trophyState != GameManager.TROPHY_STATE.GOLD
				   && GameManager.trophyState != GameManager.TROPHY_STATE.SILVER)
				{
					GameManager.trophyState = GameManager.TROPHY_STATE.COPPER;
					GameObject.Find ("GameManager").SendMessage ("SaveIAP");				
				}
			}


			if (!isTap && !restore)
			{
				return PurchaseProcessingResult.Complete;
			}

			if (GameObject.Find ("VipTrophyWindow(Clone)") != null) {

				Destroy(GameObject.Find("VipTrophyWindow(Clone)"));
				if(!restore)
				{
					if(GameObject.Find("coin_yell_kannsyajou01") != null)
					{
						GameObject.Find ("coin_yell_kannsyajou01").GetComponent<VipTrophyButton> ().CreateTrophyButton ();
					}
				}
				else
				{
					GameObject.Find("IconManager").GetComponent<IconManager>().SetIsPopup(false);
					GameObject.Find("IconManager").GetComponent<IconManager>().SetAlpha(false);
					GameObject.Find("IconManager").GetComponent<IconManager>().SetIsOpenMenu(false);	
					
					GameObject.Find("SetColliderGrp").BroadcastMessage ("SetBoxCollider", SendMessageOptions.DontRequireReceiver);

				}
			}
			else
			{
				Destroy (GameObject.Find ("VipTrophyWindow1(Clone)"));
				if(!restore)
				{
					if(GameObject.Find("coin_yell_kannsyajou01") != null)
					{
						GameObject.Find ("coin_yell_kannsyajou01").GetComponent<VipTrophyButton> ().CreateTrophyButton2 ();
					}
				}
				else
				{
					if(GameObject.Find("option_button03") == null)
					{
						if(GameObject.Find("Review_button_yes") != null)
						{
							GameObject.Find("Review_button_yes").GetComponent<BoxCollider2D>().enabled = true;
						}
						
						if(GameObject.Find("Review_button_no") != null)
						{
							GameObject.Find("Review_button_no").GetComponent<BoxCollider2D>().enabled = true;
						}
					}
				}
			}


		}



		// Reached by every path except the early returns above, which occur only when isTap is
		// already false.
		isTap = false;
		
		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// Clears isTap so the user can buy again; only PurchasingUnavailable shows a dialog, the
	/// connection error when offline or not initialized, else the purchase error. Other reasons,
	/// such as a cancelled purchase, are only logged.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.

		isTap = false;



		if (failureReason.ToString () == "PurchasingUnavailable") {
			if(Application.internetReachability == NetworkReachability.NotReachable || !IsInitialized())
			{
				ShowConnectErrorDialog();
			}
			else
			{
				NativeDialogs.Instance.ShowMessageBox (string.Empty, purchaseErrorText, new string[]{ okButtonText }, false, (string button) => 
				{
					return;
				});
			}
		}

		Debug.Log(product.transactionID + "===product.transactionID購入失敗" + string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason.ToString()));
	}

	//価格を取得
	public string GetMoneyNum(int index)
	{
		
	
		// Returns a single space when offline or not initialized; otherwise the localized price of
		// products.all[index], a space and buyText, e.g. "$0.99 " then the buy label. index
		// follows the store's product order, not BuyNonConsumable's ids, and must be in range.
		if(Application.internetReachability == NetworkReachability.NotReachable || !IsInitialized())
		{
			return " ";
		}
		
		return m_StoreController.products.all [index].metadata.localizedPriceString + " "+buyText;
	}

	/// <summary>
	/// Shows the connection error dialog, then closes whichever trophy or shop window is open; if
	/// several are, only the last found is destroyed, VipShopWindow taking precedence. Closing
	/// re-enables the review buttons, resets IconManager and rebroadcasts SetBoxCollider, so
	/// IconManager and SetColliderGrp must exist in the scene.
	/// </summary>
	public void ShowConnectErrorDialog()
	{
		NativeDialogs.Instance.ShowMessageBox (string.Empty, connectErrorText, new string[]{ okButtonText }, false, (string button) =>
		                                       {
			return;		
			

		});
		
		
		GameObject connectObj = null;


		if(GameObject.Find("VipTrophyWindow(Clone)") != null)
		{
			Debug.Log ("VipTrophyWindow(Clone)!!!");
			connectObj = GameObject.Find ("VipTrophyWindow(Clone)");
		}
		if(GameObject.Find("VipTrophyWindow1(Clone)") != null)
		{
			Debug.Log ("VipTrophyWindow1(Clone)!!!");
			connectObj = GameObject.Find ("VipTrophyWindow1(Clone)");
		}
		if(GameObject.Find("VipShopWindow(Clone)") != null)
		{
			Debug.Log ("VipShopWindow(Clone)!!!");
			connectObj = GameObject.Find ("VipShopWindow(Clone)");
		}


		
		if(connectObj != null)
		{
			// Only Review_button_yes is looked up before both are used, so Review_button_no must
			// exist whenever it does.
			if(GameObject.Find("Review_button_yes"))
			{
				GameObject.Find("Review_button_yes").GetComponent<BoxCollider2D>().enabled = true;
				GameObject.Find("Review_button_no").GetComponent<BoxCollider2D>().enabled = true;
			}

			IconManager iconManagerScript = GameObject.Find ("IconManager").GetComponent<IconManager>();
			iconManagerScript.SetIsPopup(false);
			iconManagerScript.SetAlpha(false);
			iconManagerScript.SetIsOpenMenu(false);

			GameObject.Find("SetColliderGrp").BroadcastMessage ("SetBoxCollider", SendMessageOptions.DontRequireReceiver);

			Destroy(connectObj);
		}
		
		
		
	}
	
}
