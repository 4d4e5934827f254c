using System;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases. A fighter unlock is granted only once the store reports the product paid.
/// </summary>
public class IAPGameConstants {
	public static string unlockAllCharactersProduct = "com.example.karatefighter.unlockallcharacters";

	public static void IAP_UnlockCharacters()
	{
		if (Store.Purchase(unlockAllCharactersProduct)) {
			UserProfileData.Share.UnlockAllCharactersInApp();
		}
	}

	public static void IAP_RestorePurchases()
	{
		if (Array.IndexOf(Store.RestorePurchases(), unlockAllCharactersProduct) >= 0) {
			UserProfileData.Share.UnlockAllCharactersInApp();
		}
	}
}
