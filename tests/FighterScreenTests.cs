/*
 * Drives the fighter-selection screen UserProfileData over the main menu scene: arrow browsing,
 * buying with coins or through an ad, restoring the unlock-all purchase and leaving with Ok.
 * Fighters() loads the menu, registers twelve player prefabs that carry animators and builds the
 * screen's children. It also builds twelve lock objects, each nested as holder, Button, Lock, then
 * activates the screen and steps once. Locks() turns the lock row into a string. Buying number 2
 * saves Player28 and the ad unlock of number 12 saves Player38, so the saved item is the button
 * number plus 26.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class FighterScreenTests : GameTest
{
	/// <summary>
	/// Fighters() stores the arrow buttons here, and the tests pass them to ItemButtonClicked.
	/// </summary>
	GameObject left, right;

	/// <summary>The fighter screen over the menu scene: each lock sits on a button inside an animated holder.</summary>
	UserProfileData Fighters()
	{
		Menu();
		// The keys Players/1 to Players/12 match the twelve buttons. Each load makes a fresh
		// Player with an Animator so the screen can play its action.
		for (int i = 1; i <= 12; i++)
			Host.RegisterPrefab("Players/" + i, () => { GameObject p = Game.Make("Player"); p.AddComponent<Animator>(); return p; });
		GameObject root = Game.Make("PlayerMenu");
		UserProfileData u = root.AddComponent<UserProfileData>();
		u.nameLabel = Game.Child<Text>(root, "Name");
		u.status = Game.Child<Text>(root, "Status");
		u.itemCost = Game.Child<Text>(root, "Cost");
		u.okButton = Game.Child(root, "Ok");
		u.buyButton = Game.Child(root, "Buy");
		u.PlayerPostion = Game.Child(root, "PlayerPosition");
		u.UnLockAllCharacterButton = Game.Child(root, "UnlockAll");
		u.TutorialImage = Game.Child<Image>(root, "Tutorial");
		u.PlayerImage = Game.Child<Image>(root, "Portrait");
		u.PointArrow = Game.Child<Image>(root, "Arrow");
		u.Canvas = Game.Child(root, "Canvas");
		u.NewUnlockScreen = Game.Child(root, "NewUnlock");
		u.SelectPlayerButtons = Game.Child(root, "SelectButtons");
		left = Game.Child(u.SelectPlayerButtons, "leftButton");
		right = Game.Child(u.SelectPlayerButtons, "rightButton");
		u.locks = Enumerable.Range(1, 12).Select(i =>
		{
			GameObject holder = Game.Child(root, "Fighter" + i);
			// Each holder's animator starts disabled. The first buying test expects it enabled on
			// the open first fighter.
			holder.AddComponent<Animator>().enabled = false;
			return Game.Child(Game.Child(holder, "Button"), "Lock");
		}).ToArray();
		root.SetActive(true);
		Host.Step();
		return u;
	}

	/// <summary>
	/// The Unity bool test means a destroyed lock counts as "-" just like a hidden one.
	/// </summary>
	static string Locks(UserProfileData u) { return string.Concat(u.locks.Select(l => l && l.activeSelf ? "L" : "-")); }

	[Fact]
	public void BuyingAFighterWithEnoughCoinsUnlocksItAndOkSavesIt()
	{
		GameConstants.updateCoins(500);
		UserProfileData u = Fighters();
		// Only fighter 1 starts unlocked, and the unlock-all button is shown.
		Assert.Equal("-LLLLLLLLLLL", Locks(u));
		Assert.True(u.UnLockAllCharacterButton.activeSelf);
		Assert.True(u.locks[0].transform.parent.parent.GetComponent<Animator>().enabled);
		// Right from 1 goes to 2, which costs 100, so Buy replaces Ok.
		u.ItemButtonClicked(right);
		Assert.Equal(2, u.buttonNumber);
		Assert.True(u.buyButton.activeSelf);
		Assert.False(u.okButton.activeSelf);
		Assert.Equal("100", u.itemCost.text);
		// 500 minus 100 leaves 400, which the header shows after one step. Lock 2 disappears and
		// CharacterUnlock is logged for player 2.
		u.unlockItem();
		Host.Step();
		Assert.Equal(400, GameConstants.getCoins());
		Assert.Equal("400", HeaderMenuListener.Share.coinsLabel.text);
		Assert.True(GameConstants.isItemUnlocked("Player28"));
		Assert.Equal("--LLLLLLLLLL", Locks(u));
		Assert.Equal("bought successfully", u.status.text);
		Assert.True(u.NewUnlockScreen.activeSelf && u.okButton.activeSelf);
		Assert.Contains("CharacterUnlock {player: 2}", Output);

		u.nameLabel.text = "Kai";
		UFE.gameMode = GameMode.KnockoutMode;
		// Ok saves the name label as both player names, stores 28 as the current player and sets
		// the header avatar to avatars[1]. The screen is gone 1.1 later.
		u.okBtnClicked();
		Assert.Equal("Kai", GameConstants.getPlayerName());
		Assert.Equal("Kai", GameConstants.getTempPlayerName());
		Assert.Equal(28, GameConstants.getCurrentPlayer());
		Assert.Same(HeaderMenuListener.Share.avatars[1], HeaderMenuListener.Share.avatar.sprite);
		Host.Run(1.1f);
		Assert.Null(Named("PlayerMenu"));
	}

	[Fact]
	public void ArrowsWrapBothWaysAndShowTheFightersAction()
	{
		UserProfileData u = Fighters();
		Assert.Contains("[Animator] 1(Clone) plays PlayAction Blend=0", Output);
		// Left from 1 wraps to 12, priced 600, and the preview plays PlayAction with Blend 11, one
		// less than the button number.
		u.ItemButtonClicked(left);
		Assert.Equal(12, u.buttonNumber);
		Assert.Equal("600", u.itemCost.text);
		Assert.EndsWith("[Animator] 12(Clone) plays PlayAction Blend=11\n", Output);
		// Right from 12 wraps to 1, which is owned, so Ok shows. After the step a single preview
		// remains under PlayerPostion.
		u.ItemButtonClicked(right);
		Assert.Equal(1, u.buttonNumber);
		Assert.True(u.okButton.activeSelf);
		Assert.False(u.buyButton.activeSelf);
		Host.Step();
		Assert.Single(u.PlayerPostion.transform.children);
	}

	[Fact]
	public void BuyingWithTooFewCoinsSaysSoAndKeepsTheLock()
	{
		GameConstants.updateCoins(99);
		UserProfileData u = Fighters();
		u.ItemButtonClicked(right);
		// 99 is below the price of 100, so nothing is spent or saved, and the message is cleared
		// within 0.6.
		u.unlockItem();
		Assert.Equal("not enough Coins", u.status.text);
		Assert.Equal(99, GameConstants.getCoins());
		Assert.False(GameConstants.isItemUnlocked("Player28"));
		Host.Run(0.6f);
		Assert.Equal("", u.status.text);
	}

	[Fact]
	public void UnlockAllStaysLockedWhileTheStoreAnswersUnpaid()
	{
		UserProfileData u = Fighters();
		// While the store reports the product unpaid, restoring changes nothing. After
		// Store.MarkPaid, restoring hides every lock and the button, and
		// AdConstants.UnlockAllCharacter turns false.
		u.UnlockAllCharacters();
		u.restorepurchases();
		Assert.False(GameConstants.isItemUnlocked("Player38"));
		Assert.True(u.UnLockAllCharacterButton.activeSelf);
		Assert.True(AdConstants.UnlockAllCharacter());

		Store.MarkPaid(IAPGameConstants.unlockAllCharactersProduct);
		u.restorepurchases();
		Assert.Equal("------------", Locks(u));
		Assert.False(u.UnLockAllCharacterButton.activeSelf);
		Assert.False(AdConstants.UnlockAllCharacter());
	}

	[Fact]
	public void UnlockThroughAnAdNeedsNoCoins()
	{
		UserProfileData u = Fighters();
		u.ItemButtonClicked(left);
		// The ad path unlocks fighter 12 while the balance stays at zero.
		u.unlockItemThroughAdd();
		Host.Step();
		Assert.True(GameConstants.isItemUnlocked("Player38"));
		Assert.Equal("-LLLLLLLLLL-", Locks(u));
		Assert.Equal(0, GameConstants.getCoins());
	}

	[Fact]
	public void OkLeavesForTheMenuOfTheGameMode()
	{
		UserProfileData u = Fighters();
		UFE.gameMode = GameMode.WorldMapMode;
		// WorldMapMode leads to the world map menu and sets both mode values, while ModesMenu
		// leads to the game modes menu on a freshly built screen.
		u.okBtnClicked();
		Assert.NotNull(Named("WorldMapMenu(Clone)"));
		Assert.Equal(GameConstants.GameMode.WORLDMAP, GameConstants.mode);
		Assert.Equal(UFEBridgeScript.MenuState.WORLDMAP_MENU, UFEBridgeScript.state);
		u = Fighters();
		UFE.gameMode = GameMode.ModesMenu;
		u.okBtnClicked();
		Assert.NotNull(Named("GameModesMenu(Clone)"));
	}
}
