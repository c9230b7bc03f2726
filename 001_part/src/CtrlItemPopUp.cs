/*
 * Runs the item-setting popup, where the player equips up to three of five item kinds by dragging
 * icons between an owned-items row and an equip box. prepare() builds the art, fonts, hit
 * rectangles and close button. onPaint() draws the popup through drawItemList() every frame.
 * onPressed, onDragged and onReleased share the press point, drag offset and drag indexes to move
 * an item into or out of the equip box. Equipping and disarming are left to DataInfo, and
 * addItemBtn() is then called again so the counts and description are refreshed.
 */
using UnityEngine;

public class CtrlItemPopUp : CtrlScene
{
    /*
     *  타이틀
     */
    //  -- 변수선언
    public Image2D popup_bg;
    public Image2D popup_title;
    public Image2D imgItemBox;
    public int nXpos;
    public int nYpos;
    /// <summary>
    /// Entries 0–4 are the five owned-item slots, spaced 100 apart from 274, which getIconIndex
    /// reproduces through nStartBoxXpos and nBoxDistance; entries 5 and 6 are not slots but the
    /// anchor points of the two description texts.
    /// </summary>
    private int[] nItemBtnXpos = { 274, 374, 474, 574, 674, 510, 510 };
    private int[] nItemBtnYpos = { 324, 324, 324, 324, 324, 404, 434 };
    /// <summary>
    /// The three equip slots. The slot number picks one of these positions, while the item index
    /// from getEquipItem picks which picture is drawn there.
    /// </summary>
    private int[] nEquipItemXpos = { 374, 474, 574 };
    private int[] nEquipItemYpos = { 222, 222, 222 };
    /// <summary>
    /// Indexes 0–4 hold each item's "_1" picture and 5–9 its "_0" picture; drawItemList shows one
    /// of each pair in the slot depending on whether the item is equipped.
    /// </summary>
    public Image2D[] imgItem = new Image2D[10];
    public Image2D[] imgEquipItem = new Image2D[5];
    public MSFont IconDescriptText;
    public MSFont IconDescriptText2;
    public Image2D ItemCursor;
    public string text;
    /// <summary>
    /// -1 means nothing is selected: no cursor frame is drawn and the first description is moved
    /// 3000 down. Otherwise it is 0–4 and is used directly as an index into nItemBtnXpos.
    /// </summary>
    public int m_nItemCursor;

    // 현재 스킬의 트리정보
    public int nStartBoxXpos;
    public int nStartBoxYpos;
    public int nItemWidth;
    public int nItemHeight;
    /// <summary>
    /// Covers exactly the area where imgItemBox is drawn in onPaint, so a press or release there
    /// counts as the equip box.
    /// </summary>
    public RECT pMyEquikSkillRect = new RECT();
    public RECT pMyHaveSkillRect = new RECT();
    public int nBoxDistance = 100;

    //스킬트리에서 스킬을 Equip으로 Drag&Drop
    public bool m_bEquipItemDrag;
    /// <summary>
    /// Equip slot 0–2 under the last press, -1 when none; m_bEquipItemDrag only turns true once
    /// onDragged sees this set.
    /// </summary>
    public int m_nEquipItemDragIndex;
    public bool m_bSkillTreeDrag;    //스킬트리드래그중일때true
    public int m_nSkillTreeDragIndex;    //드래그중인스킬
    /// <summary>
    /// Offset from the press point, shared by both kinds of drag. Example: pressed at (300,330) and
    /// now at (350,300) gives (50,-30), which drawItemList adds to the dragged icon and its count.
    /// </summary>
    public int m_nDragIconAddXpos;    //드래그따라다니는 위치
    public int m_nDragIconAddYpos;
    public int m_nPressXpos;    //눌렀을때위치
    public int m_nPressYpos;

    // --함수선언
    public override void prepare()
    {
        setBounds(0, 0, GameManager.ASW, GameManager.ASH);
        nStartBoxXpos = nItemBtnXpos[0];
        nStartBoxYpos = nItemBtnYpos[0];

        m_nItemCursor = -1;
        popup_bg = new Image2D(4, "back", true);
        popup_bg.setZ(-0.1f);
        popup_title = new Image2D(4, "Item_setting", true);
        popup_title.setZ(-0.2f);
        imgItemBox = new Image2D(38, "back_slot", false);
        imgItemBox.setZ(-0.2f);

        // Centres the popup: with cx 640 and a background 800 wide, nXpos is 240.
        nXpos = (int)(GameManager.cx - popup_bg.getWidth() / 2);
        nYpos = (int)(GameManager.cy - popup_bg.getHeight() / 2);

        // Both description fonts start from entry 6. Only IconDescriptText is later rewritten for
        // the selected item; IconDescriptText2 keeps this text.
        text = def.getSkillItemDescription2(6);
        // These null checks depend on release() nulling the fonts, so that a later prepare()
        // builds them again.
        if (IconDescriptText == null)
        {
            IconDescriptText = new MSFont(text);
            IconDescriptText.setScale(new Vector2(1.4f, 1.4f));
            IconDescriptText.setColor(0xffffffff);
        }

        if (IconDescriptText2 == null)
        {
            IconDescriptText2 = new MSFont(text);
            IconDescriptText2.setScale(new Vector2(1.4f, 1.4f));
            IconDescriptText2.setColor(0xffffffff);
        }

        addItemBtn();

        ItemCursor = new Image2D(30, "Item_cursor", false);
        ItemCursor.setZ(-0.15f);

        //합성스킬드래그멤버들
        m_nDragIconAddXpos = 0;
        m_nDragIconAddYpos = 0;
        m_nPressXpos = 0;
        m_nPressYpos = 0;
        m_bSkillTreeDrag = false;
        m_nSkillTreeDragIndex = -1;

        m_bEquipItemDrag = false;
        m_nEquipItemDragIndex = -1;

        pMyEquikSkillRect.x = nXpos + 130;
        pMyEquikSkillRect.y = nYpos + 80;
        pMyEquikSkillRect.w = (int)imgItemBox.getWidth();
        pMyEquikSkillRect.h = (int)imgItemBox.getHeight();

        // addItemBtn() has to run before this check, because it creates the item pictures that
        // nItemWidth and nItemHeight are measured from.
        if (imgItem[0] != null)
        {
            nItemWidth = (int)imgItem[0].getWidth();
            nItemHeight = (int)imgItem[0].getHeight();

            pMyHaveSkillRect.x = nItemBtnXpos[0];
            pMyHaveSkillRect.y = nItemBtnYpos[0];
            // Spans from the left edge of slot 0 to the right edge of slot 4: with items 80 wide,
            // 80 + 674 - 274 = 480.
            pMyHaveSkillRect.w = nItemWidth + nItemBtnXpos[4] - nItemBtnXpos[0];
            pMyHaveSkillRect.h = nItemHeight;
        }

        DataInfo.getInstance.ArrageEquipItem();

        // The close button carries notify id 999. procBtnNotification passes any non-negative
        // nNotificationID on as the next scene.
        CtrlButton btnX = new CtrlButton(740, 140, new Image2D(39, "x", false));
        btnX.setNotify(new CtrlNotify(this, 999)); btnX.setZ(-0.2f);
        addChild(btnX);

    }

    /// <summary>
    /// Maps an x coordinate to equip slot 0–2 using strict bounds, so slot edges and the gaps
    /// between slots give -1. y is not tested because onPressed has already checked the equip
    /// rectangle.
    /// </summary>
    public int getIconIndex2(int px)
    {
        int idx = -1;

        for (int i = 0; i < 3; i++)
        {
            if (px > nEquipItemXpos[i] && px < nEquipItemXpos[i] + nItemWidth)
            {
                return i;
            }
        }

        return idx;
    }

    /// <summary>
    /// Same strict test for the five owned slots. Example: with nItemWidth 80, px 400 falls in 374
    /// &lt; 400 &lt; 454 and gives 1, while px 460 lies in the gap and gives -1.
    /// </summary>
    public int getIconIndex(int px)
    {
        int idx = -1;

        for (int i = 0; i < 5; i++)
        {
            if (px > nStartBoxXpos + nBoxDistance * i &&
                px < nStartBoxXpos + nBoxDistance * i + nItemWidth)
            {
                return i;
            }
        }

        return idx;
    }


    /// <summary>
    /// Refreshes equip data through DataInfo before anything else. Pictures are created only for
    /// empty array entries, so calls made after equipping or disarming only update the data and the
    /// description text.
    /// </summary>
    public void addItemBtn()
    {
        DataInfo.getInstance.ArrageEquipItem();
        DataInfo.getInstance.CalCulateEquip();

        for (int i = 0; i < 5; ++i)
        {
            if (imgItem[i] == null)
            {
                // The name builder is shared through DataInfo, so it is cleared before each
                // "Item{i}_1" or "Item{i}_0" name is built.
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("Item").Append(i).Append("_1");

                imgItem[i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
                imgItem[i].setZ(-0.2f);
            }

            if (imgItem[i + 5] == null)
            {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("Item").Append(i).Append("_0");
                imgItem[i + 5] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
                imgItem[i + 5].setZ(-0.2f);
            }

            if (imgEquipItem[i] == null)
            {
                DataInfo.strImageNameClear();
                DataInfo.strImageNameBuilder.Append("Item").Append(i).Append("_1");
                imgEquipItem[i] = new Image2D(30, DataInfo.strImageNameBuilder.ToString(), false);
                imgEquipItem[i].setZ(-1.0f);
            }
        }

        if (m_nItemCursor >= 0)
        {
            text = def.getSkillItemDescription2(m_nItemCursor);

            if (IconDescriptText != null)
            {
                IconDescriptText.setString(text);
            }
        }
    }

    public void changeDescription()
    {
        if (m_nItemCursor >= 0)
        {
            text = def.getSkillItemDescription2(m_nItemCursor);

            if (IconDescriptText != null)
            {
                IconDescriptText.setString(text);
            }
        }
    }

    //소멸자
    public override void release()
    {
        // Releases everything prepare() and addItemBtn() created and nulls each field, so their
        // null checks rebuild the resources on the next prepare().
        if (ItemCursor != null) { ItemCursor.destroy(); }
        ItemCursor = null;

        if (IconDescriptText != null)
        {
            IconDescriptText.destroy();
        }
        IconDescriptText = null;

        if (IconDescriptText2 != null)
        {
            IconDescriptText2.destroy();
        }
        IconDescriptText2 = null;

        for (int i = 0; i < 5; i++)
        {
            // Number displays 8/0–4 show the owned counts and 8/5–9 the equip-box counts, matching
            // the indexes drawItemList draws with.
            DataInfo.getInstance.destroyNumber(8, 0 + i);
            DataInfo.getInstance.destroyNumber(8, 5 + i);

            if (imgEquipItem[i] != null) { imgEquipItem[i].destroy(); imgEquipItem[i] = null; }
        }

        for (int i = 0; i < 10; i++)
        {
            if (imgItem[i] != null)
            {
                imgItem[i].destroy();
                imgItem[i] = null;
            }
        }

        if (imgItemBox != null) { imgItemBox.destroy(); imgItemBox = null; }
        if (popup_title != null) { popup_title.destroy(); popup_title = null; }
        if (popup_bg != null) { popup_bg.destroy(); popup_bg = null; }

        // Base cleanup runs only after this class's own images and number displays are gone.
        base.release();
        removeAllChild();
        Graphics2D.release();
    }

    /// <summary>
    /// Draws the owned row, both description texts, the owned counts and the three filled equip
    /// slots.
    /// </summary>
    public void drawItemList()
    {
        for (int i = 0; i < 5; ++i)
        {
            if (DataInfo.getInstance.IsEquipItem(i)){
                if(imgItem[i] != null){
                    // An equipped item's "_1" picture is still drawn, but 2000 to the right of its
                    // slot; its "_0" picture takes the slot below.
                    imgItem[i].draw(nItemBtnXpos[i] + 2000, nItemBtnYpos[i]);
                }
            }else{
                if(imgItem[i] != null){
                    // Only the icon being dragged follows the pointer offset, and its z is set to
                    // -1.0 while it moves.
                    if (m_bSkillTreeDrag && m_nSkillTreeDragIndex == i){
                        imgItem[i].draw(nItemBtnXpos[i] + m_nDragIconAddXpos,
                            nItemBtnYpos[i] + m_nDragIconAddYpos).setZ(-1.0f);
                    }else{
                        imgItem[i].draw(nItemBtnXpos[i], nItemBtnYpos[i]);
                    }
                }
            }
            
            if (DataInfo.getInstance.IsEquipItem(i)){
                if(imgItem[i + 5] != null){
                    imgItem[i + 5].draw(nItemBtnXpos[i], nItemBtnYpos[i]);
                }
            }else{
                if(imgItem[i + 5] != null){
                    imgItem[i + 5].draw(nItemBtnXpos[i] + 2000, nItemBtnYpos[i]);
                }
            }
        }

        if (IconDescriptText != null)
        {
            if (m_nItemCursor == -1)
            {
                // With no selection, the description is drawn 3000 below its anchor rather than
                // skipped.
                IconDescriptText.drawStringZ(nItemBtnXpos[5], nItemBtnYpos[5] + 3000,
                    exPlane.Anchor.TopCenter, -1.0f);
            }
            else
            {
                IconDescriptText.drawStringZ(nItemBtnXpos[5], nItemBtnYpos[5]
                    , exPlane.Anchor.TopCenter, -1.0f);
            }
        }

        if (IconDescriptText2 != null)
        {
            IconDescriptText2.drawStringZ(nItemBtnXpos[6], nItemBtnYpos[6]
                , exPlane.Anchor.TopCenter, -1.0f);
        }

        // Owned counts sit 70 right and 56 down from each slot, anchored top-right. A count
        // follows the drag only when its item is being dragged and is not already equipped.
        for (int i = 0; i < 5; i++)
        { 
            if (m_bSkillTreeDrag && m_nSkillTreeDragIndex == i)
            {
                if (!DataInfo.getInstance.IsEquipItem(i))
                {
                    DataInfo.getInstance.getNumber(8, 0 + i).draw(DataInfo.getInstance.getHaveItem(i),
                        nItemBtnXpos[i] + 70 + m_nDragIconAddXpos, nItemBtnYpos[i] + 56 + m_nDragIconAddYpos, -2.0f, exPlane.Anchor.TopRight);
                }
                else
                {
                    DataInfo.getInstance.getNumber(8, 0 + i).draw(DataInfo.getInstance.getHaveItem(i),
                        nItemBtnXpos[i] + 70, nItemBtnYpos[i] + 56, -2.0f, exPlane.Anchor.TopRight);
                }
            }
            else
            {
                DataInfo.getInstance.getNumber(8, 0 + i).draw(DataInfo.getInstance.getHaveItem(i),
                    nItemBtnXpos[i] + 70, nItemBtnYpos[i] + 56, -2.0f, exPlane.Anchor.TopRight);
            }
        }

        // Every equip picture and count 8/5–9 is first drawn at slot 0 shifted 2000 right; the
        // loop below then draws the filled slots in place.
        for (int i = 0; i < 5; i++)
        {
            imgEquipItem[i].draw(nEquipItemXpos[0] + 2000, nEquipItemYpos[0]);
            DataInfo.getInstance.getNumber(8, 5 + i).draw(
                DataInfo.getInstance.getHaveItem(i), nEquipItemXpos[0] + 70 + 2000, nEquipItemYpos[0] + 56, -2.0f, exPlane.Anchor.TopRight);
        }

        for (int i = 0; i < 3; i++)
        {
            // A negative item index marks an empty equip slot, which is skipped.
            nEquipIndex = DataInfo.getInstance.getEquipItem(i);

            if (nEquipIndex >= 0)
            {
                if (m_bEquipItemDrag && m_nEquipItemDragIndex == i)
                {
                    imgEquipItem[nEquipIndex].draw(nEquipItemXpos[i] + m_nDragIconAddXpos,
                        nEquipItemYpos[i] + m_nDragIconAddYpos);
                    DataInfo.getInstance.getNumber(8, 5 + i).draw(
                        DataInfo.getInstance.getHaveItem(nEquipIndex), nEquipItemXpos[i] + 70 + m_nDragIconAddXpos,
                        nEquipItemYpos[i] + 56 + m_nDragIconAddYpos, -2.0f, exPlane.Anchor.TopRight);
                }
                else
                {
                    imgEquipItem[nEquipIndex].draw(nEquipItemXpos[i], nEquipItemYpos[i]);

                    DataInfo.getInstance.getNumber(8, 5 + i).draw(
                        DataInfo.getInstance.getHaveItem(nEquipIndex), nEquipItemXpos[i] + 70,
                        nEquipItemYpos[i] + 56, -2.0f, exPlane.Anchor.TopRight);
                }
            }
        }
    }

    /// <summary>
    /// Holds the item index of the equip slot being drawn in the current loop pass.
    /// </summary>
    public int nEquipIndex;

    /// <summary>
    /// The popup art is drawn first, then the cursor and base drawing. The scene change in
    /// procBtnNotification comes last, after the frame has been drawn.
    /// </summary>
    public override void onPaint()
    {
        popup_bg.draw(nXpos, nYpos);
        popup_title.draw(420, 150);
        imgItemBox.draw(nXpos + 130, nYpos + 80);
        drawItemList();

        if (m_nItemCursor >= 0)
        {
            // The cursor frame sits 2 up and 2 left of the selected slot.
            ItemCursor.draw(nItemBtnXpos[m_nItemCursor] - 2, nItemBtnYpos[m_nItemCursor] - 2);
        }

        base.onPaint();

        procBtnNotification();

    }

    /// <summary>
    /// Splits the equip box into three equal columns. Example: with w 300, a px 250 right of the
    /// box edge gives 250 / 100 = 2. Points slightly left of the edge also give 0, because integer
    /// division truncates toward zero.
    /// </summary>
    public int getSkillListIndex(int px)
    {
        px -= pMyEquikSkillRect.x;
        int ret = px / (pMyEquikSkillRect.w / 3);

        return ret;
    }

    /// <summary>
    /// A press only records which icon might be dragged. The drag flags stay false until onDragged
    /// runs.
    /// </summary>
    public override bool onPressed(int px, int py)
    {
        if (pMyHaveSkillRect.isBound(px, py))
        {
            int idx = getIconIndex(px);

            if (idx >= 0)
            {
                // Selecting an owned item moves the cursor and rewrites the first description at
                // once, even if no drag follows.
                m_nItemCursor = idx;
                // 선택아이템 개별 정보 출력 
                changeDescription();

                //합성스킬드래그용
                m_nPressXpos = px;
                m_nPressYpos = py;
                m_nSkillTreeDragIndex = idx;
            }
        }
        else if (pMyEquikSkillRect.isBound(px, py))
        {
            int idx = getIconIndex2(px);

            if (idx >= 0)
            {
                //합성스킬드래그용
                m_nPressXpos = px;
                m_nPressYpos = py;
                m_nEquipItemDragIndex = idx;
            }
        }

        return base.onPressed(px, py);
    }

    /// <summary>
    /// Any movement after a press on an icon starts that icon's drag and tracks its offset from the
    /// press point.
    /// </summary>
    public override bool onDragged(int px, int py)
    {
        //합성스킬,추가 스킬액션 슬롯으로 드래깅
        if (m_nSkillTreeDragIndex >= 0)
        {
            m_bSkillTreeDrag = true;
            m_nDragIconAddXpos = px - m_nPressXpos;
            m_nDragIconAddYpos = py - m_nPressYpos;
        }

        if (m_nEquipItemDragIndex >= 0)
        {
            m_bEquipItemDrag = true;
            m_nDragIconAddXpos = px - m_nPressXpos;
            m_nDragIconAddYpos = py - m_nPressYpos;
        }

        return base.onDragged(px, py);
    }

    /// <summary>
    /// Commits the drag that is active and then clears all drag state, so the next press starts
    /// fresh.
    /// </summary>
    public override bool onReleased(int px, int py)
    {
        //합성스킬드래그용
        if (m_bSkillTreeDrag)
        {
            if (pMyEquikSkillRect.isBound(px, py))
            {
                // Dropping an owned item inside the equip box equips it; addItemBtn() then
                // rearranges the equip data and updates the text.
                DataInfo.getInstance.setEquipItem(m_nSkillTreeDragIndex);
                addItemBtn();
            }

            m_bSkillTreeDrag = false;

            m_nSkillTreeDragIndex = -1;
            m_nDragIconAddXpos = 0;
            m_nDragIconAddYpos = 0;
            m_nPressXpos = 0;
            m_nPressYpos = 0;
        }
        else if (m_bEquipItemDrag)
        {
            if (!pMyEquikSkillRect.isBound(px, py))
            {
                // The equip slot is converted to its item index before disarming, because
                // setDisarmItem receives the item rather than the slot.
                int idx = DataInfo.getInstance.getEquipItem(m_nEquipItemDragIndex);
                DataInfo.getInstance.setDisarmItem(idx);
                DataInfo.getInstance.ArrageEquipItem();
                addItemBtn();
            }

            m_bEquipItemDrag = false;

            m_nEquipItemDragIndex = -1;
            m_nDragIconAddXpos = 0;
            m_nDragIconAddYpos = 0;
            m_nPressXpos = 0;
            m_nPressYpos = 0;
        }

        return base.onReleased(px, py);
    }

    // 미리정의된 나가기 이벤트를 처리.
    private void procBtnNotification()
    {
        // A negative id means no pending request. Otherwise the id becomes MainApp's scene and is
        // reset to -1, so it is used only once.
        if (nNotificationID < 0)
        {
            return;
        }

        MainApp.getInstance.nScene = nNotificationID;
        nNotificationID = -1;
    }
}
