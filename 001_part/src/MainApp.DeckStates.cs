/*
 * Scene handlers for six game states: the networked skill deck, the skill deck, the item popup,
 * the skill tree, the world map and the puzzle quest. Each method switches on the shared nScene
 * code. Code 0 draws the background, builds the state's controller if it is null and focuses it.
 * Code 1 is the idle value, and the other codes act once and set nScene back to 1. Many codes are
 * answers from a LoadQuestion popup, whose second argument is the code the answer returns as, with
 * nParam holding the choice. Leaving a state draws the loading background, calls callState and
 * nulls the controller so that code 0 builds a new one on the next entry.
 */
using UnityEngine;

public partial class MainApp : MainBase
{
	/// <summary>
	/// Handles the networked skill deck. It covers matchmaking, item and cash rewards, review
	/// prompts, shop jumps and Google Play invites and logins. Each branch is guarded by a null
	/// check on ctrlSkillDeckNetwork before any text refresh, because some branches null the
	/// controller.
	/// </summary>
	private void gameSkillDeckNetwork()
	{
		switch (nScene)
		{
		case 0:
			// Setting nScene to 1 right away means this setup runs once per entry. The controller
			// is only created when the field is null, so an existing one is refocused rather than
			// rebuilt.
			setBackGroundImage(32, "back").draw().setZ(150f);
			nScene = 1;
			if (ctrlSkillDeckNetwork == null)
			{
				focusingCtrl(ctrlSkillDeckNetwork = new CtrlSkillDeckNetwork());
			}
			break;
		case 1:
			break;
		case 650:
		{
			nScene = 1;
			// Resets the multiplayer bonus, grants 1 cash, refreshes the cash label if the
			// controller is alive and then persists the change.
			int nCount = 1;
			DataInfo.getInstance.InitMultiPlayBonus();
			DataInfo.getInstance.addCash(nCount);
			if (ctrlSkillDeckNetwork != null)
			{
				ctrlSkillDeckNetwork.UpdateCashText();
			}
			MainApp.getInstance.saveGameData();
			break;
		}
		case 660:
			nScene = 1;
			// Answer to the review prompt. 0 marks the review complete and saves, 1 only clears
			// the attendance flag and does not save, and 2 marks the review complete, grants 5
			// cash and saves.
			if (nParam == 0)
			{
				DataInfo.getInstance.setReivewComplete(true);
				UpdateReviewComplete();
				saveGameData();
				break;
			}
			if (nParam == 1)
			{
				DataInfo.getInstance.setAttendance(false);
				break;
			}
			if (nParam == 2)
			{
				DataInfo.getInstance.setReivewComplete(true);
				UpdateReviewComplete();
				int nCash = 5;
				DataInfo.getInstance.addCash(nCash);
				if (ctrlSkillDeckNetwork != null)
				{
					ctrlSkillDeckNetwork.UpdateCashText();
				}
				saveGameData();
				// The reward is saved before the review page opens, so it is already persisted if
				// the app loses focus.
				TStoreInAppManager.Instance.OpenReview();
			}
			break;
		case 750:
			nScene = 1;
			// Opens the shop on sub-menu 4. The sub-menu and the change flag are set before
			// callState(4) so the shop can read them when it starts.
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			DataInfo.getInstance.setShopSelectSubMenu(4);
			DataInfo.getInstance.setShopSubMenuChange(true);
			callState(4, true);
			// Dropping the reference makes code 0 build a fresh controller when this state is
			// entered again.
			ctrlSkillDeckNetwork = null;
			break;
		case 850:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(59, false);
			break;
		case 99900:
			closelaterNetworkIn2();
			break;
		case 190:
			nScene = 1;
			// Quick match without saving or checking stage progress, unlike code 130. It only
			// needs enough elroro to cover the current bet.
			if (DataInfo.getInstance.getElroro() >= OptionInfo.getInstance.getBetting())
			{
				// The popup flag stops a second FIND_MATCH job from being queued while a search
				// popup is already up.
				if (PacketSyncInfo.getInstance.IsPopUpShow())
				{
					break;
				}
				Debug.Log("case 190 1");
				PacketSyncInfo.getInstance.setPopUpShow(true);
				int nAiIndex = 0;
				// The AI index range depends on the bet, and Unity's integer Random.Range excludes
				// its upper bound. For a bet of 0 at level 3 the range is (2*10+1) to (2*10+10),
				// giving 21..29. A bet of 500 gives 30..59, 2000 gives 50..79, and any other bet
				// gives 70..99.
				nAiIndex = ((OptionInfo.getInstance.getBetting() == 0) ? Random.Range((getInstance.getMyLevel() - 1) * 10 + 1, (getInstance.getMyLevel() - 1) * 10 + 10) : ((OptionInfo.getInstance.getBetting() != 500) ? ((OptionInfo.getInstance.getBetting() != 2000) ? Random.Range(70, 100) : Random.Range(50, 80)) : Random.Range(30, 60)));
				if (nAiIndex == 100)
				{
					nAiIndex = 99;
				}
				PacketSyncInfo.getInstance.setAiIndex(nAiIndex);
				MainJob.Enqueue(JOB.FIND_MATCH);
				// Clears the message text and the find-match counter, then sets the ad tip as the
				// second text before showing question 5000.
				strRData[0] = string.Empty;
				nFMTimes = 0;
				strRData2[0] = def.getString(defText.Type.GAME_ADS_TIP);
				LoadQuestion(5000, 1);
				Debug.Log("case 190 2");
			}
			else
			{
				// When the player cannot cover the bet, question 580 is shown and its answer comes
				// back as code 510, where 1 opens the shop.
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 130:
		{
			nScene = 1;
			// Saves before matchmaking, so progress is persisted even when a check below fails.
			saveGameData();
			// Checks run in order: enough elroro for the bet, then the first stage cleared,
			// then no search already in progress. The first failing check shows its popup and
			// stops.
			if (!(DataInfo.getInstance.getElroro() >= OptionInfo.getInstance.getBetting()))
			{
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
				break;
			}
			if (DataInfo.getInstance.stageClearValue[0, 0] < 1)
			{
				strRData[0] = def.getString(defText.Type.NETWORK_GAME_LIMIT);
				LoadQuestion(370, 1);
				break;
			}
			// Apart from the checks above, this differs from code 190 in also calling
			// InitgpOtherRid before the FIND_MATCH job is queued. If a search popup is already
			// shown, nothing happens.
			if (!PacketSyncInfo.getInstance.IsPopUpShow())
			{
				PacketSyncInfo.getInstance.setPopUpShow(true);
				int nAiIndex = 0;
				nAiIndex = ((OptionInfo.getInstance.getBetting() == 0) ? Random.Range((getInstance.getMyLevel() - 1) * 10 + 1, (getInstance.getMyLevel() - 1) * 10 + 10) : ((OptionInfo.getInstance.getBetting() != 500) ? ((OptionInfo.getInstance.getBetting() != 2000) ? Random.Range(70, 100) : Random.Range(50, 80)) : Random.Range(30, 60)));
				if (nAiIndex == 100)
				{
					nAiIndex = 99;
				}
				PacketSyncInfo.getInstance.setAiIndex(nAiIndex);
				PacketSyncInfo.getInstance.InitgpOtherRid();
				MainJob.Enqueue(JOB.FIND_MATCH);
				strRData[0] = string.Empty;
				nFMTimes = 0;
				strRData2[0] = def.getString(defText.Type.GAME_ADS_TIP);
				LoadQuestion(5000, 1);
			}
			else
			{
			}
			break;
		}
		case 510:
			// Answer from the not-enough-elroro popup. 1 saves game data and configuration and
			// opens shop sub-menu 1, and any other answer just returns to idle.
			nScene = 1;
			if (nParam == 1)
			{
				getInstance.saveGameData();
				getInstance.saveConfiguration();
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				DataInfo.getInstance.setShopSelectSubMenu(1);
				DataInfo.getInstance.setShopSubMenuChange(true);
				callState(4, true);
				ctrlSkillDeckNetwork = null;
			}
			else
			{
			}
			break;
		case 210:
			// Codes 210 to 214 buy held items 0 to 4. The price index is nScene - 210, so code 212
			// charges nHaveItemPrice[2]. nScene is reset to 1 only after the price has been read
			// twice, because resetting it first would change the index.
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				// Elroro is charged before the item is added, and both are then saved, so the
				// balance and the count persist together.
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				if (ctrlSkillDeckNetwork != null)
				{
					ctrlSkillDeckNetwork.UpdateElroroText();
				}
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(0);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 211:
			// Same purchase flow for item 1. Only the IncrementHaveItem argument differs between
			// codes 210 and 214.
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				if (ctrlSkillDeckNetwork != null)
				{
					ctrlSkillDeckNetwork.UpdateElroroText();
				}
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(1);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 212:
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				if (ctrlSkillDeckNetwork != null)
				{
					ctrlSkillDeckNetwork.UpdateElroroText();
				}
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(2);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 213:
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				if (ctrlSkillDeckNetwork != null)
				{
					ctrlSkillDeckNetwork.UpdateElroroText();
				}
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(3);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 214:
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				if (ctrlSkillDeckNetwork != null)
				{
					ctrlSkillDeckNetwork.UpdateElroroText();
				}
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(4);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 215:
			// Codes 215, 216, 217 and 250 all switch to state 58 with false. Unlike the shop
			// jumps, they keep ctrlSkillDeckNetwork set.
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(58, false);
			break;
		case 216:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(58, false);
			break;
		case 217:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(58, false);
			break;
		case 230:
			nScene = 1;
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			// Opens shop sub-menu 3 after saving both game data and configuration.
			DataInfo.getInstance.setShopSelectSubMenu(3);
			DataInfo.getInstance.setShopSubMenuChange(true);
			callState(4, true);
			ctrlSkillDeckNetwork = null;
			break;
		case 240:
			// Moves to state 53 and drops the controller, with no save.
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(53, true);
			ctrlSkillDeckNetwork = null;
			break;
		case 250:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(58, false);
			break;
		case 110:
			// Codes 110 and 120 open shop sub-menus 2 and 1. Here nothing is saved, but the main
			// data is released and the player photo is destroyed and nulled so it is not kept
			// across the state change.
			nScene = 1;
			DataInfo.getInstance.setShopSelectSubMenu(2);
			DataInfo.getInstance.setShopSubMenuChange(true);
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			if (ctrlSkillDeckNetwork != null)
			{
				ctrlSkillDeckNetwork = null;
			}
			ReleaseMainData();
			if (imgMyPhoto != null)
			{
				imgMyPhoto.destroy();
				imgMyPhoto = null;
			}
			break;
		case 120:
			nScene = 1;
			DataInfo.getInstance.setShopSelectSubMenu(1);
			DataInfo.getInstance.setShopSubMenuChange(true);
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			if (ctrlSkillDeckNetwork != null)
			{
				ctrlSkillDeckNetwork = null;
			}
			ReleaseMainData();
			if (imgMyPhoto != null)
			{
				imgMyPhoto.destroy();
				imgMyPhoto = null;
			}
			break;
		case 999:
			// Returns to state 2 without saving.
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(2, true);
			ctrlSkillDeckNetwork = null;
			break;
		case 9799:
			// Codes 9799 and 9780 call the invite actions directly without the login check that
			// codes 251 and 252 make.
			nScene = 1;
			Debug.Log("SkillDeckNetwork 9799 IN 1");
			TStoreInAppManager.Instance.GP_MultiInviteUser();
			Debug.Log("SkillDeckNetwork 9799 IN 2");
			break;
		case 9780:
			nScene = 1;
			Debug.Log("SkillDeckNetwork 9780 IN 1");
			TStoreInAppManager.Instance.GP_MultiInvitedMessage();
			Debug.Log("SkillDeckNetwork 9780 IN 2");
			break;
		case 251:
			nScene = 1;
			// The invite needs enough elroro for the bet. If Google Play is already logged in, the
			// invite opens at once. Otherwise a login starts behind the wait indicator.
			if (DataInfo.getInstance.getElroro() >= OptionInfo.getInstance.getBetting())
			{
				if (TStoreInAppManager.Instance.GP_IsLogin())
				{
					TStoreInAppManager.Instance.GP_MultiInviteUser();
					break;
				}
				Debug.Log("Google Login GOOGLE_INVITE_NEW_USER");
				// Kind 3 is stored in PacketSyncInfo before the login call. Code 252 stores 4 and
				// the puzzle quest stores 2 for the same pattern.
				PacketSyncInfo.getInstance.setGoogleKindLogin(3);
				ShowWait(true);
				TStoreInAppManager.Instance.GP_Login();
			}
			else
			{
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 252:
			// Shows invitations. There is no elroro check here, unlike code 251.
			nScene = 1;
			if (TStoreInAppManager.Instance.GP_IsLogin())
			{
				TStoreInAppManager.Instance.GP_MultiInvitedMessage();
				break;
			}
			Debug.Log("Google Login GOOGLE_INVITED_MULTI_MESSAGE");
			PacketSyncInfo.getInstance.setGoogleKindLogin(4);
			ShowWait(true);
			TStoreInAppManager.Instance.GP_Login();
			break;
		case 3657:
			// nScene is not set to 1 in this branch. The send-login flag is cleared and question
			// 670 is shown, and its answer returns as code 3656.
			strRData[0] = def.getString(defText.Type.FACEBOOK_DATA_RECEIVE);
			PacketSyncInfo.getInstance.m_bSendGpLogin = false;
			LoadQuestion(670, 3656);
			break;
		case 3656:
			nScene = 1;
			// 0 closes the popup and then logs out of Google Play. 1 handles the received login
			// and then closes the popup. Other values only return to idle.
			if (nParam == 0)
			{
				closePopup();
				TStoreInAppManager.Instance.GP_Logout();
				Debug.Log("3656 nParam = " + nParam);
			}
			else if (nParam == 1)
			{
				GPReceiveLogin();
				Debug.Log("3656 nParam = " + nParam);
				closePopup();
			}
			break;
		}
	}

	/// <summary>
	/// Handles the offline skill deck. Its shop jumps save game data and configuration before
	/// leaving, and it has its own slot purchase and item purchases.
	/// </summary>
	private void gameSkillDeck()
	{
		switch (nScene)
		{
		case 0:
			setBackGroundImage(32, "back").draw().setZ(150f);
			nScene = 1;
			if (ctrlSkillDeck == null)
			{
				focusingCtrl(ctrlSkillDeck = new CtrlSkillDeck());
			}
			break;
		case 1:
			break;
		case 110:
			// Codes 110 and 120 differ only in the shop sub-menu, 2 or 1. Both are saved before
			// the state change.
			nScene = 1;
			DataInfo.getInstance.setShopSelectSubMenu(2);
			DataInfo.getInstance.setShopSubMenuChange(true);
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			ctrlSkillDeck = null;
			break;
		case 120:
			nScene = 1;
			DataInfo.getInstance.setShopSelectSubMenu(1);
			DataInfo.getInstance.setShopSubMenuChange(true);
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			ctrlSkillDeck = null;
			break;
		case 400:
			nScene = 1;
			// Answer to the slot purchase shortfall popup. 1 saves and opens shop sub-menu 1.
			if (nParam == 1)
			{
				MainApp.getInstance.saveGameData();
				MainApp.getInstance.saveConfiguration();
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				DataInfo.getInstance.setShopSelectSubMenu(1);
				DataInfo.getInstance.setShopSubMenuChange(true);
				callState(4, true);
				ctrlSkillDeck = null;
			}
			else
			{
			}
			break;
		case 490:
			nScene = 1;
			if (nParam == 0)
			{
				// The slot price is indexed by the current slot count. For example, with 2 slots
				// the charge is nSlotButPrice[2]. Incrementing the count after the charge means
				// the next purchase reads the next price.
				if (DataInfo.getInstance.getElroro() >= def.nSlotButPrice[DataInfo.getInstance.getEquipInventory()])
				{
					DataInfo.getInstance.addElroro(def.nSlotButPrice[DataInfo.getInstance.getEquipInventory()] * -1);
					ctrlSkillDeck.UpdateElroroText();
					DataInfo.getInstance.IncrementEquipInventory();
					saveConfiguration();
					saveGameData();
				}
				else
				{
					strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
					// The shortfall question returns its answer as code 400, not 510.
					LoadQuestion(580, 400);
				}
			}
			break;
		case 1001:
			nScene = 1;
			break;
		case 999:
			nScene = 1;
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			// Leaves for state 55 after saving.
			callState(55, true);
			ctrlSkillDeck = null;
			break;
		case 200:
			nScene = 1;
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			// A single game needs a skill in equip slot 0, and -1 marks that slot as empty.
			// Without one, popup 500 explains why, and the state stays in place.
			if (DataInfo.getInstance.getEquipSkillIndex(0) == -1)
			{
				strRData[0] = def.getString(defText.Type.SKILL_NO_EQUIP_SINGLE);
				LoadQuestion(500, 1);
			}
			else
			{
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				callState(20, true);
				ctrlSkillDeck = null;
			}
			break;
		case 510:
			nScene = 1;
			if (nParam == 1)
			{
				MainApp.getInstance.saveGameData();
				MainApp.getInstance.saveConfiguration();
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				DataInfo.getInstance.setShopSelectSubMenu(1);
				DataInfo.getInstance.setShopSubMenuChange(true);
				callState(4, true);
				ctrlSkillDeck = null;
			}
			else
			{
			}
			break;
		case 210:
			// Same purchase rule as the networked deck: price index nScene - 210, charge, refresh
			// the label, add the item, then save configuration and game data.
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				ctrlSkillDeck.UpdateElroroText();
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(0);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 211:
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				ctrlSkillDeck.UpdateElroroText();
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(1);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 212:
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				ctrlSkillDeck.UpdateElroroText();
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(2);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 213:
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				ctrlSkillDeck.UpdateElroroText();
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(3);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 214:
			if (DataInfo.getInstance.getElroro() >= def.nHaveItemPrice[nScene - 210])
			{
				DataInfo.getInstance.addElroro(def.nHaveItemPrice[nScene - 210] * -1);
				ctrlSkillDeck.UpdateElroroText();
				nScene = 1;
				DataInfo.getInstance.IncrementHaveItem(4);
				saveConfiguration();
				saveGameData();
			}
			else
			{
				nScene = 1;
				strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
				LoadQuestion(580, 510);
			}
			break;
		case 215:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(58, false);
			break;
		case 216:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(58, false);
			break;
		case 217:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(58, false);
			break;
		case 230:
			nScene = 1;
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			DataInfo.getInstance.setShopSelectSubMenu(3);
			DataInfo.getInstance.setShopSubMenuChange(true);
			callState(4, true);
			ctrlSkillDeck = null;
			break;
		case 240:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(53, true);
			ctrlSkillDeck = null;
			break;
		case 250:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(58, false);
			break;
		case 660:
			nScene = 1;
			if (nParam == 0)
			{
				DataInfo.getInstance.setReivewComplete(true);
				UpdateReviewComplete();
				saveGameData();
				break;
			}
			if (nParam == 1)
			{
				DataInfo.getInstance.setAttendance(false);
				break;
			}
			if (nParam == 2)
			{
				DataInfo.getInstance.setReivewComplete(true);
				UpdateReviewComplete();
				int nCash = 5;
				DataInfo.getInstance.addCash(nCash);
				if (ctrlSkillDeck != null)
				{
					ctrlSkillDeck.UpdateCashText();
				}
				saveGameData();
				// Here the review page is opened only on Android. The reward and the save still
				// apply on every platform.
				if (Application.platform == RuntimePlatform.Android)
				{
					TStoreInAppManager.Instance.OpenReview();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Item popup state, entered on top of a deck state.
	/// </summary>
	private void gameItemChange()
	{
		switch (nScene)
		{
		case 0:
			setBackGroundImage(32, "back").draw().setZ(150f);
			nScene = 1;
			if (ctrlItemPopUp == null)
			{
				focusingCtrl(ctrlItemPopUp = new CtrlItemPopUp());
			}
			break;
		case 1:
			break;
		case 999:
			// Returns to the previous state, then refreshes the item buttons on whichever deck
			// controller exists. The offline deck is checked first, so the networked one is only
			// refreshed when ctrlSkillDeck is null.
			returnState();
			if (ctrlSkillDeck != null)
			{
				ctrlSkillDeck.addItemBtn();
			}
			else if (ctrlSkillDeckNetwork != null)
			{
				ctrlSkillDeckNetwork.addItemBtn();
			}
			ctrlItemPopUp = null;
			break;
		}
	}

	/// <summary>
	/// Handles the skill tree. It covers shop jumps, slot purchases with spend tracking, skill
	/// reset for cash, and a return that depends on the previous state.
	/// </summary>
	private void gameSkillTree()
	{
		switch (nScene)
		{
		case 0:
			setBackGroundImage(32, "back").draw().setZ(150f);
			nScene = 1;
			if (ctrlSkillTree == null)
			{
				focusingCtrl(ctrlSkillTree = new CtrlSkillTree());
			}
			break;
		case 1:
			break;
		case 110:
			nScene = 1;
			DataInfo.getInstance.setShopSelectSubMenu(2);
			DataInfo.getInstance.setShopSubMenuChange(true);
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			ctrlSkillTree = null;
			break;
		case 120:
			nScene = 1;
			DataInfo.getInstance.setShopSelectSubMenu(1);
			DataInfo.getInstance.setShopSubMenuChange(true);
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			ctrlSkillTree = null;
			break;
		case 130:
			nScene = 1;
			// Code 130 opens shop sub-menu 0. Codes 110 and 120 open 2 and 1, and all three save
			// first.
			DataInfo.getInstance.setShopSelectSubMenu(0);
			DataInfo.getInstance.setShopSubMenuChange(true);
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			ctrlSkillTree = null;
			break;
		case 400:
			nScene = 1;
			if (nParam == 1)
			{
				MainApp.getInstance.saveGameData();
				MainApp.getInstance.saveConfiguration();
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				DataInfo.getInstance.setShopSelectSubMenu(1);
				DataInfo.getInstance.setShopSubMenuChange(true);
				callState(4, true);
				ctrlSkillTree = null;
			}
			else
			{
			}
			break;
		case 910:
			nScene = 1;
			// Answer to the cash shortfall for a skill reset. 1 opens cash sub-menu 2 without
			// saving.
			if (nParam == 1)
			{
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				DataInfo.getInstance.setShopSelectSubMenu(2);
				DataInfo.getInstance.setShopSubMenuChange(true);
				callState(4, true);
				ctrlSkillTree = null;
			}
			else
			{
			}
			break;
		case 490:
			nScene = 1;
			if (nParam == 0)
			{
				// The price is read from nSlotButPrice[getEquipInventory()] both for the charge
				// and for addSkillSpendStone. Both reads must come before IncrementEquipInventory
				// so they use the same index.
				if (DataInfo.getInstance.getElroro() >= def.nSlotButPrice[DataInfo.getInstance.getEquipInventory()])
				{
					DataInfo.getInstance.addElroro(def.nSlotButPrice[DataInfo.getInstance.getEquipInventory()] * -1);
					if (ctrlSkillTree != null)
					{
						ctrlSkillTree.UpdateElroroText();
					}
					DataInfo.getInstance.addSkillSpendStone(def.nSlotButPrice[DataInfo.getInstance.getEquipInventory()]);
					DataInfo.getInstance.IncrementEquipInventory();
					getInstance.UpdateSkillSpendMoney();
					getInstance.UpdateEquipInventory();
					saveConfiguration();
					saveGameData();
					// A successful purchase clears the whole drag state, including its position.
					DataInfo.getInstance.m_bMySkillDrag = false;
					DataInfo.getInstance.m_nMySkillDragIndex = -1;
					DataInfo.getInstance.m_nDragMySkillXpos = 0;
					DataInfo.getInstance.m_nDragMySkillYpos = 0;
				}
				else
				{
					strRData[0] = def.getString(defText.Type.MANASTOEN_NOT_GO_SHOP);
					LoadQuestion(580, 400);
				}
			}
			else
			{
				// A declined purchase clears the drag flag and index but leaves the drag position.
				// A shortfall clears neither.
				DataInfo.getInstance.m_bMySkillDrag = false;
				DataInfo.getInstance.m_nMySkillDragIndex = -1;
			}
			break;
		case 1001:
			nScene = 1;
			break;
		case 810:
			nScene = 1;
			// Asks for confirmation of the reset, and the answer returns as code 820.
			strRData[0] = def.getString(defText.Type.SKILL_INIT);
			LoadQuestion(630, 820);
			break;
		case 820:
			nScene = 1;
			if (nParam == 0)
			{
				break;
			}
			// Reset costs cash, not elroro; when short, the answer comes back as 910, where 1
			// opens the cash shop.
			if (DataInfo.getInstance.getCash() < def.nSKillInitPrice)
			{
				strRData[0] = def.getString(defText.Type.CASH_NOT_GO_SHOP);
				LoadQuestion(570, 910);
				break;
			}
			// Skills are cleared before cash is charged and the reset stones are added, then every
			// derived value is recomputed before both saves.
			DataInfo.getInstance.InitHaveSkill(false);
			DataInfo.getInstance.addCash(def.nSKillInitPrice * -1);
			DataInfo.getInstance.addSkillInitStone();
			if (ctrlSkillTree != null)
			{
				ctrlSkillTree.UpdateCashText();
				ctrlSkillTree.UpdateElroroText();
			}
			getInstance.UpdateHaveSkill();
			getInstance.UpdateNewSKill();
			getInstance.UpdateSkillSpendMoney();
			getInstance.UpdateEquipInventory();
			getInstance.saveGameData();
			getInstance.saveConfiguration();
			ctrlSkillTree.SkillInitialze();
			break;
		case 999:
			nScene = 1;
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.saveConfiguration();
			// Returns to state 55 when the tree was opened from state 20 or 55, to 56 when it was
			// opened from 56, and to state 2 otherwise.
			if (getPreGameState() == 20 || getPreGameState() == 55)
			{
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				callState(55, true);
			}
			else if (getPreGameState() == 56)
			{
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				callState(56, true);
			}
			else
			{
				setBackGroundImage(32, "loading_bg").draw().setZ(150f);
				callState(2, true);
			}
			ctrlSkillTree = null;
			break;
		}
	}

	/// <summary>
	/// Handles the world map, with a stage-share prompt and exits to states 53 and 2.
	/// </summary>
	private void gameWorldMap()
	{
		switch (nScene)
		{
		case 0:
			setBackGroundImage(32, "back").draw().setZ(150f);
			nScene = 1;
			// Unlike the other setups, this one checks whether any control is focused, not whether
			// the map controller is null. The old map reference is cleared before a new one is
			// built.
			if (focusedCtrl == null)
			{
				ctrlWorldMap = null;
				focusingCtrl(ctrlWorldMap = new CtrlWorldMap());
			}
			break;
		case 1:
			break;
		case 110:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(53, true);
			ctrlWorldMap = null;
			break;
		case 120:
			nScene = 1;
			break;
		case 1001:
			nScene = 1;
			break;
		case 897:
			nScene = 1;
			// Builds the share prompt in the shared StringBuilder. It is cleared first, then
			// filled with the two content strings around the previous stage's name, and the answer
			// returns as code 898.
			Login();
			DataInfo.strFontNameClear();
			DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.FACEBOOK_POPUP_CONTENT1)).Append(def.getStageName(PacketSyncInfo.getInstance.getPreStage())).Append(def.getString(defText.Type.FACEBOOK_POPUP_CONTENT2));
			strRData[0] = DataInfo.strFontNameBuilder.ToString();
			LoadQuestion(660, 898);
			break;
		case 898:
			nScene = 1;
			if (nParam == 0)
			{
				break;
			}
			// The wall flag is set before posting, so each session posts at most once. The caption
			// is the player's name, the first caption text, the stage name and the last caption
			// text.
			if (!PacketSyncInfo.getInstance.IsFacebookWall())
			{
				PacketSyncInfo.getInstance.setFacebookWall(true);
				TStoreInAppManager.Instance.FB_PostWall(def.getString(defText.Type.FB_APPNAME), TStoreInAppManager.Instance.FB_GetFacebookMyName() + def.getString(defText.Type.FB_CAPTION_FIRST_STAGE) + def.getStageName(PacketSyncInfo.getInstance.getPreStage()) + def.getString(defText.Type.FB_CAPTION_LAST_STAGE), def.getString(defText.Type.FB_DESCRIPTION));
			}
			break;
		case 999:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(2, true);
			ctrlWorldMap = null;
			break;
		}
	}

	/// <summary>
	/// Handles the puzzle quest, with shop jumps, achievements and a return to state 2.
	/// </summary>
	private void gamePuzzle_quest()
	{
		switch (nScene)
		{
		case 0:
			setBackGroundImage(32, "back").draw().setZ(150f);
			nScene = 1;
			if (ctrlPuzzleQuest == null)
			{
				focusingCtrl(ctrlPuzzleQuest = new CtrlPuzzle_quest());
			}
			break;
		case 1:
			break;
		case 110:
			nScene = 1;
			DataInfo.getInstance.setShopSelectSubMenu(2);
			DataInfo.getInstance.setShopSubMenuChange(true);
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			ctrlPuzzleQuest = null;
			break;
		case 120:
			nScene = 1;
			DataInfo.getInstance.setShopSelectSubMenu(1);
			DataInfo.getInstance.setShopSubMenuChange(true);
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(4, true);
			ctrlPuzzleQuest = null;
			break;
		case 280:
			nScene = 1;
			// When Google Play is logged in, achievements are sent at once. Otherwise login kind 2
			// is stored and the login starts behind the wait indicator.
			if (TStoreInAppManager.Instance.GP_IsLogin())
			{
				SendAchievement();
				break;
			}
			PacketSyncInfo.getInstance.setGoogleKindLogin(2);
			ShowWait(true);
			TStoreInAppManager.Instance.GP_Login();
			break;
		case 9798:
			nScene = 1;
			// Sends achievements without the login check.
			SendAchievement();
			break;
		case 300:
			nScene = 1;
			break;
		case 1001:
			nScene = 1;
			break;
		case 999:
			nScene = 1;
			setBackGroundImage(32, "loading_bg").draw().setZ(150f);
			callState(2, true);
			ctrlPuzzleQuest = null;
			break;
		}
	}
}
