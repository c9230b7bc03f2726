/*
 * Builds and draws the end-of-game result popup for both network matches and single-player stages.
 * prepare decides whether a rematch is allowed, updates the win count and level gauges, records
 * the result and saves. It then adds the buttons, through Networkprepare for network games, and
 * creates the images and fonts. onPaint draws these each frame and passes any pressed button's ID
 * to procBtnNotification, which turns it into the next scene number. The win, network and
 * disconnect flags set by the constructors select the text, images, sounds and layout throughout.
 */
using System;

public class CtrlResult : CtrlScene
{
    /// <summary>
    /// When set, buttons are added to this parent control through _addChild instead of to this
    /// scene.
    /// </summary>
    private Ctrl pCtrlParent = null;
    public Image2D popup_bg;
    public Image2D popup_title;
    public Image2D popup_result;
    public Image2D popup_result_bar;
    public Image2D imgOtherLevel;
    public Image2D imgGold;
    public MSFont pRPDifferenceText;
    public MSFont pRewardGoldText;
    /// <summary>
    /// Holds the signed RP change string; onPaint fills it once while it is empty and reuses it on
    /// later frames.
    /// </summary>
    public System.Text.StringBuilder pRPChangeText = new System.Text.StringBuilder(string.Empty);
    /// <summary>
    /// Reset to 0 on each prepare, and only assigned from the betting option while the reward text
    /// has not yet been created.
    /// </summary>
    public int nRewardGold = 0;
    
    private bool m_bWin;
    private bool m_bNetwork;
    private bool m_bDisconnect;
    
    private int m_nTempMyGold;
    private int m_nTempOtherGold;
    /// <summary>
    /// Chooses between the two-button layout (rematch plus main) and the single-button layout in
    /// Networkprepare.
    /// </summary>
    bool m_bRematchActive;
    
    private EffectParticle WinEff;
    public bool bWinAni;
    private EffectParticle LevelUpEff;
    public bool bLevelUpAni;
    
    private EffectParticle StageClearEff;
    public bool bStageClearAni;
    
    /// <summary>
    /// Level gauge before and after this match, read in prepare; Networkprepare forces both to 100
    /// at the top level.
    /// </summary>
    int nPrevLevelGage;
    int nAddLevelGage;
    /// <summary>
    /// Vertical shift subtracted from the result bar, name and RP rows; it is 10 in network games
    /// and otherwise stays at 0.
    /// </summary>
    int nAddYpos;

    private MSFont RpFont;
    private MSFont IDFont;
    
    public CtrlResult()
    {
        IDFont = null;
        RpFont = null;
    }
    
    /// <summary>
    /// No parent is given here, so buttons become direct children of this scene.
    /// </summary>
    public CtrlResult(bool bWin, bool bNetwork = false, bool bDisconnect = false)
    {
        IDFont = null;
        RpFont = null;
        m_bWin = bWin;
        m_bNetwork = bNetwork;
        m_bDisconnect = bDisconnect;
    }
    
    /// <summary>
    /// Takes a parent for button placement; the network and disconnect flags stay false with this
    /// constructor.
    /// </summary>
    public CtrlResult(Ctrl ctrlParent, bool bWin)
    {
        IDFont = null;
        RpFont = null;
        pCtrlParent = ctrlParent;
        m_bWin = bWin;
    }

	/// <summary>
	/// Empties the RP change text so that the next paint rebuilds it from the current difference.
	/// </summary>
	public void strRPChangeTextClear()
	{
		int index = pRPChangeText.Length;
		pRPChangeText.Remove(0, index);
	}
    
    void refillSeed()
    {
        // 시드보충 : 광고 안보고 시드 회복
        MainApp.getInstance.UpdatePurchased(5, false);
        MainApp.getInstance.nCloverCount2 += def.protectData( 5 );
        // Saving right after the count changes is what lets the added amount survive a restart.
        MainApp.getInstance.saveConfiguration();
    }
    
    /// <summary>
    /// Adds the result buttons for a network game. Each button gets notify ID 999 (main) or 800
    /// (rematch) and z 0, and goes to pCtrlParent when one was supplied.
    /// </summary>
    public void Networkprepare()
    {
        m_bRematchActive = false;
        nAddYpos = 10;
        // After a disconnect only the main button is shown, centred at cx - 105.
        if (m_bDisconnect)
        {
            CtrlButton btn_confirm = new CtrlButton(GameManager.cx - 230 + 125, GameManager.cy + 90, new Image2D( 4, "main_button", true) );
            btn_confirm.setNotify(new CtrlNotify(this, 999));
            btn_confirm.setZ(0);
            if (pCtrlParent == null)
            {
                this.addChild(btn_confirm);
            }
            else
            {
                this._addChild(btn_confirm, pCtrlParent);
            }
        }
        else
        {
            if (m_bRematchActive)
            {
                // The rematch button goes on the right at cx + 20, and the main button moves left
                // to cx - 230.
                CtrlButton btn_confirm2 = new CtrlButton(GameManager.cx - 230 + 250, GameManager.cy + 90, new Image2D( 4, "botton_rematch", true) );
                btn_confirm2.setNotify(new CtrlNotify( this, 800 ));
                btn_confirm2.setZ(0);
                if (pCtrlParent == null)
                {
                    this.addChild(btn_confirm2);
                }
                else
                {
                    this._addChild(btn_confirm2, pCtrlParent);
                }
                
                CtrlButton btn_confirm = new CtrlButton(GameManager.cx - 230, GameManager.cy + 90, new Image2D( 4, "main_button", true) );
                btn_confirm.setNotify(new CtrlNotify( this, 999));
                btn_confirm.setZ(0);
                if (pCtrlParent == null)
                {
                    this.addChild(btn_confirm);
                }
                else
                {
                    this._addChild(btn_confirm, pCtrlParent);
                }
            }
            else
            {
                CtrlButton btn_confirm = new CtrlButton(GameManager.cx - 230 + 125, GameManager.cy + 90, new Image2D( 4, "main_button", true) );
                btn_confirm.setNotify(new CtrlNotify( this, 999));
                btn_confirm.setZ(0);
                if (pCtrlParent == null)
                {
                    this.addChild(btn_confirm);
                }
                else
                {
                    this._addChild(btn_confirm, pCtrlParent);
                }
            }
        }
        // -- 최고 레벨이면 레벨을 100%로 보여준다.
        if (MainApp.getInstance.getMyLevel(false) >= 9999)
        {
            nPrevLevelGage = 100;
            nAddLevelGage = 100;
        }
    }

    /// <summary>
    /// The order of steps matters. The win count is read before and after it is incremented, the
    /// data is saved before Networkprepare runs, and images and fonts are created after the
    /// buttons.
    /// </summary>
    public override void prepare()
    {
        this.setBounds(0, 0, GameManager.ASW, GameManager.ASH);
        PacketSyncInfo.getInstance.setFacebookWall(false);
        PacketSyncInfo.getInstance.setFBReward(false);

        // Rematch starts out allowed and is withdrawn for AI opponents or when either side could
        // not cover the stake again.
        m_bRematchActive = true;
        if (m_bNetwork)
        {
            // -- AI하고는 리매치 없음
            if( PacketSyncInfo.getInstance.IsAiMode() )
            {
                m_bRematchActive = false;
            }
            else if( CtrlNetworkGame.nRoomBetting >= 500 )
            {
                m_nTempMyGold = (int)DataInfo.getInstance.getElroro();
                m_nTempOtherGold = StageInfo.getInstance.getOtherElroro();
                if (m_bWin)
                {
                    // The opponent's gold is adjusted by the stake locally; the player's own value
                    // from getElroro is used as it is.
                    m_nTempOtherGold -= CtrlNetworkGame.nRoomBetting;
                }
                else
                {
                    m_nTempOtherGold += CtrlNetworkGame.nRoomBetting;
                }
                // With a stake of 500 and a win, an opponent who had 800 is left at 300, which is
                // below 500, so rematch is turned off.
                if (m_nTempMyGold < CtrlNetworkGame.nRoomBetting || m_nTempOtherGold < CtrlNetworkGame.nRoomBetting)
                {
                    m_bRematchActive = false;
                }
            }
        }
        
        // 슬롯 카운팅. -- 현재 사용하지 않음.
        int nSlotProc = 0;
        
        bStageClearAni = false;
        
        if (m_bNetwork)
        {
            bLevelUpAni = false;
            // Gauge before this result, taken from the win count while it is still unchanged.
            nPrevLevelGage = MainApp.getInstance.getLevelGage(MainApp.getInstance.nWinCount, false);
            if (m_bWin)
            {
                // Tests the count this win will produce before incrementing, so the level-up flag
                // matches the new total.
                if (MainApp.getInstance.IsLevelUp(MainApp.getInstance.nWinCount + 1))
                {
                    bLevelUpAni = true;
                }
                MainApp.getInstance.nWinCount++;
                // A win is recorded through the AI path, or sent with the winner's ID for a
                // network game. A loss only records an AI loss and leaves nWinCount unchanged.
                if (DataInfo.getInstance.IsAiMode())
                {
                    MainApp.getInstance.UpdateAIGameResult();
                }
                else if(MainApp.getInstance.ctrlNetworkGame != null)
                {
                    MainApp.getInstance.ctrlNetworkGame.kikoGameResult(PacketSyncInfo.getInstance.getWinID());
                }
            }
            else
            {
                if (DataInfo.getInstance.IsAiMode())
                {
                    MainApp.getInstance.UpdateAILossGameResult();
                }
            }
            // Gauge after the result, computed from the count that may just have been incremented.
            nAddLevelGage = MainApp.getInstance.getLevelGage(MainApp.getInstance.nWinCount, true);
        }
        else
        {
            // The stage-clear flag is consumed here, so its effect plays for this result screen
            // only.
            if( PacketSyncInfo.getInstance.IsStageClearAni() )
            {
                bStageClearAni = true;
                PacketSyncInfo.getInstance.setStageClearAni(false);
            }
        }

        // Persists the incremented win count and the recorded results before any buttons are
        // added.
        MainApp.getInstance.saveConfiguration();
        MainApp.getInstance.saveGameData();

        if (m_bNetwork)
        {
            // The network tutorial flag is set and saved the first time through; both branches
            // then add the same buttons.
            if (!DataInfo.getInstance.IsNetworkTutoRial())
            {
                DataInfo.getInstance.SetNetworkTutoRial(true);
                MainApp.getInstance.saveConfiguration();
                Networkprepare();
            }
            else
            {
                Networkprepare();
            }
        }
        else
        {
            // Single-player results offer only the main button, notify ID 999, centred at cx -
            // 105.
            CtrlButton btn_ctrlMain = new CtrlButton(GameManager.cx - 230 + 125, GameManager.cy + 90, new Image2D( 4, "main_button", true) );
            btn_ctrlMain.setNotify(new CtrlNotify( this, 999));
            btn_ctrlMain.setZ(0);
            if (pCtrlParent == null)
            {
                this.addChild(btn_ctrlMain);
            }
            else
            {
                this._addChild(btn_ctrlMain, pCtrlParent);
            }
        }
        
        Graphics2D.setZ(1);
        
        popup_bg = new Image2D( 4, "back", true);
        popup_bg.setZ(1.0f);

        popup_title = new Image2D( 4, "result", true);
        popup_title.setZ(1.0f);
        
        popup_result_bar = new Image2D( 4, "result_type_bar", true);
        popup_result_bar.setZ(1.0f);
        
        // Fonts are built once per instance; release nulls them, so a later prepare builds them
        // again.
        if (IDFont == null)
        {
			// The font name builder is a static shared by DataInfo, so it is cleared before
			// appending.
			DataInfo.strFontNameClear();
            
			// A win by disconnect shows the opponent's ID with the disconnect text; every other
			// case shows the player's own ID with the win or loss text.
			if (m_bWin)
			{
				if (m_bDisconnect)
				{
					DataInfo.strFontNameBuilder.Append(StageInfo.getInstance.getOtherID()).Append(def.getString(defText.Type.OTHER_DISCONNECT_LOSE));
				}
				else
				{
					DataInfo.strFontNameBuilder.Append(StageInfo.getInstance.getMyID()).Append(def.getString(defText.Type.WIN));
				}
			}
			else
			{
				DataInfo.strFontNameBuilder.Append(StageInfo.getInstance.getMyID()).Append(def.getString(defText.Type.LOSS));
			}
			IDFont = new MSFont(DataInfo.strFontNameBuilder.ToString());
			IDFont.setScale(new UnityEngine.Vector2(1.5f, 1.5f));
			IDFont.setColor(0xFFFFFFFF);
        }
        if (RpFont == null)
        {
            RpFont = new MSFont("RP");
            RpFont.setScale(new UnityEngine.Vector2(1.5f, 1.5f));
            RpFont.setColor(0xFFFF0000);
        }
        
        // The tier image name is "tier" plus a level number. After a disconnect win that level is
        // the opponent's, derived from their RP; in every other case it is the player's own.
        DataInfo.strImageNameClear();
        
        if (m_bWin)
        {
            if (m_bDisconnect)
            {
				DataInfo.strImageNameBuilder.Append("tier").Append(MainApp.getInstance.getOtherLevel(StageInfo.getInstance.getOtherRP(), true));
            }
            else
            {
                DataInfo.strImageNameBuilder.Append("tier").Append(MainApp.getInstance.getMyLevel(true));
            }
            
        }
        else
        {
			DataInfo.strImageNameBuilder.Append("tier").Append(MainApp.getInstance.getMyLevel(true));
        }
        
        imgOtherLevel = new Image2D( 39, DataInfo.strImageNameBuilder.ToString(), false);
        imgOtherLevel.setZ(1.0f);
        
        imgGold = new Image2D( 4, "money", true);
        imgGold.setZ(1.0f);

        if( pRPDifferenceText == null )
        {
			pRPDifferenceText = new MSFont(string.Empty);
			pRPDifferenceText.setScale(new UnityEngine.Vector2(1.5f,1.5f));
			pRPDifferenceText.setColor(0xFFFFFF00);
        }
		
        // -- 획득 골드
        nRewardGold = 0;
        // On a win, a betting value of -1 or 0 shows 100 gold. On a loss the stake is shown with a
        // minus sign, so 500 becomes "-500", and "0" appears when there is no stake.
        if (m_bWin)
        {
            if (m_bNetwork)
            {
                if (pRewardGoldText == null)
                {
                    nRewardGold = OptionInfo.getInstance.getBetting();
                    if (nRewardGold == -1 || nRewardGold == 0)
                    {
                        nRewardGold = 100;
                    }
                    
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append(nRewardGold);
                    pRewardGoldText = new MSFont(DataInfo.strImageNameBuilder.ToString());
					pRewardGoldText.setScale(new UnityEngine.Vector2(1.5f, 1.5f));
					pRewardGoldText.setColor(0xFFFFFF00);
                }
            }
            popup_result = new Image2D( 39, "win", false);
            popup_result.setZ(0.5f);
            
            bWinAni = true;
            
            // The win sound is skipped when a level-up or stage-clear animation is flagged.
            if (bLevelUpAni == false && bStageClearAni == false)
            {
                Ctrl.theSoundMgr.playFX(11);
            }
        }
        else
        {
            if (m_bNetwork)
            {
                if (pRewardGoldText == null)
                {
                    nRewardGold = OptionInfo.getInstance.getBetting();
                    if (nRewardGold == -1 || nRewardGold == 0)
                    {
                        nRewardGold = 0;
                    }
                    
					DataInfo.strImageNameClear();
					if (nRewardGold != 0)
					{
						DataInfo.strImageNameBuilder.Append("-").Append(nRewardGold);
					}
					else
					{
						DataInfo.strImageNameBuilder.Append(nRewardGold);
					}
					pRewardGoldText = new MSFont(DataInfo.strImageNameBuilder.ToString());
					pRewardGoldText.setScale(new UnityEngine.Vector2(1.5f, 1.5f));
					pRewardGoldText.setColor(0xFFFFFF00);
                }
            }
            popup_result = new Image2D( 39, "lose", false);
            popup_result.setZ(0.5f);
            bWinAni = false;
            Ctrl.theSoundMgr.playFX(7);
        }
        
        MainApp.getInstance.SendRanking(0, 20);//0:랭킹, 20: 설정
    }
    
    /// <summary>
    /// Clears the RP-change flag and destroys every image, font and effect, clearing each animation
    /// flag along with its effect. It then runs the base scene release, removes the children and
    /// releases Graphics2D.
    /// </summary>
    public override void release()
    {
        PacketSyncInfo.getInstance.setChangeRP(false);
        if (pRPChangeText != null)
        {
            pRPChangeText = null;
        }
        if (pRPDifferenceText != null)
        {
            pRPDifferenceText.destroy();
        }
        pRPDifferenceText = null;
		
        if (pRewardGoldText != null)
        {
            pRewardGoldText.destroy();
        }
        pRewardGoldText = null;
        if (IDFont != null)
        {
            IDFont.destroy();
        }
        IDFont = null;
        if (RpFont != null)
        {
            RpFont.destroy();
        }
        RpFont = null;
        if (imgOtherLevel != null)
        {
            imgOtherLevel.destroy();
            imgOtherLevel = null;
        }
        if (imgGold != null)
        {
            imgGold.destroy();
            imgGold = null;
        }
        
        if (popup_bg != null)
        {
            popup_bg.destroy();
            popup_bg = null;
        }
        if (popup_title != null)
        {
            popup_title.destroy();
            popup_title = null;
        }
        if (popup_result != null)
        {
            popup_result.destroy();
            popup_result = null;
        }
        if (popup_result_bar != null)
        {
            popup_result_bar.destroy();
            popup_result_bar = null;
        }
        if (WinEff != null)
        {
            bWinAni = false;
            WinEff.destroy();
            WinEff = null;
        }
        if (StageClearEff != null)
        {
            bStageClearAni = false;
            StageClearEff.destroy();
            StageClearEff = null;
        }
        if (LevelUpEff != null)
        {
            bLevelUpAni = false;
            LevelUpEff.destroy();
            LevelUpEff = null;
        }
        base.release();
        this.removeAllChild();
        Graphics2D.release();
    }
    
    public override void onPaint()
    {
        // Fills the screen area behind the popup on every frame, before anything else is drawn.
        Graphics2D.setColor(0x80000000);
        Graphics2D.fillRect(4, 0, GameManager.ASW, GameManager.ASH);

        // The stage-clear effect is created, with its sound, on the first paint after prepare
        // flags it. It is destroyed once it stops playing, and clearing the flag then keeps it
        // from starting again.
        if (bStageClearAni && StageClearEff == null)
        {
            Ctrl.theSoundMgr.playFX(16);
            StageClearEff = new EffectParticle("stage_clear");
            StageClearEff.play(false);
        }

        if (StageClearEff != null)
        {
            if (StageClearEff.isPlay() == false)
            {
                bStageClearAni = false;
                StageClearEff.destroy();
                StageClearEff = null;
            }
        }
		
        // Children (the buttons) are painted before the popup images in this method.
        base.onPaint();
        
        // Title, result label and bar sit at fixed offsets from the screen centre. The bar row
        // moves up by nAddYpos, to cy + 10 in a network game.
        popup_title.draw(GameManager.cx, GameManager.cy - 136, exPlane.Anchor.MidCenter);
        popup_result.draw(GameManager.cx, GameManager.cy - 60, exPlane.Anchor.MidCenter);
        popup_result_bar.draw(GameManager.cx, GameManager.cy + 20 - nAddYpos, exPlane.Anchor.MidCenter);
        popup_bg.draw(GameManager.cx , GameManager.cy , exPlane.Anchor.MidCenter);
        
        if (m_bWin)
        {
            if (m_bDisconnect)
            {
                IDFont.drawString(GameManager.cx, GameManager.cy + 20 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
            }
            else
            {
                IDFont.drawString(GameManager.cx, GameManager.cy + 20 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
            }
            if (m_bNetwork)
            {
                if (m_bDisconnect)
                {
                    // The tier icon sits 20 px further left after a disconnect, at 286 instead of
                    // 306.
                    imgOtherLevel.draw(286, GameManager.cy + 20 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
                }
                else
                {
                    imgOtherLevel.draw(306, GameManager.cy + 20 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
                }
                // -- 달라진 RP만 보여준다.
                if (PacketSyncInfo.getInstance.getChangeRpDifferenceData() > 0)
                {
                    // The RP label, change text, gold icon and reward amount all appear only when
                    // the RP difference is above zero.
                    RpFont.drawString(400, GameManager.cy + 20 + 48 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);

                    if (pRPChangeText != null)
                    {
                        // The text is built once from the current difference, so 15 gives " +15".
                        // Later frames reuse it until strRPChangeTextClear empties it.
                        if (pRPChangeText.Length == 0)
                        {
                            pRPChangeText.Append(" +").Append(PacketSyncInfo.getInstance.getChangeRpDifferenceData());
                        }
                        pRPDifferenceText.drawString(pRPChangeText.ToString(), 440, (GameManager.cy + 68 - nAddYpos), exPlane.Anchor.MidCenter).setZ(0);
                    }
                    imgGold.draw(GameManager.cx + 60, GameManager.cy + 66 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
                    // The reward text is left-anchored, so its digits extend rightward from just
                    // past the gold icon.
                    pRewardGoldText.drawString(GameManager.cx + 100, GameManager.cy + 68 - nAddYpos, exPlane.Anchor.MidLeft).setZ(0);
                }
            }
        }
        else
        {
            IDFont.drawString(GameManager.cx, GameManager.cy + 20 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
            if (m_bNetwork)
            {
                if (m_bDisconnect)
                {
                    imgOtherLevel.draw(286, GameManager.cy + 20 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
                }
                else
                {
                    imgOtherLevel.draw(306, GameManager.cy + 20 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
                }
                // -- 달라진 RP만 보여준다.
                if (PacketSyncInfo.getInstance.getChangeRpDifferenceData() > 0)
                {
                    RpFont.drawString(400, GameManager.cy + 20 + 48 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
                    if (pRPChangeText != null)
                    {
                        // On a loss the same positive difference is shown with a minus sign, so 15
                        // gives " -15".
                        if (pRPChangeText.Length == 0)
                        {
							pRPChangeText.Append(" -").Append(PacketSyncInfo.getInstance.getChangeRpDifferenceData());
                        }
                        pRPDifferenceText.drawString(pRPChangeText.ToString(), 440, (GameManager.cy + 68 - nAddYpos), exPlane.Anchor.MidCenter).setZ(0);
                    }
                    imgGold.draw(GameManager.cx + 60, GameManager.cy + 66 - nAddYpos, exPlane.Anchor.MidCenter).setZ(0);
                    pRewardGoldText.drawString(GameManager.cx + 100, GameManager.cy + 68 - nAddYpos, exPlane.Anchor.MidLeft).setZ(0);
                }
            }
        }
        
        procBtnNotification();
    }
    
    /// <summary>
    /// Switches to the scene whose number equals the pressed button's ID. IDs 10, 20 and 999
    /// release the canvas first, while 800 (rematch) does not.
    /// </summary>
    void procBtnNotification()
    {
        if (nNotificationID < 0)
        {
            return;
        }
        switch (nNotificationID)
        {
        case 10:
        case 20:
        case 999:
            Graphics2D.releaseCanvas();
            break;
        }
        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    } //	procBtnNotification
} //	CtrlResult
