using UnityEngine;

/// <summary>
/// Single-player world map (state 55): the 65 stages of stageset_com0 in a 13 x 5 grid. A tap on an
/// open stage selects it and opens the stage deck (56). The back button sends 999, the skill
/// button 110 and the refill 120 to gameWorldMap. After a win, the scene script named by
/// DataInfo.idxWorldmapScript runs once, a frame at a time, and then a player signed in to
/// Facebook is offered to post the clear.
/// </summary>
public class CtrlWorldMap : CtrlScene
{
	public const int MAX_STAGE = 65;
	public const int COLS = 13;
	/// <summary>
	/// The button of stage n has notify id and CTRL_ID STAGE_BTN + n.
	/// </summary>
	public const int STAGE_BTN = 2000;

	/// <summary>
	/// Friends' progress, filled and sorted by MainApp.parseFacebookInfo, which writes into the
	/// entries and needs them to exist.
	/// </summary>
	public static RankData[] facebookList = new RankData[100];
	public static RankData facebookTemp;
	public static bool bShowRank = false;

	public EventScript script;
	public Image2D topbar;
	public MSFont pCashText, pElroroText;
	public MSFont[] stageName = new MSFont[MAX_STAGE];

	static CtrlWorldMap()
	{
		for (int i = 0; i < facebookList.Length; i++)
			facebookList[i] = new RankData();
	}

	public override void prepare()
	{
		removeAllChild();
		setBounds(0, 0, GameManager.ASW, GameManager.ASH);
		Ctrl.theSoundMgr.playBG(1);

		topbar = new Image2D(1, "bar", false);
		pCashText = new MSFont(DataInfo.getInstance.getCash().ToString());
		pCashText.setScale(new Vector2(2f, 2f));
		pCashText.setColor(0xffffffff);
		pElroroText = new MSFont(DataInfo.getInstance.getElroro().ToString());
		pElroroText.setScale(new Vector2(2f, 2f));
		pElroroText.setColor(0xffffffff);

		CtrlButton btn = new CtrlButton(310, 14, new Image2D(39, "refill", false));
		btn.setNotify(new CtrlNotify(this, 120));
		addChild(btn);
		btn = new CtrlButton(760, 6, new Image2D(23, "bt_skill", true));
		btn.setNotify(new CtrlNotify(this, 110));
		addChild(btn);
		btn = new CtrlButton(950, 6, new Image2D(39, "back_btn", false));
		btn.setNotify(new CtrlNotify(this, 999));
		addChild(btn);

		for (int i = 0; i < MAX_STAGE; i++)
			setStage(i);

		if (DataInfo.getInstance.idxWorldmapScript > 0)
			script = new EventScript(this, DataInfo.getInstance.idxWorldmapScript);
	}

	int stageX(int n) { return 20 + n % COLS * 76; }
	int stageY(int n) { return 90 + n / COLS * 100; }

	/// <summary>
	/// (Re)builds stage n's button from stageClearValue[0, n]: stage_lock (-1), stage_endless (an
	/// endless stage, its best wave or score after the name) or stage_star0..3.
	/// </summary>
	void setStage(int n)
	{
		if (getChildByID(STAGE_BTN + n) != null)
			removeChild(getChildByID(STAGE_BTN + n));

		int v = DataInfo.getInstance.stageClearValue[0, n];
		string name = def.getStageName(n);
		string img = "stage_lock";
		if (v >= 0)
		{
			// getStageIndex gives gameType << 8 | isUnlimit; endless stages keep their best there.
			int idx = Stage.getStageIndex(n, true);
			if (idx >> 8 > 0 && (idx & 255) == 1)
			{
				img = "stage_endless";
				if (v > 0)
					name = name + " " + v;
			}
			else
				img = "stage_star" + v;
		}

		CtrlButton btn = new CtrlButton(stageX(n), stageY(n), 70, 70, new Image2D(32, img, false));
		btn.setNotify(new CtrlNotify(this, STAGE_BTN + n), STAGE_BTN + n);
		addChild(btn);

		if (stageName[n] == null)
		{
			stageName[n] = new MSFont(name);
			stageName[n].setScale(new Vector2(1.2f, 1.2f));
			stageName[n].setColor(0xffffffff);
		}
		else
			stageName[n].setString(name);
	}

	/// <summary>
	/// The script's "stage n" record: stage n pops up on the map, opened if it was locked, and
	/// the opening is saved here and on the server.
	/// </summary>
	public void addPopPiece(int idx)
	{
		if (DataInfo.getInstance.stageClearValue[0, idx] < 0)
		{
			DataInfo.getInstance.stageClearValue[0, idx] = 0;
			MainApp.getInstance.saveGameData();
			MainApp.getInstance.UpdateStage();
		}
		setStage(idx);
	}

	public override void release()
	{
		if (script != null) { script.release(); script = null; }
		if (topbar != null) { topbar.destroy(); topbar = null; }
		if (pCashText != null) { pCashText.destroy(); pCashText = null; }
		if (pElroroText != null) { pElroroText.destroy(); pElroroText = null; }
		for (int i = 0; i < MAX_STAGE; i++)
		{
			if (stageName[i] != null) { stageName[i].destroy(); stageName[i] = null; }
		}
		base.release();
		removeAllChild();
		Graphics2D.release();
	}

	public override void onPaint()
	{
		topbar.draw(4, 0);
		pCashText.drawNumCommaString(550, 28, exPlane.Anchor.MidCenter);
		pElroroText.drawNumCommaString(202, 28, exPlane.Anchor.MidCenter);
		for (int i = 0; i < MAX_STAGE; i++)
			stageName[i].drawString(stageX(i) + 35, stageY(i) + 72, exPlane.Anchor.TopCenter);

		if (script != null)
		{
			if (script.control())
			{
				// Done: the script does not run again on the next visit.
				script.release();
				script = null;
				// Back from a won stage: a player signed in to Facebook is offered to post it (897).
				if (TStoreInAppManager.Instance.FB_IsLogin())
				{
					PacketSyncInfo.getInstance.setPreStage(DataInfo.getInstance.idxWorldmapScript - 1);
					MainApp.getInstance.nScene = 897;
				}
				DataInfo.getInstance.idxWorldmapScript = 0;
			}
			else
				script.draw();
		}

		base.onPaint();
		procBtnNotification();
	}

	/// <summary>
	/// Stage buttons are handled here (locked stages, and all of them while the script runs, do
	/// nothing); every other id becomes MainApp.nScene.
	/// </summary>
	private void procBtnNotification()
	{
		if (nNotificationID < 0)
			return;

		int id = nNotificationID;
		nNotificationID = -1;
		if (id < STAGE_BTN)
		{
			MainApp.getInstance.nScene = id;
			return;
		}
		if (script != null || DataInfo.getInstance.stageClearValue[0, id - STAGE_BTN] < 0)
			return;

		DataInfo.getInstance.selStage = id - STAGE_BTN;
		MainApp.getInstance.setBackGroundImage(32, "loading_bg").draw().setZ(150f);
		MainApp.getInstance.callState(56, true);
		MainApp.getInstance.ctrlWorldMap = null;
	}
}
