/*
 * Sells consumable in-app products through Unity IAP and grants their rewards. Awake registers one
 * product per KakinItem and starts initialization, and OnInitialized stores the controller.
 * PressKakin starts a purchase and ignores further presses until ProcessPurchase or
 * OnPurchaseFailed clears the in-progress flag. ProcessPurchase matches the product id to a
 * KakinItem, grants an extra PresentItem for entries 3 and 4, adds the entry's crystal amount,
 * then saves the SaveData singleton and refreshes the header.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System;

[System.Serializable]
public class KakinItem
{
	/// <summary>
	/// Store-independent product id. Awake builds the App Store id from it, and ProcessPurchase
	/// matches purchases against it.
	/// </summary>
	public string productName;
	/// <summary>
	/// Number of crystals added to moneyData.crystal when this product is bought.
	/// </summary>
	public int amount;
}

[System.Serializable]
public class PresentItem
{
	//0:装備 1:防具 2:アクセ
	public int syurui;
	/// <summary>
	/// Index into the save list that syurui selects.
	/// </summary>
	public int num;
}

public class NewKakinManager : MonoBehaviour, IStoreListener
{
	private IStoreController m_Controller;
	private IAppleExtensions m_AppleExtensions;
	private ISamsungAppsExtensions m_SamsungExtensions;
	/// <summary>
	/// Set by PressKakin and cleared by ProcessPurchase or OnPurchaseFailed; while it is set,
	/// further presses return early.
	/// </summary>
	private bool m_PurchaseInProgress;

	private Selectable m_InteractableSelectable;
	//Highlight the currently active item.
	private int m_SelectedItemIndex = -1;
	private bool m_IsSamsungAppsStoreSelected;

	public KakinItem[] kakinItemList;
	/// <summary>
	/// Extra reward for the product at index 3 of kakinItemList; present4 belongs to index 4.
	/// </summary>
	public PresentItem present3;
	public PresentItem present4;

	//Initializationの後に呼ばれる
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		m_Controller = controller;
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
		m_SamsungExtensions = extensions.GetExtension<ISamsungAppsExtensions>();
		// Deferred Apple transactions are only logged, by OnDeferred.
		m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
		Debug.Log ("Available items:");
		foreach (var item in controller.products.all)
		{
			if (item.availableToPurchase)
			{
				Debug.Log (string.Join (" - ", new [] {
					item.metadata.localizedTitle,
					item.metadata.localizedDescription,
					item.metadata.isoCurrencyCode,
					item.metadata.localizedPrice.ToString(),
					item.metadata.localizedPriceString,
					item.transactionID,
					item.receipt}));
			}
		}
		//Set first product as selected
		if (m_Controller.products.all.Length > 0)
		{
			m_SelectedItemIndex = 0;
		}
	}

	public void PressKakin(int selectNum)
	{
		if (m_PurchaseInProgress == true)
		{
			return;
		}
		// selectNum is an index into the controller's product list. The flag is raised only after
		// the purchase request has been sent.
		m_Controller.InitiatePurchase(m_Controller.products.all[selectNum]);
		m_PurchaseInProgress = true;
	}

	//プレゼント保管所に保存する処理
	void SavePresentData(PresentItem p)
	{
		// syurui 0 selects weapons and 1 selects armour; any other value falls through to
		// accessories.
		if (p.syurui == 0)
		{//装備
			// An item not yet owned is marked as owned, while an extra copy of an owned item
			// raises its plus amount by one.
			if (SavableSingleton<SaveData>.Instance.bukiSaveDataList[p.num].getBoolInt == 0)
			{//未所持の場合
				SavableSingleton<SaveData>.Instance.bukiSaveDataList[p.num].getBoolInt = 1;
			}
			else
			{//所持済の場合
				SavableSingleton<SaveData>.Instance.bukiSaveDataList[p.num].plusAmount++;
			}
		}
		else if (p.syurui == 1)
		{//防具
			if (SavableSingleton<SaveData>.Instance.bouguSaveDataList[p.num].getBoolInt == 0)
			{//未所持の場合
				SavableSingleton<SaveData>.Instance.bouguSaveDataList[p.num].getBoolInt = 1;
			}
			else
			{//所持済の場合
				SavableSingleton<SaveData>.Instance.bouguSaveDataList[p.num].plusAmount++;
			}
		}
		else
		{//アクセ
			if (SavableSingleton<SaveData>.Instance.akuseSaveDataList[p.num].getBoolInt == 0)
			{//未所持の場合
				SavableSingleton<SaveData>.Instance.akuseSaveDataList[p.num].getBoolInt = 1;
			}
			else
			{//所持済の場合
				SavableSingleton<SaveData>.Instance.akuseSaveDataList[p.num].plusAmount++;
			}
		}
	}

	//購入成功時
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		Debug.Log(string.Format("Purchase OK: {0}", e.purchasedProduct.definition.id));
		Debug.Log(string.Format("Receipt: {0}", e.purchasedProduct.receipt));
		// Cleared before the reward is granted, so another purchase can start once this method
		// returns.
		this.m_PurchaseInProgress = false;

		//ここに購入が実際に認められた時に起こすイベントを配置する
		for(int i = 0; i < kakinItemList.Length; i++)
		{
			// Ordinal comparison, so ids must match exactly, including case. A product that
			// matches no entry grants nothing but is still completed.
			if(String.Equals(e.purchasedProduct.definition.id, kakinItemList[i].productName, StringComparison.Ordinal))
			{
				// Entries 3 and 4 grant an item before the crystals are added; all other entries
				// grant crystals only.
				if(i == 3)
				{
					SavePresentData(present3);
				}
				else if(i == 4)
				{
					SavePresentData(present4);
				}
				SavableSingleton<SaveData>.Instance.moneyData.crystal += kakinItemList[i].amount;
				// Writes the new crystal total, and any granted item, to PlayerPrefs through
				// SavableSingleton.
				SavableSingleton<SaveData>.Instance.Save();
				Header.s_header.SetMoneyText();
				break;
			}
		}

		// Complete tells Unity IAP that the consumable has been delivered, so the transaction is
		// finished.
		return PurchaseProcessingResult.Complete;
	}

	//購入失敗時
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
		Debug.Log(string.Format("Purchase failed: {0}", item.definition.id));
		Debug.Log(r);
		this.m_PurchaseInProgress = false;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("Billing failed to initialize!");
		switch (error)
		{
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			// Ask the user if billing is disabled in device settings.
			Debug.Log("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			// Developer configuration error; check product metadata.
			Debug.Log("No products available for purchase!");
			break;
		}
	}

	//次のことを初期化する↓↓
	public void Awake()
	{
		var standardPurchasingModule = StandardPurchasingModule.Instance();

		var builder = ConfigurationBuilder.Instance(standardPurchasingModule);
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

		for(int i = 0; i < kakinItemList.Length; i++)
		{
			// Each product is consumable. Its App Store id is a fixed prefix followed by
			// productName, while other stores use productName itself.
			builder.AddProduct(kakinItemList[i].productName, ProductType.Consumable, new IDs{
				{"com.ralbevia.resekai." + kakinItemList[i].productName, AppleAppStore.Name}
			});
		}

		m_IsSamsungAppsStoreSelected = (standardPurchasingModule.androidStore == AndroidStore.SamsungApps);
		
		// Now we're ready to initialize Unity IAP.
		UnityPurchasing.Initialize(this, builder);
	}

	void OnTransactionsRestored(bool success)
	{
		Debug.Log("Transactions restored.");
	}
	
	//Apple の保留中（延期されている）トランザクションへの対応
	void OnDeferred(Product item)
	{
		Debug.Log("Purchase deferred: " + item.definition.id);
	}
}
