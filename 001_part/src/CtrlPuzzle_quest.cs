/*
 * Runs the scene that shows collected puzzle pieces with a quest list on one tab, and a trophy
 * grid with a trophy list on the other, under a top bar of cash and elroro totals. prepare builds
 * the fixed images, texts and buttons. onPaint draws the selected tab each frame and calls
 * rewardWnd or trophyWnd, which fill the shared scrolling rewardPanel only while it isn't shown
 * and then draw it. Touches go to rewardPanel first; a release on a row's get button opens a
 * question popup through MainApp. procBtnNotification later polls MainApp.nScene for result codes
 * 300, 500 and 310 to grant rewards and save.
 */
using System;
using UnityEngine;

public class CtrlPuzzle_quest : CtrlScene
{
	public CtrlPuzzle_quest()
	{
	}

	public override void prepare()
	{
		// Covers the whole screen. nAddXpos is the horizontal offset onPaint adds to the box of
		// the unselected tab, which pushes that box 2000 pixels right and out of view.
		setBounds(0, 0, GameManager.ASW, GameManager.ASH);
		nAddXpos = 2000;

		// Cash text
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getCash());
		pCashText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pCashText.setScale(new Vector2(2.0f, 2.0f));
		pCashText.setColor(0xffffffff);

		// Elroro text
		DataInfo.strImageNameClear();
		DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getElroro());
		pElroroText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pElroroText.setScale(new Vector2(2.0f, 2.0f));
		pElroroText.setColor(0xffffffff);

		DataInfo.strImageNameClear();
		// Pieces are counted out of 30, matching the 30 puzzleimg layers. UpdatePuzzleCountText
		// rebuilds the same format after a reward.
		DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getPuzzleCount()).Append("/30");
		pPuzzleCountText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pPuzzleCountText.setScale(new Vector2(1.6f, 1.6f));
		pPuzzleCountText.setColor(0xffffffff);

		DataInfo.strImageNameClear();
		// The 100 after the label is the cash bonus that case 310 of procBtnNotification grants
		// once all 30 pieces are owned.
		DataInfo.strImageNameBuilder.Append(def.getString(defText.Type.PUZZLE_COMPLETE_TEXT)).Append("        ").Append(100);
		pPuzzleCompleteText = new MSFont(DataInfo.strImageNameBuilder.ToString());
		pPuzzleCompleteText.setScale(new Vector2(1.6f, 1.6f));
		pPuzzleCompleteText.setColor(0xffffffff);

		cashIcon = new Image2D(25, "coin");
		puzzleIcon = new Image2D(25, "icon_puzzle");

		var nIndex = 0;

		// + button
		CtrlButton tmpBtn = new CtrlButton(644, 14, new Image2D(39, "refill"));
		tmpBtn.setNotify(new CtrlNotify(this, 110));
		addChild(tmpBtn);

		tmpBtn = new CtrlButton(310, 14, new Image2D(39, "refill"));
		tmpBtn.setNotify(new CtrlNotify(this, 120));
		addChild(tmpBtn);

		// nIndex goes from 0 to 2, so the back button uses nMainMenuXpos[2] and nMainMenuYpos[2].
		// It lands at (950, 6), and the next button lands at (778, 8).
		++nIndex;
		++nIndex;

		// Back button
		tmpBtn = new CtrlButton(nMainMenuXpos[nIndex], nMainMenuYpos[nIndex] - 12, new Image2D(39, "back_btn"));
		tmpBtn.setNotify(new CtrlNotify(this, 999));
		addChild(tmpBtn);

		tmpBtn = new CtrlButton(nMainMenuXpos[nIndex] - 172, nMainMenuYpos[nIndex] - 10, new Image2D(39, "Google_btn2"));
		tmpBtn.setNotify(new CtrlNotify(this, 280));
		addChild(tmpBtn);

		++nIndex;

		// puzzle_info[0] and [1] are the two tab backgrounds, and puzzle_info_icon holds the icons
		// on them. onPaint draws the selected tab at alpha 255 and the other at 128.
		for (var i = 0; i < 2; i++)
			puzzle_info[i] = new Image2D(25, "button_bg");

		puzzle_info_icon[0] = new Image2D(25, "bt_puzzle");
		puzzle_info_icon[1] = new Image2D(25, "bt_trophy");

		topbar = new Image2D(1, "bar");
		puzzle_box = new Image2D(25, "puzzle_box");
		trophy_box = new Image2D(25, "bg_trophy");

		// Piece images are named "1" to "30", so puzzleimg[i] holds piece i+1. onPaint draws each
		// owned piece at the same origin, so the pieces stack into one picture.
		for (var i = 0; i < 30; ++i)
		{
			DataInfo.strImageNameClear();
			DataInfo.strImageNameBuilder.Append(i + 1);
			puzzleimg[i] = new Image2D(25, DataInfo.strImageNameBuilder.ToString());
		}

		for (var i = 0; i < 2; ++i)
		{
			for (var j = 0; j < 12; ++j)
			{
				if (i == 0)
					gageimg[i, j] = new Image2D(25, "gage_back");
				else
					gageimg[i, j] = new Image2D(25, "gage_on");
			}
		}

		// Starts on tab 0, the quest list. trophyimg stays empty until ChangeTap switches to tab
		// 1.
		nSelectSubMenu = 0;

		for (var i = 0; i < 2; ++i)
			imgAchiveAlarm[i] = new Image2D(39, "alram_new");

		MainApp.getInstance.UpdateQuestCount();
	}

	public override void release()
	{
		// Every resource is destroyed only if present and then set to null. This lets release run
		// after a window was never opened, or was already freed by rewardRelease, TrophyRelease or
		// ChangeTap.
		for (var i = 0; i < 2; ++i)
		{
			if (imgAchiveAlarm[i] != null)
			{
				imgAchiveAlarm[i].destroy();
				imgAchiveAlarm[i] = null;
			}
		}

		if (cashIcon != null)
		{
			cashIcon.destroy();
			cashIcon = null;
		}

		if (puzzleIcon != null)
		{
			puzzleIcon.destroy();
			puzzleIcon = null;
		}

		for (var i = 0; i < 9; ++i)
		{
			if (trophyimg[i] != null)
			{
				trophyimg[i].destroy();
				trophyimg[i] = null;
			}
		}

		for (var i = 0; i < 10; ++i)
		{
			if (fontSubject[i] != null)
			{
				fontSubject[i].destroy();
				fontSubject[i] = null;
			}

			if (fontContent[i] != null)
			{
				fontContent[i].destroy();
				fontContent[i] = null;
			}

			if (fontRate[i] != null)
			{
				fontRate[i].destroy();
				fontRate[i] = null;
			}

			if (fontRewardPuzzle[i] != null)
			{
				fontRewardPuzzle[i].destroy();
				fontRewardPuzzle[i] = null;
			}

			if (fontRewardStone[i] != null)
			{
				fontRewardStone[i].destroy();
				fontRewardStone[i] = null;
			}
		}

		for (var i = 0; i < 9; ++i)
		{
			if (fontTrophyContent[i] != null)
			{
				fontTrophyContent[i].destroy();
				fontTrophyContent[i] = null;
			}
		}

		if (fontMultyGameRate != null)
			fontMultyGameRate.destroy();

		fontMultyGameRate = null;

		if (rewardPanel != null)
			rewardPanel.destroy();

		rewardPanel = null;

		if (topbar != null)
			topbar.destroy();

		topbar = null;

		if (puzzle_box != null)
			puzzle_box.destroy();

		puzzle_box = null;

		if (trophy_box != null)
			trophy_box.destroy();

		trophy_box = null;

		for (var i = 0; i < 2; ++i)
		{
			if (puzzle_info[i] != null)
				puzzle_info[i].destroy();

			puzzle_info[i] = null;

			if (puzzle_info_icon[i] != null)
				puzzle_info_icon[i].destroy();

			puzzle_info_icon[i] = null;
		}

		if (pCashText != null)
			pCashText.destroy();

		pCashText = null;

		if (pElroroText != null)
			pElroroText.destroy();

		pElroroText = null;

		if (pPuzzleCountText != null)
			pPuzzleCountText.destroy();

		pPuzzleCountText = null;

		if (pPuzzleCompleteText != null)
			pPuzzleCompleteText.destroy();

		pPuzzleCompleteText = null;

		for (var i = 0; i < 30; ++i)
		{
			if (puzzleimg[i] != null)
				puzzleimg[i].destroy();

			puzzleimg[i] = null;
		}

		for (var i = 0; i < 2; ++i)
		{
			for (var j = 0; j < 12; ++j) {
				if (gageimg[i, j] != null)
				{
					gageimg[i, j].destroy();
					gageimg[i, j] = null;
				}
			}
		}

		// Scene-level teardown runs only after this class's own images and fonts are destroyed;
		// children and Graphics2D are released after it.
		base.release();
		removeAllChild();
		Graphics2D.release();
	}

	/// <summary>
	/// Frees the trophy-list texts and the panel, so the next trophyWnd call rebuilds the rows with
	/// the new completion states. The grid images in trophyimg are left to ChangeTap.
	/// </summary>
	public void TrophyRelease()
	{
		for (var i = 0; i < 9; ++i)
		{
			if (fontTrophyContent[i] != null)
			{
				fontTrophyContent[i].destroy();
				fontTrophyContent[i] = null;
			}
		}

		if (fontMultyGameRate != null)
		{
			fontMultyGameRate.destroy();
			fontMultyGameRate = null;
		}

		if (rewardPanel != null)
			rewardPanel.destroy();

		rewardPanel = null;
	}

	/// <summary>
	/// Frees every quest-row text and the panel. The texts are cached per row and built only while
	/// null, so after a level change they must be destroyed here or the rows would keep the old
	/// level's name, description and rate.
	/// </summary>
	public void rewardRelease()
	{
		for (var i = 0; i < 10; ++i)
		{
			if (fontSubject[i] != null)
			{
				fontSubject[i].destroy();
				fontSubject[i] = null;
			}

			if (fontContent[i] != null)
			{
				fontContent[i].destroy();
				fontContent[i] = null;
			}

			if (fontRate[i] != null)
			{
				fontRate[i].destroy();
				fontRate[i] = null;
			}

			if (fontRewardPuzzle[i] != null)
			{
				fontRewardPuzzle[i].destroy();
				fontRewardPuzzle[i] = null;
			}

			if (fontRewardStone[i] != null)
			{
				fontRewardStone[i].destroy();
				fontRewardStone[i] = null;
			}
		}

		if (rewardPanel != null)
			rewardPanel.destroy();

		rewardPanel = null;
	}

	/// <summary>
	/// Builds the trophy list once per panel, then draws the panel on every call. There are nine
	/// rows 140 pixels apart, each with a background, a state icon and a description. Row i starts
	/// at y = i*140 + 10, so row 8 starts at 1130.
	/// </summary>
	public void trophyWnd()
	{
		var nXpos = 0;
		var nYpos = 0;
		var DF_REWARD_YGAP = 140;
		var nComplete = 0;

		// The panel sits over the right-hand box at (526, 110) and is 467 by 472 pixels.
		if (rewardPanel == null)
			rewardPanel = new ClippingPanel(nImageXpos[1] + 6, nImageYpos[1] + 40, 467, 472, true);

		if (rewardPanel != null)
		{
			// Rows are added only while the panel reports it isn't shown; after that each call
			// only draws. Destroying the panel is how the list gets refreshed.
			if (!rewardPanel.isShow())
			{
				for (var i = 0; i < 9; ++i)
				{
					var tmpImg = new Image2D(25, "index");
					rewardPanel.addPlane(tmpImg, 0, nYpos * DF_REWARD_YGAP + 10, exPlane.Anchor.TopLeft);
					tmpImg.show();

					// Each trophy has a completion state: 0 shows a question mark, 1 shows a get
					// button tagged with the row index, and 2 shows the earned trophy image.
					nComplete = TrophyInfo.getInstance.m_nComplete[i];

					// Only the last row has a progress gauge, measured against a fixed multi-game
					// count of 1000. The fontMultyGameRate check stops it being rebuilt while that
					// font exists, and the gauge and rate are hidden once the trophy is earned.
					if (i == 8 && fontMultyGameRate == null)
					{
						var gageback = new Image2D(25, "gage_back");

						if (nComplete < 2)
						{
							rewardPanel.addPlane(gageback, 30, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft);
							gageback.show();
						}

						var gageon = new Image2D(25, "gage_on");
						
						if (nComplete < 2)
							rewardPanel.addPlane(gageon, 30, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)(gageon.width * TrophyInfo.getInstance.m_nMultiGameCount / 1000f), (int)gageon.getHeight());

						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append(TrophyInfo.getInstance.m_nMultiGameCount).Append("/").Append(1000);
						// nTempLength is the length of the raw "count/1000" text before padding. A
						// text of 10 or more characters, such as "12345/1000", moves the
						// right-anchored rate 84 pixels right; a shorter one like "250/1000" stays
						// at x 450.
						nTempLength = DataInfo.strImageNameBuilder.Length;

						fontMultyGameRate = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);

						var nAdd = 84;
						if (nTempLength < 10)
							nAdd = 0;

						if (nComplete < 2)
							rewardPanel.addPlane(fontMultyGameRate, 450 + nAdd, 96 + nYpos * DF_REWARD_YGAP, false, exPlane.Anchor.TopRight, false);
					}

					Image2D tmpImg2;

					if (nComplete == 0)
					{
						tmpImg2 = new Image2D(25, "icon_question");
						rewardPanel.addPlane(tmpImg2, 400, nYpos * DF_REWARD_YGAP + 44, exPlane.Anchor.TopLeft);
						tmpImg2.show();
					}
					else if (nComplete == 1)
					{
						tmpImg2 = new Image2D(25, "bt_get");
						rewardPanel.addPlane(tmpImg2, 390, nYpos * DF_REWARD_YGAP + 53, exPlane.Anchor.TopLeft, true, i);
						tmpImg2.show();
					}
					else if (nComplete == 2)
					{
						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append("trophy_").Append(i);
						tmpImg2 = new Image2D(41, DataInfo.strImageNameBuilder.ToString());
						rewardPanel.addPlane(tmpImg2, 370, nYpos * DF_REWARD_YGAP + 20, exPlane.Anchor.TopLeft);
						tmpImg2.show();
					}

					// Descriptions are cached per trophy and are freed only by TrophyRelease or
					// release, so changing a description's text needs one of those calls first.
					if (fontTrophyContent[i] == null)
					{
						fontTrophyContent[i] = new MSFont(def.getTrophyDescription(i), 1.6f);
					}

					// In Korean and Japanese, every description starts 30 pixels into its row. In
					// other languages only rows 0 and 8 do; the rest start 10 pixels above the row
					// top.
					if (Locale.isKorea () || Locale.isJapan ()) {
						rewardPanel.addPlane (fontTrophyContent [i], 20, (nYpos * DF_REWARD_YGAP + 30), false, exPlane.Anchor.TopLeft, false);
					} else {
						if (i == 0 || i == 8)
							rewardPanel.addPlane (fontTrophyContent [i], 20, (nYpos * DF_REWARD_YGAP + 30), false, exPlane.Anchor.TopLeft, false);
						else
							rewardPanel.addPlane (fontTrophyContent [i], 20, (nYpos * DF_REWARD_YGAP - 10), false, exPlane.Anchor.TopLeft, false);
					}

					++nXpos;
					++nYpos;
				}

				// The scroll range comes from the row height and the number of rows added, here
				// 140 and 9.
				if (rewardPanel != null)
					rewardPanel.setMaxScroll(DF_REWARD_YGAP, nYpos, 0);
			}
		}

		if (rewardPanel != null)
			rewardPanel.draw();
	}

	/// <summary>
	/// Builds the quest list once per panel: ten rows 140 pixels apart, each with a title, a
	/// description and three level icons. Below level 3 a row also shows a progress gauge, a rate
	/// text, a coin and the stone reward, plus a get button if the quest is done. Rows 0 to 8 each
	/// read a different puzzleInfo counter and its per-level maximum.
	/// </summary>
	public void rewardWnd()
	{
		var nXpos = 0;
		var nYpos = 0;
		var DF_REWARD_YGAP = 140;
		var DF_GETSTATE = false;

		if (rewardPanel == null)
			rewardPanel = new ClippingPanel(nImageXpos[1] + 6, nImageYpos[1] + 40, 467, 472, true);

		if (rewardPanel != null)
		{
			if (!rewardPanel.isShow())
			{
				// Runs once per rebuild, before any row calls IsQuestComplete.
				puzzleInfo.getInstance.CheckGoldCount();

				for (var i = 0; i < 10; ++i)
				{
					// A level of 3 or more hides the gauge, rate, coin, stone amount and get
					// button, leaving only the title, the description and the three lit level
					// icons.
					var nLevel = AchievementInfo.getInstance.pAchievement[i].getLevel();
					DF_GETSTATE = puzzleInfo.getInstance.IsQuestComplete(i, nLevel);

					var nRewardPiece = AchievementInfo.getInstance.pAchievement[i].getRewardStone();

					// Title, rate, stone and description texts are cached per row and built only
					// while null. rewardRelease clears them after a claim, so the next rebuild
					// picks up the new level.
					if (fontSubject[i] == null)
					{
						fontSubject[i] = new MSFont(def.getQuestName(i, nLevel), 1.6f);
						fontSubject[i].setColor(0xffffff00);
					}

					if (fontRewardPuzzle[i] == null)
						fontRewardPuzzle[i] = new MSFont("1", 1.4f);

					if (fontRewardStone[i] == null)
					{
						DataInfo.strImageNameClear();
						DataInfo.strImageNameBuilder.Append(nRewardPiece);
						fontRewardStone[i] = new MSFont(DataInfo.strImageNameBuilder.ToString(), 1.4f);
					}

					rewardPanel.addPlane(new Image2D(25, "index"), 0, nYpos * DF_REWARD_YGAP + 10, exPlane.Anchor.TopLeft);

					// The empty gauge sits at (10, row top + 106), and the matching case below
					// lays the filled gauge over it.
					if (nLevel < 3)
						rewardPanel.addPlane(new Image2D(25, "gage_back"), 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft);

					// Every case follows one pattern. It builds a "current/max" rate text for the
					// current level and, when the current count is above zero, adds a gage_on
					// plane cut to width * current / max. For example, a 300-pixel gauge at 4 of
					// 10 wins gives 120 pixels. nTempLength records the raw text length for the
					// rate's offset below.
					switch (i)
					{
						case 0:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getSuccessiveAttendance()).Append("/").Append(puzzleInfo.getInstance.getMaxSuccessiveAttendance(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getSuccessiveAttendance() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getSuccessiveAttendance()) / puzzleInfo.getInstance.getMaxSuccessiveAttendance(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						case 1:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getWinCount()).Append("/").Append(puzzleInfo.getInstance.getMaxWinCount(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getWinCount() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getWinCount()) / puzzleInfo.getInstance.getMaxWinCount(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						case 2:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getSuccessiveWinCount()).Append("/").Append(puzzleInfo.getInstance.getMaxSuccessiveWinCount(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getSuccessiveWinCount() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getSuccessiveWinCount()) / puzzleInfo.getInstance.getMaxSuccessiveWinCount(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						case 3:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getGoblinUnitCreateCount()).Append("/").Append(puzzleInfo.getInstance.getMaxGoblinUnitCreateCount(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getGoblinUnitCreateCount() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getGoblinUnitCreateCount()) / puzzleInfo.getInstance.getMaxGoblinUnitCreateCount(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						case 4:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getThunderBolt()).Append("/").Append(puzzleInfo.getInstance.getMaxThunderBolt(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getThunderBolt() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getThunderBolt()) / puzzleInfo.getInstance.getMaxThunderBolt(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						case 5:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getEnemyUnitDieCount()).Append("/").Append(puzzleInfo.getInstance.getMaxEnemyUnitDieCount(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getEnemyUnitDieCount() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getEnemyUnitDieCount()) / puzzleInfo.getInstance.getMaxEnemyUnitDieCount(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						case 6:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getUnitCreateCount()).Append("/").Append(puzzleInfo.getInstance.getMaxUnitCreateCount(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getUnitCreateCount() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getUnitCreateCount()) / puzzleInfo.getInstance.getMaxUnitCreateCount(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						case 7:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getEnemyCastleDestroyCount()).Append("/").Append(puzzleInfo.getInstance.getMaxEnemyCastleDestroyCount(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getEnemyCastleDestroyCount() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getEnemyCastleDestroyCount()) / puzzleInfo.getInstance.getMaxEnemyCastleDestroyCount(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						case 8:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(puzzleInfo.getInstance.getStructureCreateCount()).Append("/").Append(puzzleInfo.getInstance.getMaxStructureCreateCount(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (puzzleInfo.getInstance.getStructureCreateCount() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * puzzleInfo.getInstance.getStructureCreateCount()) / puzzleInfo.getInstance.getMaxStructureCreateCount(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
						// Row 9 measures the current elroro amount, not a separate counter, and
						// it is padded with getRightString2 instead of getRightString.
						case 9:
						{
							if (fontRate[i] == null)
							{
								if (nLevel < 3)
								{
									DataInfo.strImageNameClear();
									DataInfo.strImageNameBuilder.Append(DataInfo.getInstance.getElroro()).Append("/").Append(puzzleInfo.getInstance.getMaxGoldCount(nLevel));
									nTempLength = DataInfo.strImageNameBuilder.Length;
									fontRate[i] = new MSFont(DataInfo.getInstance.getRightString2(DataInfo.strImageNameBuilder.ToString()), 1.4f);
								}
							}

							if (DataInfo.getInstance.getElroro() > 0)
							{
								if (nLevel < 3)
								{
									var tmpImg = new Image2D(25, "gage_on");
									rewardPanel.addPlane(tmpImg, 10, nYpos * DF_REWARD_YGAP + 106, exPlane.Anchor.TopLeft, true, (int)((tmpImg.width * DataInfo.getInstance.getElroro()) / puzzleInfo.getInstance.getMaxGoldCount(nLevel)), (int)tmpImg.getHeight());
								}
							}

							break;
						}
					}
					{
						// The coin icon and the stone amount show the reward. The get button is
						// added only when IsQuestComplete reported the current level done, and it
						// carries the row index as its last argument.
						if (nLevel < 3)
							rewardPanel.addPlane(new Image2D(25, "coin"), 320, nYpos * DF_REWARD_YGAP + 98 + 2, exPlane.Anchor.TopLeft);

						if (nLevel < 3)
						{
							if (DF_GETSTATE)
								rewardPanel.addPlane(new Image2D(25, "bt_get"), 374, nYpos * DF_REWARD_YGAP + 86 + 8, exPlane.Anchor.TopLeft, true, i);
						}

						// Level icons are 60 pixels apart starting at x 270. At level 2, the icons
						// at 270 and 330 are lit and the one at 390 is dark.
						for (var j = 0; j < 3; ++j)
						{
							if (j < nLevel)
								rewardPanel.addPlane(new Image2D(25, "icon_puzzle_on"), (270 + (j * 60)), nYpos * DF_REWARD_YGAP + 20, exPlane.Anchor.TopLeft);
							else
								rewardPanel.addPlane(new Image2D(25, "icon_puzzle_off"), (270 + (j * 60)), nYpos * DF_REWARD_YGAP + 20, exPlane.Anchor.TopLeft);
						}

						if (fontContent[i] == null)
							fontContent[i] = new MSFont(def.getQuestDescription(i, nLevel), 1.3f);

						rewardPanel.addPlane(fontSubject[i], 20, (22 + nYpos * DF_REWARD_YGAP), false, exPlane.Anchor.TopLeft, false);
						rewardPanel.addPlane(fontContent[i], 20, (54 + nYpos * DF_REWARD_YGAP), false, exPlane.Anchor.TopLeft, false);

						// nTempLength holds the length of whichever rate text was built last,
						// before padding. Ten or more characters, as in "1200/10000", keep the
						// default 84-pixel shift; shorter texts use 0, or -10 for row 9.
						var nAdd1 = 84;
						if (i == 9)
						{
							if (nTempLength < 10)
								nAdd1 = -10;
						}
						else
						{
							if (nTempLength < 10)
								nAdd1 = 0;
						}

						if (nLevel < 3)
							rewardPanel.addPlane(fontRate[i], 456 + nAdd1, 58 + nYpos * DF_REWARD_YGAP, false, exPlane.Anchor.TopRight, false);
						else
							Debug.Log("fontRate is null!");

						if (nLevel < 3)
						{
							// A one-digit reward starts at x 300; two or more digits start 10
							// pixels further left, at 290.
							if (nRewardPiece < 10)
								rewardPanel.addPlane(fontRewardStone[i], 300, 98 + nYpos * DF_REWARD_YGAP, false, exPlane.Anchor.TopLeft, false);
							else
								rewardPanel.addPlane(fontRewardStone[i], 290, 98 + nYpos * DF_REWARD_YGAP, false, exPlane.Anchor.TopLeft, false);
						}
					}

					++nXpos;
					++nYpos;
				}

				// Ten rows at 140 pixels each set the scroll range.
				if (rewardPanel != null)
					rewardPanel.setMaxScroll(DF_REWARD_YGAP, nYpos, 0);
			}
		}

		if (rewardPanel != null)
			rewardPanel.draw();
	}

	/// <summary>
	/// Called after nSelectSubMenu changes and after a trophy claim. It destroys the panel and the
	/// multi-game rate so the next paint builds the list for the current tab, and it reloads the
	/// trophy grid images.
	/// </summary>
	public void ChangeTap()
	{
		if (fontMultyGameRate != null)
			fontMultyGameRate.destroy();

		fontMultyGameRate = null;

		if (rewardPanel != null)
			rewardPanel.destroy();

		rewardPanel = null;

		for (var j = 0; j < 9; ++j)
		{
			if (trophyimg[j] != null)
			{
				trophyimg[j].destroy();
				trophyimg[j] = null;
			}
		}

		// On the trophy tab, each grid slot gets its own trophy_ image when its state is 2 and the
		// shared trophy_9 image otherwise. On the quest tab, trophyimg stays empty.
		if (nSelectSubMenu == 1)
		{
			for (var j = 0; j < 9; ++j)
			{
				if (TrophyInfo.getInstance.m_nComplete[j] == 2)
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append("trophy_").Append(j);
					trophyimg[j] = new Image2D(41, DataInfo.strImageNameBuilder.ToString());
				}
				else
				{
					DataInfo.strImageNameClear();
					DataInfo.strImageNameBuilder.Append("trophy_9");
					trophyimg[j] = new Image2D(41, DataInfo.strImageNameBuilder.ToString());
				}
			}
		}
	}

	/// <summary>
	/// These refreshers reuse the existing fonts and build into strFontNameBuilder rather than
	/// strImageNameBuilder. procBtnNotification calls them after it changes cash or pieces.
	/// </summary>
	public void UpdateCashText()
	{
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getCash());
		pCashText.setString(DataInfo.strFontNameBuilder.ToString());
	}

	public void UpdatePuzzleCountText()
	{
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(puzzleInfo.getInstance.getPuzzleCount()).Append("/30");
		pPuzzleCountText.setString(DataInfo.strFontNameBuilder.ToString());
	}

	public void UpdateElroroText()
	{
		DataInfo.strFontNameClear();
		DataInfo.strFontNameBuilder.Append(DataInfo.getInstance.getElroro());
		pElroroText.setString(DataInfo.strFontNameBuilder.ToString());
	}

	/// <summary>
	/// TopbarDraw runs on both tabs, so the bar and both totals are always visible.
	/// </summary>
	public void TopbarDraw()
	{
		topbar.draw(4, 0);
		// The cash and elroro texts are laid out with thousands separators and centred on these
		// points.
		pCashText.drawNumCommaString(550, 28, exPlane.Anchor.MidCenter);
		pElroroText.drawNumCommaString(202, 28, exPlane.Anchor.MidCenter);
	}

	/// <summary>
	/// Each frame draws the selected tab header at full alpha and the other at half. Both boxes are
	/// drawn, with the unselected one shifted out of view by nAddXpos, and then the matching list
	/// is built or drawn. Afterwards the panel scrolls, the tab buttons' alpha is updated, the
	/// badges are placed, the children paint, and popup results are polled last.
	/// </summary>
	public override void onPaint()
	{
		if (nSelectSubMenu == 0)
		{
			puzzle_info[0].drawImageAlpha(nImageXpos[2], nImageYpos[2], 255);
			puzzle_info[1].drawImageAlpha(nImageXpos[3], nImageYpos[3], 128);

			puzzle_info_icon[0].drawImageAlpha(nMainMenuXpos[3], nMainMenuYpos[3], 255);
			puzzle_info_icon[1].drawImageAlpha(nMainMenuXpos[4], nMainMenuYpos[4], 128);

			TopbarDraw();
			// On tab 0, the trophy box is shifted 2000 pixels right and the puzzle box shows at
			// (20, 70).
			trophy_box.draw(nImageXpos[0] + nAddXpos, nImageYpos[0] + 33);
			puzzle_box.draw(nImageXpos[0], nImageYpos[0]);

			puzzleIcon.draw(nImageXpos[0] + 20, nImageYpos[0] + 12);
			cashIcon.draw(nImageXpos[0] + 360, nImageYpos[0] + 12);

			pPuzzleCountText.drawString(nImageXpos[0] + 66, nImageYpos[0] + 10);

			// In Japanese, the completion label starts 36 pixels further left.
			if (Locale.isJapan())
				pPuzzleCompleteText.drawString(nImageXpos[0] + 170, nImageYpos[0] + 10);
			else
				pPuzzleCompleteText.drawString(nImageXpos[0] + 206, nImageYpos[0] + 10);

			// Owned pieces are drawn as full-size layers at the same origin, so the picture fills
			// in as pieces are collected.
			for (var i = 0; i < 30; ++i)
			{
				if (puzzleInfo.getInstance.IsPuzzle(i))
					puzzleimg[i].draw(nImageXpos[0] + 16, nImageYpos[0] + 50);
			}

			rewardWnd();
		}
		else
		{
			puzzle_info[0].drawImageAlpha(nImageXpos[2], nImageYpos[2], 128);
			puzzle_info[1].drawImageAlpha(nImageXpos[3], nImageYpos[3], 255);

			puzzle_info_icon[0].drawImageAlpha(nMainMenuXpos[3], nMainMenuYpos[3], 128);
			puzzle_info_icon[1].drawImageAlpha(nMainMenuXpos[4], nMainMenuYpos[4], 255);

			TopbarDraw();
			// Tab 1 mirrors tab 0: the puzzle box and its contents take the 2000-pixel shift, and
			// the trophy box shows at (20, 103).
			trophy_box.draw(nImageXpos[0], nImageYpos[0] + 33);
			puzzle_box.draw(nImageXpos[0] + nAddXpos, nImageYpos[0]);

			puzzleIcon.draw(nImageXpos[0] + 20 + nAddXpos, nImageYpos[0] + 12);
			cashIcon.draw(nImageXpos[0] + 360 + nAddXpos, nImageYpos[0] + 12);

			pPuzzleCountText.drawString(nImageXpos[0] + 66 + nAddXpos, nImageYpos[0] + 10);
			pPuzzleCompleteText.drawString(nImageXpos[0] + 206 + nAddXpos, nImageYpos[0] + 10);

			for (var i = 0; i < 30; ++i)
			{
				if (puzzleInfo.getInstance.IsPuzzle(i))
				{
					puzzleimg[i].draw(nImageXpos[0] + 16 + nAddXpos, nImageYpos[0] + 50);
				}
			}

			// Trophy images sit on the 3 by 3 grid given by nTrophyXpos and nTrophyYpos. Slots
			// stay empty while trophyimg is null, as on first entry before any ChangeTap.
			for (var i = 0; i < 9; ++i)
			{
				if (trophyimg[i] != null)
				{
					if (TrophyInfo.getInstance.m_nComplete[i] == 2)
						trophyimg[i].draw(nTrophyXpos[i], nTrophyYpos[i]);
					else
						trophyimg[i].draw(nTrophyXpos[i], nTrophyYpos[i]);
				}
			}

			trophyWnd();
		}

		if (rewardPanel != null)
			rewardPanel.scrollProc();

		// Child IDs 1 and 2 map to tabs 0 and 1. The child matching the selected tab gets m_bAlpha
		// false, and the other gets true.
		for (var i = 1; i < 3; ++i)
		{
			if (nSelectSubMenu == i - 1)
			{
				if (getChildByID(i) != null)
					getChildByID(i).m_bAlpha = false;
			}
			else
			{
				if (getChildByID(i) != null)
					getChildByID(i).m_bAlpha = true;
			}
		}

		// The badge is always drawn; when nothing is ready, it is placed 3000 pixels right of its
		// tab, out of view, instead of being skipped.
		if (puzzleInfo.getInstance.IsWholeQuestComplete())
			imgAchiveAlarm[0].draw(nImageXpos[2] + 94, nImageYpos[2] + 16);
		else
			imgAchiveAlarm[0].draw(nImageXpos[2] + 3000, nImageYpos[2] + 16);

		if (TrophyInfo.getInstance.IsWholeTrophyComplete())
			imgAchiveAlarm[1].draw(nImageXpos[3] + 94, nImageYpos[3] + 16);
		else
			imgAchiveAlarm[1].draw(nImageXpos[3] + 3000, nImageYpos[3] + 16);

		// Popup results are polled once per frame, after the children have painted.
		base.onPaint();

		procBtnNotification();
	}

	/// <summary>
	/// The panel gets the first chance at a press; a press it consumes never reaches the scene's
	/// buttons.
	/// </summary>
	public override bool onPressed(int px, int py)
	{
		if (rewardPanel != null)
			if (rewardPanel.onPressed(px, py))
				return true;

		return base.onPressed(px, py);
	}

	public override bool onDragged(int px, int py)
	{
		if (rewardPanel != null)
			if (rewardPanel.onDragged(px, py))
				return true;

		return base.onDragged(px, py);
	}

	/// <summary>
	/// A release the panel consumes ends here. If a row's get button was hit, so that
	/// getAchieveButtonIndex is 0 or more, a question popup is opened first. Otherwise the tab
	/// rectangles are checked and the release is passed on to the children.
	/// </summary>
	public override bool onReleased(int px, int py)
	{
		if (rewardPanel != null)
		{
			if (rewardPanel.onReleased(px, py))
			{
				if (DataInfo.getInstance.getAchieveButtonIndex() >= 0)
				{
					if (nSelectSubMenu == 0)
					{
						var nIndex = DataInfo.getInstance.getAchieveButtonIndex();
						// The level is read before it is raised, so the popup names match the
						// quest being claimed.
						var nLevel = AchievementInfo.getInstance.pAchievement[DataInfo.getInstance.getAchieveButtonIndex()].getLevel();
						var DF_MAX_POPUP_NAMELENGTH = 18;
						// In Korean, the popup name is left-padded with spaces up to 18
						// characters. A name of 11 characters gets 7 spaces; a name longer than 18
						// gets none, because the loop count is negative.
						var nPopupNameIndex = DF_MAX_POPUP_NAMELENGTH - def.getQuestPopupName2(nIndex, nLevel).Length;

						if (Locale.isKorea())
						{
							DataInfo.strFontNameClear();

							for (var i = 0; i < nPopupNameIndex; ++i)
								DataInfo.strFontNameBuilder.Append(" ");

							DataInfo.strFontNameBuilder.Append(def.getQuestPopupName2(nIndex, nLevel));
						}
						else
						{
							// In other languages, padding depends on title length: 10 spaces for
							// exactly 6 characters, 8 for 7 or more, and 12 for shorter titles.
							if (def.getQuestName(nIndex, nLevel).Length == 6)
							{
								DataInfo.strFontNameClear();
								DataInfo.strFontNameBuilder.Append("          ").Append(def.getQuestPopupName(nIndex, nLevel));
							}
							else if (def.getQuestName(nIndex, nLevel).Length >= 7)
							{
								DataInfo.strFontNameClear();
								DataInfo.strFontNameBuilder.Append("        ").Append(def.getQuestPopupName(nIndex, nLevel));
							}
							else
							{
								DataInfo.strFontNameClear();
								DataInfo.strFontNameBuilder.Append("            ").Append(def.getQuestPopupName(nIndex, nLevel));
							}
						}

						DataInfo.strFontNameBuilder.Append("\n       ").Append(def.getString(defText.Type.PUZZLE_ACHIEVEMENT_FIRST));
						DataInfo.strFontNameBuilder.Append(def.getString(defText.Type.PUZZLE_ACHIEVEMENT_LAST)).Append("\n");
						
						// strRData holds the popup message and strRData2 the reward line, which is
						// the piece count 1 followed by the stone amount.
						MainApp.getInstance.strRData[0] = DataInfo.strFontNameBuilder.ToString();

						DataInfo.strFontNameClear();
						DataInfo.strFontNameBuilder.Append("1      ").Append(AchievementInfo.getInstance.pAchievement[nIndex].getRewardStone());
						MainApp.getInstance.strRData2[0] = DataInfo.strFontNameBuilder.ToString();

						// The second argument, 300, is the nScene value that procBtnNotification
						// handles as a confirmed quest claim.
						MainApp.getInstance.LoadQuestion(600, 300);
					}
					else
					{
						var nIndex = DataInfo.getInstance.getAchieveButtonIndex();
						// Trophy popups take their first argument from the row: index 3 gives 3*10
						// + 700 = 730. The 500 is the nScene value that procBtnNotification
						// handles as a confirmed trophy claim.
						MainApp.getInstance.nScene = 1;
						MainApp.getInstance.strRData2[0] = def.getString(defText.Type.TROPY_GAIN);
						MainApp.getInstance.strRData[0] = string.Empty;
						nIndex *= 10;
						nIndex += 700;
						MainApp.getInstance.LoadQuestion(nIndex, 500);
					}
				}

				return true;
			}
		}

		// Tab headers are 140 by 55 rectangles with exclusive edges, at (590, 54) and (790, 54). A
		// release at (600, 60) selects tab 0, while one exactly at x 590 selects nothing.
		// Re-selecting the current tab leaves the panel untouched.
		if (px > nImageXpos[2] && px < nImageXpos[2] + 140 && py > nImageYpos[2] && py < nImageYpos[2] + 55)
		{
			if (nSelectSubMenu != 0)
			{
				nSelectSubMenu = 0;
				ChangeTap();
			}
		}
		else if (px > nImageXpos[3] && px < nImageXpos[3] + 140 && py > nImageYpos[3] && py < nImageYpos[3] + 55)
		{
			if (nSelectSubMenu != 1)
			{
				nSelectSubMenu = 1;
				ChangeTap();
			}
		}

		// Tab releases still fall through to the children.
		return base.onReleased(px, py);
	}

	// Popup
	private void procBtnNotification()
	{
		// Polls MainApp.nScene each frame for popup results and resets it to 1 once a result is
		// handled, so each result is acted on once.
		switch (MainApp.getInstance.nScene)
		{
			case 300:
				{
					MainApp.getInstance.nScene = 1;
					// The level and piece are read before IncrementLevel, so the granted piece
					// belongs to the level just finished.
					var nAchiveIndex = DataInfo.getInstance.getAchieveButtonIndex();
					var nLevel = AchievementInfo.getInstance.pAchievement[nAchiveIndex].getLevel();
					var nPiece = AchievementInfo.getInstance.pAchievement[nAchiveIndex].getPiece();

					// Grants the stone reward as cash, clears the completion flag, advances the
					// level and marks the piece owned. It then refreshes the two texts these
					// changes affect.
					DataInfo.getInstance.addCash(AchievementInfo.getInstance.pAchievement[nAchiveIndex].getRewardStone());
					UpdateCashText();

					AchievementInfo.getInstance.pAchievement[DataInfo.getInstance.getAchieveButtonIndex()].setComplete(false);
					AchievementInfo.getInstance.pAchievement[DataInfo.getInstance.getAchieveButtonIndex()].IncrementLevel();
					puzzleInfo.getInstance.setPuzzle(nPiece, true);
					UpdatePuzzleCountText();

					// Quests 3, 4 and 6 reset their counters after a claim, so progress on the
					// next level starts from zero; the other quests keep counting.
					if (nAchiveIndex == 3)
					{
						puzzleInfo.getInstance.InitGoblinUnitCreate();
						MainApp.getInstance.UpdateQuestCount();
					}
					else if (nAchiveIndex == 4)
					{
						puzzleInfo.getInstance.InitThunderBolt();
						MainApp.getInstance.UpdateQuestCount();
					}
					else if (nAchiveIndex == 6)
					{
						puzzleInfo.getInstance.InitUnitCreateCount();
						MainApp.getInstance.UpdateQuestCount();
					}

					// State is saved before the list is released and any follow-up popup is
					// queued.
					MainApp.getInstance.saveConfiguration();
					MainApp.getInstance.saveGameData();

					// Drops the cached row texts and the panel so the next paint rebuilds the list
					// at the new level. The button index is cleared so that onReleased sees no
					// pending row.
					rewardRelease();
					DataInfo.getInstance.InitAchieveButtonIndex();
					MainApp.getInstance.UpdatePuzzleInfo();
					MainApp.getInstance.UpdateQuestInfo();

					// Claiming the 30th piece queues a second popup, whose result code 310 grants
					// the 100 cash shown in the completion text.
					if (puzzleInfo.getInstance.getPuzzleCount() == 30)
					{
						DataInfo.strFontNameClear();
						DataInfo.strFontNameBuilder.Append("                     ").Append(def.getString(defText.Type.PUZZLE_ACHIEVEMENT_COMPLETE1));
						DataInfo.strFontNameBuilder.Append("\n                     ").Append(def.getString(defText.Type.PUZZLE_ACHIEVEMENT_COMPLETE2)).Append("\n\n");
						MainApp.getInstance.strRData[0] = DataInfo.strFontNameBuilder.ToString();
						MainApp.getInstance.strRData2[0] = "100";

						MainApp.getInstance.LoadQuestion(610, 310);
					}

					// Clearing nNotificationID stops the forwarding step at the end from
					// overwriting nScene.
					nNotificationID = -1;
				}
				break;
			case 500:
				{
					MainApp.getInstance.nScene = 1;
					var nIndex = DataInfo.getInstance.getAchieveButtonIndex();

					// The row index is cast to the trophy type and marked earned with state 2.
					TrophyInfo.getInstance.setComplete((def.NETQUEST_TYPE)nIndex, 2);

					MainApp.getInstance.saveGameData();

					// TrophyRelease followed by ChangeTap frees the list and reloads the grid, so
					// the earned trophy image appears on the next paint.
					TrophyRelease();
					ChangeTap();
					DataInfo.getInstance.InitAchieveButtonIndex();
					MainApp.getInstance.UpdateNetQuestInfo();
					nNotificationID = -1;
				}
				break;
			case 310:
				{
					MainApp.getInstance.nScene = 1;
					// Grants the fixed 100 cash bonus shown in pPuzzleCompleteText and saves.
					DataInfo.getInstance.addCash(100L);
					UpdateCashText();
					MainApp.getInstance.saveConfiguration();
					MainApp.getInstance.saveGameData();
				}
				break;
		}

		// Any pending button notification is handed to MainApp.nScene once and then cleared.
		if (nNotificationID < 0)
			return;

		MainApp.getInstance.nScene = nNotificationID;
		nNotificationID = -1;
	}

	public const int MAX_REWARD = 10;
	public const int MAX_TROPHY = 9;
	public const int DF_REWARD_YGAP = 140;

	/// <summary>
	/// The trophy grid has three columns 160 pixels apart, at x 70, 230 and 390, and three rows at
	/// y 150, 300 and 450. Entry i is in column i % 3 and row i / 3.
	/// </summary>
	public int[] nTrophyXpos = { 70, 230, 390, 70, 230, 390, 70, 230, 390 };
	public int[] nTrophyYpos = { 150, 150, 150, 300, 300, 300, 450, 450, 450 };

	public Image2D topbar;
	/// <summary>
	/// Length of the last raw rate text built. It is shared across rows and both windows, and it
	/// decides the rate text's x shift.
	/// </summary>
	public int nTempLength;

	/// <summary>
	/// Only entries 2 to 4 are read here: entry 2 places the back button and the button beside it,
	/// and entries 3 and 4 place the two tab icons.
	/// </summary>
	public int[] nMainMenuXpos = { 470, 856, 950, 646, 846 };
	public int[] nMainMenuYpos = { 30, 30, 18, 74, 70 };

	/// <summary>
	/// Offset added to the hidden tab's box; prepare sets it to 2000.
	/// </summary>
	public int nAddXpos;

	public Image2D[] puzzleimg = new Image2D[30];
	public Image2D puzzle_box;
	public Image2D[] trophyimg = new Image2D[9];
	public Image2D trophy_box;
	public Image2D[,] gageimg = new Image2D[2, 12];

	public Image2D[] puzzle_info = new Image2D[2];
	public Image2D[] puzzle_info_icon = new Image2D[2];

	/// <summary>
	/// Index 0 is the left box origin and index 1 the right box that holds the scrolling panel.
	/// Indexes 2 and 3 are the tab headers, which are also used for tab hit tests and badges.
	/// </summary>
	public int[] nImageXpos = { 20, 520, 590, 790 };
	public int[] nImageYpos = { 70, 70, 54, 54 };

	/// <summary>
	/// New-item badges, one for each of the two tabs.
	/// </summary>
	public Image2D[] imgAchiveAlarm = new Image2D[2];

	public Image2D cashIcon;
	public Image2D puzzleIcon;

	public int[] nPuzzleXpos = { 88, 198, 288, 88, 166, 322, 88, 166, 322 };
	public int[] nPuzzleYpos = { 186, 186, 186, 252, 275, 252, 374, 350, 350 };

	public MSFont pCashText;
	public MSFont pElroroText;
	public MSFont pPuzzleCountText;
	public MSFont pPuzzleCompleteText;

	public int GAGE_STRAT_XPOS = 710;
	public int GAGE_START_YPOS = 102;
	public int GAGE_DISTANCE = 40;

	/// <summary>
	/// 0 for the quest tab and 1 for the trophy tab; every change must be followed by ChangeTap.
	/// </summary>
	public int nSelectSubMenu;

	protected MSFont fontMultyGameRate;

	/// <summary>
	/// One panel serves both tabs. It is null between ChangeTap, rewardRelease or TrophyRelease and
	/// the next paint.
	/// </summary>
	public ClippingPanel rewardPanel;

	/// <summary>
	/// Per-row text caches for the ten quest rows, built lazily by rewardWnd and freed by
	/// rewardRelease.
	/// </summary>
	protected MSFont[] fontSubject = new MSFont[10];
	protected MSFont[] fontContent = new MSFont[10];
	protected MSFont[] fontRate = new MSFont[10];
	protected MSFont[] fontRewardPuzzle = new MSFont[10];
	protected MSFont[] fontRewardStone = new MSFont[10];

	protected MSFont[] fontTrophyContent = new MSFont[9];


	public int k;
}
