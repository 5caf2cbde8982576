/*
 * Drives the chest shop window. It reads the "Chest" catalog and the player's saved chest counts
 * into per-colour price and limit arrays, lets a slider choose how many orange chests to buy, and
 * sends buy and open requests to the server. Show wires the button, slider and sync events, and
 * Hide unwires them, so the two must be called in pairs. Buying and opening follow the same chain:
 * a matchmaking guard, a reentrancy flag with a window-wide block, the WoRTools checks, a server
 * call, and an End method that releases the flag, the block and the button state. Both successful
 * syncs and sync errors reload the data.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using System;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
using PixelCustomMenuSystem;
using Sirenix.OdinInspector;
using I2.Loc;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class ChestWindow : GenericWindowController
    {

		#region public parameters
		[Space(10f)]
		[SerializeField]
		[BoxGroup("Class Parameters")]
		private NavegableSlider numberOfChestToBuy;
		[Space(10f)]
		[SerializeField]
		[BoxGroup("Class Parameters")]
		private TextMeshProUGUI priceText;
		[SerializeField]
		[BoxGroup("Class Parameters")]
		[Space(10f)]
		private TextMeshProUGUI currentChestsQuantity;
		[SerializeField]
		[BoxGroup("Class Parameters")]
		[Space(10f)]
		private ParticleSystem buyNumberParticle;
		[Space(10f)]
		[BoxGroup("Class Parameters")]
		[SerializeField]
		private VisualElementController buyButton;
		[SerializeField]
		[BoxGroup("Class Parameters")]
		[Space(10f)]
		private VisualElementController openButton;
		#endregion

		/// <summary>
		/// Filled in LoadData. The three int arrays below are sized to the catalog length but
		/// indexed by chest colour (0 green, 1 blue, 2 purple, 3 orange), not by catalog order.
		/// </summary>
		private CatalogItemProxy[] chestCatalogRefs;
		private int[] chestPrices;
		private int[] maxChests;
		/// <summary>
		/// Remaining room per colour: the catalog MaxQuantity minus the saved count. For example, a
		/// limit of 10 with 7 owned leaves 3.
		/// </summary>
		private int[] maxChestsToBuy;
		/// <summary>
		/// Set at the end of LoadData and cleared in Hide. ChangeChestsToBuy ignores slider changes
		/// while it is false.
		/// </summary>
		private bool loadedData = false;
		/// <summary>
		/// Reentrancy flags for the open and buy flows. Each is set when a request starts and
		/// cleared only by EndOpen or EndBuy, which return early if their flag is already clear.
		/// </summary>
		private bool openConcurrentCheck = false;
		private bool buyConcurrentCheck = false;

		public override void Show(UIManager uiManager)
		{
			base.Show(uiManager);

			// LoadData runs before the slider listener is attached and before SetNewPointer, so
			// loadedData is already true when the slider first moves.
			LoadData();

			// Eventos de los botones
			EventActionListHelper.AddAndBindToAction(this.subscribedEvents, ChecksOpen, openButton.onPressEvent);
			EventActionListHelper.AddAndBindToAction(this.subscribedEvents, ChecksBuy, buyButton.onPressEvent);
			
			// Evento para cambiar el valor del número de chests a comprar con el slider
			numberOfChestToBuy.onValueChanged.AddListener(ChangeChestsToBuy);

			// Hide removes these same handlers. A second Show without a Hide in between would
			// subscribe them twice and reload twice per sync.
			SaveDataManager.Server.OnSyncSuccessEvent += OnSyncSuccess;
			SaveDataManager.Server.OnSyncErrorEvent += OnSyncError;

			UnityEventHelper.InvokeIfNotNull<int>(GameAction.onChangeCamera, 2);
			UnityEventHelper.InvokeIfNotNull<int>(GameAction.onChangeChest, 4);

			UnityEventHelper.InvokeIfNotNull(GameAction.onOpenChestWindow);

			numberOfChestToBuy.SetNewPointer(0);
		}

		/// <summary>
		/// A failed sync is handled like a successful one: the window reloads from
		/// SaveDataManager.Data either way.
		/// </summary>
		private void OnSyncError(string arg1, string arg2)
		{
			OnSyncSuccess();
		}

		private void OnSyncSuccess()
		{
			LoadData();
		}

		public override void Hide(bool disableCanvas = true)
		{
			base.Hide(disableCanvas);
			SaveDataManager.Server.OnSyncSuccessEvent -= OnSyncSuccess;
			SaveDataManager.Server.OnSyncErrorEvent -= OnSyncError;
			// RemoveAllListeners drops every listener on the slider, not only ChangeChestsToBuy.
			numberOfChestToBuy.onValueChanged.RemoveAllListeners();

			UnityEventHelper.InvokeIfNotNull<int>(GameAction.onChangeCamera, 0);
			UnityEventHelper.InvokeIfNotNull(GameAction.onDisableChestModel);
			UnityEventHelper.InvokeIfNotNull(GameAction.onHideChestWindow);

			loadedData = false;
		}

		void LoadData()
		{
			chestCatalogRefs = CatalogHelper.GetCatalog("Chest");

			chestPrices = new int[chestCatalogRefs.Length];
			maxChests = new int[chestCatalogRefs.Length];
			maxChestsToBuy = new int[chestCatalogRefs.Length];

			for(int i = 0; i < chestCatalogRefs.Length; i++)
			{
				// Matches by ItemId and writes to a fixed colour slot, so catalog order does not
				// matter. Items with other ids are skipped, and unmatched slots stay at 0.
				if (chestCatalogRefs[i].ItemId == "greenChest")
				{
					maxChests[0] = CatalogHelper.GetCatalogItemCustomData(chestCatalogRefs[i]).MaxQuantity;
					chestPrices[0] = chestCatalogRefs[i].VirtualCurrencyPrices["GO"];
				}
				else if (chestCatalogRefs[i].ItemId == "blueChest")
				{
					maxChests[1] = CatalogHelper.GetCatalogItemCustomData(chestCatalogRefs[i]).MaxQuantity;
					chestPrices[1] = chestCatalogRefs[i].VirtualCurrencyPrices["GO"];
				}
				else if (chestCatalogRefs[i].ItemId == "purpleChest")
				{
					maxChests[2] = CatalogHelper.GetCatalogItemCustomData(chestCatalogRefs[i]).MaxQuantity;
					chestPrices[2] = chestCatalogRefs[i].VirtualCurrencyPrices["GO"];
				}
				else if (chestCatalogRefs[i].ItemId == "orangeChest")
				{
					maxChests[3] = CatalogHelper.GetCatalogItemCustomData(chestCatalogRefs[i]).MaxQuantity;
					chestPrices[3] = chestCatalogRefs[i].VirtualCurrencyPrices["GO"];
				}
			}
			// The saved counts are read in the same colour order. The loop runs over the saved
			// array's length and writes into the catalog-sized array.
			var currentNumberChest = SaveDataManager.Data.GetNumberChest();
			for(int i = 0; i < currentNumberChest.Length; i++) {
				maxChestsToBuy[i] = maxChests[i] - currentNumberChest[i];
			}

			// The label still shows the previous orange count here, and its text must parse as an
			// integer. If the new count is higher (for example 2 shown and 3 saved), the particle
			// plays before the label is updated.
			int auxCurrentChestToBuy = int.Parse(currentChestsQuantity.text);
			if(auxCurrentChestToBuy < currentNumberChest[3])
            {
				buyNumberParticle.Play();
            }
			currentChestsQuantity.text = currentNumberChest[3].ToString();

			// If the room shrank below the slider's current value, the slider steps down once. For
			// example, value 3 with room 2 drops to 2.
			if(int.Parse(numberOfChestToBuy.GetValue()) > maxChestsToBuy[3])
				numberOfChestToBuy.Decrement();
			
			loadedData = true;
		}

		void ChecksOpen()
		{
            // This is checked before the reentrancy flag, so the alert shows on every press during
            // matchmaking, even while an open is already running.
            if(GameNetworkManager.Instance.MatchmakingManager.CurrentMatchmakingState != 0)
            {
                UnityEventHelper.InvokeIfNotNull<PopupManager.AlertInfo>(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(I2.Loc.ScriptLocalization.Popups.CantOpenChestMatchmaking, 3f));
                return;
            }

			if (openConcurrentCheck)
				return;
			
			openConcurrentCheck = true;
			// Blocks every VisualElementController listening on onBlockWindow. The Loading state
			// also makes Press reject clicks on this button until EndOpen moves it back to Hover.
			UnityEventHelper.InvokeIfNotNull<object>(WindowAction.onBlockWindow, true);
			openButton.ChangeState(VisualElementController.States.Loading);
			// These handlers are attached to WoRTools' shared events only for this run. Whichever
			// of ChecksOpenOk or ChecksOpenError fires detaches both.
			WoRTools.allChecksOk += ChecksOpenOk;
			WoRTools.chechFail += ChecksOpenError;
			WoRTools.AllChecks(new bool[] { true, true, true, true, false }, false);
		}

		void ChecksOpenError(int error)
		{
			WoRTools.allChecksOk -= ChecksOpenOk;
			WoRTools.chechFail -= ChecksOpenError;
			
			// Error code 1 offers a choice: accept loads the InitReduced scene, and cancel ends
			// the open flow. Any other code ends it at once.
			if (error == 1)
			{
				UnityEventHelper.InvokeIfNotNull<PopupManager.DisplayInfo>(GameAction.onEnableDisplayPopup, new PopupManager.DisplayInfo(I2.Loc.ScriptLocalization.Popups.TryReconect,
				I2.Loc.ScriptLocalization.UIButtons.GeneralAccept, I2.Loc.ScriptLocalization.UIButtons.GeneralCancel, ReiniciarInit, EndOpen));
			}
			else
			{
				EndOpen();
			}
		}

		void EndOpen()
		{
			if (!openConcurrentCheck)
				return;
			
			// Removes the listener OpenCallback added, so a later onOpenEvent does not call
			// EndOpen again.
			ChestController.onOpenEvent.RemoveAllListeners();
			UnityEventHelper.InvokeIfNotNull<object>(WindowAction.onBlockWindow, false);
			openConcurrentCheck = false;
			openButton.ChangeState(VisualElementController.States.Hover);
		}

		static void ReiniciarInit()
		{
			SceneManager.LoadScene("InitReduced");
		}

		void ChecksOpenOk()
		{
			WoRTools.allChecksOk -= ChecksOpenOk;
			WoRTools.chechFail -= ChecksOpenError;
			OpenNow();
		}

		void OpenNow()
		{
			UnityEventHelper.InvokeIfNotNull(GameAction.onOpenCurrentChest);
			// Always opens the orange chest, the same colour as the index 3 slots used throughout
			// this class.
			SaveDataManager.Server.OpenChest("orangeChest", OpenCallback);
		}

		void OpenCallback(PlayFabCallback<OpenChestCallbackData> result)
		{
			if (result.isSuccess && result.success != null)
			{
				if(result.success.IsOpened)
				{
					SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.MenuChestLegendaryOpen, 
					string.Empty, 
					"");
					// After a real opening, the flow stays blocked until ChestController raises
					// onOpenEvent. A result without IsOpened, a failure or a null payload ends the
					// flow immediately.
					ChestController.onOpenEvent.AddListener(EndOpen);
					UnityEventHelper.InvokeIfNotNull<PlayFabCallback<OpenChestCallbackData>>(
						GameAction.onOpenChestCallback, result);
				}
				else
				{
					EndOpen();
				}
			}
			else
			{
				EndOpen();
			}
		}

		void ChecksBuy()
		{
            if(GameNetworkManager.Instance.MatchmakingManager.CurrentMatchmakingState != 0)
            {
                UnityEventHelper.InvokeIfNotNull<PopupManager.AlertInfo>(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(I2.Loc.ScriptLocalization.Popups.CantOpenChestMatchmaking, 3f));
                return;
            }

			// Unlike ChecksOpen, the guard wraps the whole body, but the effect is the same: a
			// second press while a buy is running does nothing.
			if (!buyConcurrentCheck)
			{
				buyConcurrentCheck = true;
				UnityEventHelper.InvokeIfNotNull<object>(WindowAction.onBlockWindow, true);
				buyButton.ChangeState(VisualElementController.States.Loading);
				WoRTools.allChecksOk += ChecksBuyOk;
				WoRTools.chechFail += ChecksBuyError;
				WoRTools.AllChecks(new bool[] { true, true, true, true, false }, false);
			}
		}

		void ChecksBuyOk()
		{
			WoRTools.allChecksOk -= ChecksBuyOk;
			WoRTools.chechFail -= ChecksBuyError;
			BuyChestConfirm();
		}

		void ChecksBuyError(int error)
		{
			WoRTools.allChecksOk -= ChecksBuyOk;
			WoRTools.chechFail -= ChecksBuyError;
			
			if (error == 1)
			{
				UnityEventHelper.InvokeIfNotNull<PopupManager.DisplayInfo>(GameAction.onEnableDisplayPopup, new PopupManager.DisplayInfo(I2.Loc.ScriptLocalization.Popups.TryReconect,
				I2.Loc.ScriptLocalization.UIButtons.GeneralAccept, I2.Loc.ScriptLocalization.UIButtons.GeneralCancel, ReiniciarInit, EndBuy));
			}
			else
			{
				EndBuy();
			}
		}
		/// <summary>
		/// Returns early when no buy is running, so a second call, such as a popup cancel followed
		/// by a delayed Invoke, changes nothing.
		/// </summary>
		void EndBuy()
		{
			if (!buyConcurrentCheck)
				return;
			
			UnityEventHelper.InvokeIfNotNull<object>(WindowAction.onBlockWindow, false);
			buyConcurrentCheck = false;
			buyButton.ChangeState(VisualElementController.States.Hover);
		}

		void BuyChestConfirm()
		{
			string popupMessage = I2.Loc.ScriptLocalization.Popups.BuyChest;

			// [number] becomes the slider value. For a single chest each **word** group is
			// removed, otherwise only the asterisks go: "Buy [number] chest**s**" becomes "Buy 1
			// chest" or "Buy 3 chests".
			popupMessage = popupMessage.Replace("[number]", numberOfChestToBuy.GetValue());
			if(int.Parse(numberOfChestToBuy.GetValue()) == 1)
			{
				popupMessage = Regex.Replace(popupMessage, @"\*\*\w+\*\*", string.Empty);
			}
			else
			{
				popupMessage = popupMessage.Replace("**", string.Empty);
			}
			
			// Accept sends the purchase and cancel goes to EndBuy. The block and the Loading state
			// remain until one of them runs.
			UnityEventHelper.InvokeIfNotNull<PopupManager.DisplayInfo>(GameAction.onEnableDisplayPopup, new PopupManager.DisplayInfo(popupMessage, I2.Loc.ScriptLocalization.UIButtons.GeneralAccept, I2.Loc.ScriptLocalization.UIButtons.GeneralCancel, ServerBuyChest, EndBuy));
		}

		void ServerBuyChest()
		{
			int numChestToBuy = int.Parse(numberOfChestToBuy.GetValue());
			SaveDataManager.Server.Buy("Chest", "orangeChest", numChestToBuy, BuyCallback);
		}

		void BuyCallback(PlayFabCallback<BuyCallbackData> callback)
		{
			if (callback.isSuccess && callback.success != null && callback.success.IsBuyed)
			{
				// Invoke looks up EndBuy by name after 2 seconds, so renaming that method stops
				// the unblocking without a compile error. Success and failure wait the same delay;
				// failure shows a BuyError alert first.
				Invoke("EndBuy", 2);
				return;
			}
			UnityEventHelper.InvokeIfNotNull<PopupManager.AlertInfo>(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(I2.Loc.ScriptLocalization.Popups.BuyError, 3f));
			Invoke("EndBuy", 2);
		}

		void ChangeChestsToBuy(int val)
		{
			// Ignores changes made before LoadData has filled the arrays, and changes after Hide.
			if (!loadedData)
				return;
			int numChestToBuy = int.Parse(numberOfChestToBuy.GetValue());
			// One chest is always allowed, even with no room left. Above one, the slider is pushed
			// back a step. The price uses val, so 3 chests at 50 gives 150.
			if(numChestToBuy > maxChestsToBuy[3] && numChestToBuy > 1)
			{
				numberOfChestToBuy.Decrement();
				return;
			}
			priceText.text = (chestPrices[3] * val).ToString();
		}
    }
}
