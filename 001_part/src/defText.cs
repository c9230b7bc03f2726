/*
 * Holds the game's fixed text and a few number tables in Korean, English and Japanese, as public
 * static arrays on a class with no behavior of its own. The nested Type enum names the general
 * messages, and its values, counting up from 0, are the positions of those messages in txtRscKO,
 * txtRscEN and txtRscJA, whose trailing comments name the member each entry belongs to. Most other
 * tables come as KO/EN/JA sets of the same length and order, so one index reaches the same quest,
 * trophy, stage, character, item or skill item in any language. nQuest and txtCharacterPrice line
 * up by index with their text tables, and many message entries are fragments meant to be joined
 * around a name or number. No lookup or language choice happens here; any read outside a table's
 * bounds throws IndexOutOfRangeException at the caller.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

public class defText
{
    /// <summary>
    /// Only NONE sets a value, so the rest count up from it without gaps: QUIT is 0 and
    /// OPTION_AD_TEXT is 134. Inserting a member anywhere renumbers every member after it, so each
    /// txtRsc table needs a string inserted at the same position, or all later messages shift by
    /// one slot and show the wrong text.
    /// </summary>
    public enum Type
    {

        /// <summary>
        /// With -1, NONE sits outside the 0-based range, so no txtRsc table has an entry for it;
        /// used as an array index it throws IndexOutOfRangeException, so it has to be caught before
        /// any lookup.
        /// </summary>
        NONE = -1,
        /// <summary>
        /// QUIT gets 0 because it follows NONE = -1, and it matches the first entry of each txtRsc
        /// table, the question asked before the game exits.
        /// </summary>
        QUIT,

        /// <summary>
        /// COIN is 1 and SEED is 2, but their texts are two currency names (KO 마나스톤 and 씨앗, EN
        /// Elroro and Gold), so go by those strings and not by the member names when picking one.
        /// </summary>
        COIN,
        SEED,
        /// <summary>
        /// EA (3) is a counter word placed after a number: 개 in KO, 個 in JA, and a single space in
        /// EN, which has none, so in English "5" + EA gives "5 ".
        /// </summary>
        EA,

        /// <summary>
        /// RECEIVE_RANK is 4. NORANK (5) is the label shown in place of a rank.
        /// </summary>
        RECEIVE_RANK,
        NORANK,
        /// <summary>
        /// WIN (6) and LOSS (7) begin right after a name: in EN "Player" + "'s win!" gives
        /// "Player's win!", and in KO the string starts with 님의, a suffix that attaches to the name
        /// before it.
        /// </summary>
        WIN,
        LOSS,

        /// <summary>
        /// ID_INPUT is 8. ID_CAN_INPUT (9) only states a limit of 7 characters in its text; nothing
        /// in this class checks a length.
        /// </summary>
        ID_INPUT,
        ID_CAN_INPUT,
        PICTURE_SELECT_ERROR,
        /// <summary>
        /// ID_NOT_INPUT_ERROR (11) pads its KO and JA text with leading spaces and line breaks to
        /// center it, so edits to these strings change how the dialog lays out.
        /// </summary>
        ID_NOT_INPUT_ERROR,

        /// <summary>
        /// SPADE_NOT_IN_SHOP (12) asks whether to buy more of the currency, while SPADE_NOT_IN (14)
        /// has the same first lines without the question.
        /// </summary>
        SPADE_NOT_IN_SHOP,

        /// <summary>
        /// DLG_MATCH is 13, the text shown while an opponent is being searched for.
        /// </summary>
        DLG_MATCH,
        SPADE_NOT_IN,
        REMATCH_WAITING,
        /// <summary>
        /// REMATCH_RECEIVE (16) starts right after the opponent's name (EN " asked for a rematch.")
        /// and ends in two line breaks that leave room below the question.
        /// </summary>
        REMATCH_RECEIVE,
        OTHER_DISCONNECT,
        OTHER_DISCONNECT_LOSE,
        NETWORK_NOT_CONNECT,
        GAME_WATING,
        NETWORK_GAME_LIMIT,
        /// <summary>
        /// REMATCH_RECEIVE_COUNT (22) starts with the unit of a number that comes before it (KO 초,
        /// EN "sec") and ends with ")", so text before it supplies the seconds and the opening
        /// bracket.
        /// </summary>
        REMATCH_RECEIVE_COUNT,

        /// <summary>
        /// DATA_INITIAL (23) is the confirmation text for wiping all saved progress.
        /// GAMEIN_SPADE_NOT is 24.
        /// </summary>
        DATA_INITIAL,
        GAMEIN_SPADE_NOT,
        /// <summary>
        /// In KO, INAPP_PURCHASE (25) ends with 현금 and INAPP_PURCHASE1 (26) with 원이 결제됩니다, so the
        /// text reads as count + 25 + price + 26, such as "100" + "개를 충전하시겠습니까?\n    현금" + "1000" +
        /// "원이 결제됩니다.".
        /// </summary>
        INAPP_PURCHASE,

        INAPP_PURCHASE1,
        INAPP_PURCHASE2,
        /// <summary>
        /// ID_CHANGE_INFO (28) names a cost of 10 in its KO and JA text, while the EN entry only
        /// asks "Are you sure?".
        /// </summary>
        ID_CHANGE_INFO,
        INFO_AGREE,

        /// <summary>
        /// INFO_RANK_KOREA_TEXT (30) is the label before a time left, and 31 to 33 are the day,
        /// hour and minute units that follow each number: EN "D", "H", "M", KO 일, 시간, 분, so "2" +
        /// "D" + "5" + "H" reads "2D5H".
        /// </summary>
        INFO_RANK_KOREA_TEXT,
        INFO_RANK_REMIND_DAY,
        INFO_RANK_REMIND_HOUR,
        INFO_RANK_REMIND_MINUTE,
        /// <summary>
        /// INFO_RANK_INFOMATION (34) is a notice of several lines that starts with a line break.
        /// </summary>
        INFO_RANK_INFOMATION,
        /// <summary>
        /// INFO_TAP_COININFO1 (35) and INFO_TAP_COININFO2 (36) wrap a count: KO "마나스톤이 " + "5" + "개
        /// 늘었습니다." The trailing space in the first half keeps the number apart from the word.
        /// </summary>
        INFO_TAP_COININFO1,
        INFO_TAP_COININFO2,
        /// <summary>
        /// WIN_MARK (37) and LOSE_MARK (38) start with a space so they can follow a count directly:
        /// "3" + " WIN" gives "3 WIN".
        /// </summary>
        WIN_MARK,
        LOSE_MARK,

        /// <summary>
        /// FB_LOGIN through FB_DESCRIPTION take values 39 to 49. FB_WITHOUT (42) is an empty string
        /// in the JA table, which still holds its slot so the entries after it keep their
        /// positions.
        /// </summary>
        FB_LOGIN,
        FB_LOGIN_FAILED,
        FB_NODATA,
        FB_WITHOUT,
        FB_REWARD,
        FB_APPNAME,
        /// <summary>
        /// The caption parts 45 to 48 frame a name and a stage or level: KO name + "님이" + stage +
        /// "를 클리어 하였습니다!", or name + "님이 대전에서" + level + "레벨이 되었습니다!".
        /// </summary>
        FB_CAPTION_FIRST_STAGE,
        FB_CAPTION_FIRST_LEVEL,
        FB_CAPTION_LAST_STAGE,
        FB_CAPTION_LAST_LEVEL,
        FB_DESCRIPTION,

        /// <summary>
        /// SKILL_NO_EQUIP (50) tells the player to equip a skill and says they will be moved to
        /// skill research. SKILL_NO_EQUIP_SINGLE (67) has the same first lines without that
        /// sentence.
        /// </summary>
        SKILL_NO_EQUIP,
        GAME_DROP,
        TUTORIAL_MODE,

        /// <summary>
        /// PUZZLE_ACHIEVEMENT_FIRST to _SECONDS_2 (53 to 56) are pieces of a reward notice. In KO,
        /// "외 " + "2" + "개의 " reads as "and 2 more", a count that goes between the two pieces.
        /// </summary>
        PUZZLE_ACHIEVEMENT_FIRST,
        PUZZLE_ACHIEVEMENT_LAST,
        PUZZLE_ACHIEVEMENT_SECONDS_1,
        PUZZLE_ACHIEVEMENT_SECONDS_2,

        /// <summary>
        /// REWARD_ACHIEVEMENT_FIRST to _LAST (57 to 59) frame an RP value: KO "    RP " + "1000" +
        /// "을 달성하여\n" + "다음 보상이 지급되었습니다.\n\n".
        /// </summary>
        REWARD_ACHIEVEMENT_FIRST,
        REWARD_ACHIEVEMENT_CONTENT,
        REWARD_ACHIEVEMENT_LAST,

        /// <summary>
        /// RANKING_ACHIEVEMENT_CONTENT_1 and _2 (61, 62) wrap last week's rank: KO "    지난주 최종순위 "
        /// + "3" + "위를 달성하여\n", with 60 as the heading line and 63 as the closing line.
        /// </summary>
        RANKING_ACHIEVEMENT_FIRST,
        RANKING_ACHIEVEMENT_CONTENT_1,
        RANKING_ACHIEVEMENT_CONTENT_2,
        RANKING_ACHIEVEMENT_LAST,

        /// <summary>
        /// KEY_NOT is 64. CASH_NOT_GO_SHOP (65) is about the mana stone currency, and
        /// MANASTOEN_NOT_GO_SHOP (66) is about gold in all three tables, whatever the names
        /// suggest.
        /// </summary>
        KEY_NOT ,
        CASH_NOT_GO_SHOP,
        MANASTOEN_NOT_GO_SHOP,

        SKILL_NO_EQUIP_SINGLE,

        /// <summary>
        /// CHARACTER_BUY1 (68) and CHARACTER_BUY1_1 (69) are currency labels padded with spaces.
        /// CHARACTER_BUY2 (70) ends with an apostrophe and CHARACTER_BUY3 (71) starts with one, so
        /// a name placed between them is quoted: EN " will be used.\nDo you want to purchase\n'" +
        /// "Castle" + "'?\n\n".
        /// </summary>
        CHARACTER_BUY1,
        CHARACTER_BUY1_1,
        CHARACTER_BUY2,
        CHARACTER_BUY3,
        /// <summary>
        /// CHARACTER_HP (72) is a label ending in ": ", followed by the HP number.
        /// </summary>
        CHARACTER_HP,

        /// <summary>
        /// PUZZLE_COMPLETE_TEXT (73) is a title. 74 and 75 frame the reward: KO "퍼즐 완성 보상을" +
        /// reward + "   받았습니다.".
        /// </summary>
        PUZZLE_COMPLETE_TEXT,
        PUZZLE_ACHIEVEMENT_COMPLETE1,
        PUZZLE_ACHIEVEMENT_COMPLETE2,

        /// <summary>
        /// SLOT_BUY is 76. LOCK_RELEASE_TEXT_1 and _2 (77, 78) follow a name: KO name + "의 레벨이 2가"
        /// + "되면 잠금이 해제됩니다.". LOCK_RELEASE_INIT_TEXT (79) names the stage condition.
        /// </summary>
        SLOT_BUY,
        LOCK_RELEASE_TEXT_1,
        LOCK_RELEASE_TEXT_2,
        LOCK_RELEASE_INIT_TEXT,
        /// <summary>
        /// RANK_VISIBLE (80) is a rank suffix (KO 등, EN "Rank"), and SKILL_DRAG_INFO (81) is the
        /// hint about dragging skill icons.
        /// </summary>
        RANK_VISIBLE,
        SKILL_DRAG_INFO,
        /// <summary>
        /// RANKING_RECORD, RANKING_WIN and RANKING_LOSS (82 to 84) each follow a count and end in a
        /// space: KO "10" + "전 " + "6" + "승 " + "4" + "패 " gives "10전 6승 4패 ", and EN gives "10R 6W
        /// 4L ".
        /// </summary>
        RANKING_RECORD,
        RANKING_WIN,
        RANKING_LOSS,

        URL_CS,

        /// <summary>
        /// SKILL_INIT (86) states a cost of 10 and a full gold refund in its text. MULTI_PLAY_BONUS
        /// (87) and APPSTORE_REVIEW (88) also put their amounts straight into the strings.
        /// </summary>
        SKILL_INIT,
        MULTI_PLAY_BONUS,
        APPSTORE_REVIEW,
        /// <summary>
        /// FACEBOOK_POPUP_CONTENT1 (89) is a greeting, and CONTENT2 (90) follows a stage name (EN
        /// name + " is completed!...").
        /// </summary>
        FACEBOOK_POPUP_CONTENT1,
        FACEBOOK_POPUP_CONTENT2,
        
        /// <summary>
        /// LOCK_RELEASE_TEXT_EXCEPTION (91) is a joiner between two names (KO "과,", EN ","), used
        /// where more than one condition is listed.
        /// </summary>
        LOCK_RELEASE_TEXT_EXCEPTION,
        FACEBOOK_DATA_RECEIVE,
        TROPY_GAIN, // 트로피 획득

        /// <summary>
        /// NO_ENTER_ROOM_RP is 94 and its _SUBJECT is 95. NEW_VERSION_DOWN and its subject are 96
        /// and 97.
        /// </summary>
        NO_ENTER_ROOM_RP, // RP점수 제한으로 입장하실수 없습니다.
        NO_ENTER_ROOM_RP_SUBJECT,
        NEW_VERSION_DOWN, // 새로운 버젼을 받으셔야 합니다.
        NEW_VERSION_DOWN_SUBJECT, // 업데이트.
        GAME_ADS_TIP, // 금액과 상관 없이 마나스톤을 한번이라도 구매하면 게임 내 광고가 삭제 됩니다.
        /// <summary>
        /// SKILL_STAGE_LIMIT1, LIMIT2 and SKILL_STAGE_LAST (99 to 101) frame a stage name. EN
        /// "Clear the (" + stage + ") stage" + "and open the lock" uses all three, while KO and JA
        /// hold "" at 100 because their wording has nothing after the stage name. The empty slot
        /// keeps later indexes in place.
        /// </summary>
        SKILL_STAGE_LIMIT1,
        SKILL_STAGE_LIMIT2,
        SKILL_STAGE_LAST,
        /// <summary>
        /// LOCK_RELEASE_INIT_TEXT2 (102) is the level-1 form of LOCK_RELEASE_TEXT_1 and also
        /// follows a name.
        /// </summary>
        LOCK_RELEASE_INIT_TEXT2,
        MAIL_SUBJECT, // 메일.
        /// <summary>
        /// MAIL_CONTENT (104) states the limit of 50 kept messages only as text.
        /// </summary>
        MAIL_CONTENT, // 우편은 최대 50개까지 보관되며 초과 시 오래된 우편부터 삭제됩니다.
        LOGIN_ACCOUNT_INFO, // 로그인 및 데이터 연동
        LANGUAGE_INFO, // 언어 설정
        RANK_COMMON_INFO, // 순위
        MY_COMMON_INFO, // 내 정보
        MY_ITEM_INFO, // 아이템
        /// <summary>
        /// MULTY_DECK_MYINFO (110) has the same KO, EN and JA text as MY_COMMON_INFO (108), but a
        /// separate slot, so each can be changed on its own.
        /// </summary>
        MULTY_DECK_MYINFO, // 내 정보
        MULTY_DECK_MYSKILL,// 내 스킬
        MULTY_DECK_BONUS, // 대전 보너스
        MULTY_DECK_ROOM, // 방 설정
        MULTY_DECK_ITEM, // 아이템
        /// <summary>
        /// MULTY_DECK_DESCRIPTION (115) describes the gold stake rule in text only. RANK_FONT_TEXT
        /// is 116.
        /// </summary>
        MULTY_DECK_DESCRIPTION, // 골드를 얻습니다.
        RANK_FONT_TEXT, // 등수.
        /// <summary>
        /// The invitation messages take values 117 to 120. 118 and 119 begin right after a name (KO
        /// 님이...).
        /// </summary>
        GOOGLE_PLUS_INVITED, // 수락.
        GOOGLE_PLUS_INVITATION_DECLINED, // 거절.
        GOOGLE_PLUS_INVITING, // 대결.
        GOOGLE_PLUS_INVITED_NO_ROOM, // 없습니다.
        ATTENDANCE_SUBJECT, // 출석 선물.
        /// <summary>
        /// ATTENDANCE_CONTENT_1 to _3 (122 to 124) frame a day count and a reward. KO reads days +
        /// "일 연속 출석 선물로 " + reward + "개를 받았습니다!" and leaves 124 empty, while EN spreads the
        /// sentence over all three, ending with "consecutive days!".
        /// </summary>
        ATTENDANCE_CONTENT_1, // 일 연속 출석 선물로
        ATTENDANCE_CONTENT_2, // 개를 받았습니다!
        ATTENDANCE_CONTENT_3,
        MULTY_START_LIMIT_TEXT, // 멀티대전은 싱글 5 스테이지 클리어후부터 가능합니다.
        COPY_APPSTORE_RINK, // 복사되었습니다.
        /// <summary>
        /// MY_INSTALL_TEXT (127) has the reward amount fixed in the string, while
        /// FRIEND_INSTALL_TEXT (128) has a "{0}" placeholder. string.Format(text, 50) replaces it
        /// with "50", and text shown without formatting displays the braces.
        /// </summary>
        MY_INSTALL_TEXT,

        FRIEND_INSTALL_TEXT,
        GAME_URL_COPY_TEXT,

        /// <summary>
        /// ELRORO_CASH_CHANGE_TEXT (130) states the 5000-gold-for-10 exchange only as text.
        /// AD_VIDEO_REWARD (131) states 50 gold in the same way.
        /// </summary>
        ELRORO_CASH_CHANGE_TEXT,

        AD_VIDEO_REWARD,
        VIDEO_NOT_AD,
        SHOW_VIDEO_NO_CHECK,
        /// <summary>
        /// OPTION_AD_TEXT, at 134, is the last member. A member added after it needs a 136th entry
        /// at the end of each txtRsc table.
        /// </summary>
        OPTION_AD_TEXT,
    };

    /// <summary>
    /// Every field here is static, so nothing needs an instance; this constructor has no work to
    /// do.
    /// </summary>
    public defText()
    {
    }

    /// <summary>
    /// 10 quests (rows) by 3 tiers (columns), the tiers shown as Ⅰ, Ⅱ and Ⅲ in the name tables.
    /// Each number matches the count written in the same cell of the txtQuestDescripte tables:
    /// nQuest[1,2] = 5000 beside "Winning a multi 5000 times.", nQuest[9,1] = 10000 beside "Collect
    /// 10000 gold.". A target changed here is not updated in the descriptions, so edit both
    /// together. GetLength(0) is 10 and GetLength(1) is 3.
    /// </summary>
    public static int[,] nQuest = {
        {3,10,30},
        {50,500,5000},
        {3,10,20},
        {1000,1000,1000},
        {500,500,500},
        {100,1000,10000},
        {5,6,7},
        {10,100,1000},
        {100,1000,10000},
        {500,10000,100000},
    };
    /// <summary>
    /// 9 trophy descriptions, indices 0 to 8, each with \n breaks for a narrow box. The EN and JA
    /// tables use the same order, so index 8 is the 1000-games trophy in all three.
    /// </summary>
    public static string[] txtTrophyDescripteKO = new string[] {
        "멀티 대전에서\n40초 이내 승리",
        "멀티 대전에서 남은 HP가\n10 이하일 때 승리",
        "멀티 대전에서 남은 시간이\n10초 이하일 때 승리",
        "멀티 대전에서 적색, 녹색,\n청색 스톤을 모두 사용하여 승리",
        "멀티 대전의 한 게임에서\n마법으로 적 50마리 이상 처치",
        "멀티 대전의 한 게임에서\n소환한 유닛 5마리 이하로 승리",
        "멀티 대전의 한 게임에서\n유닛으로 적 80마리 이상 처치",
        "멀티 대전에서\n유닛을 소환하지 않고 승리",
        "멀티 대전 1000회 진행"

    };
    /// <summary>
    /// English form of the 9 trophy descriptions, in the same index order as the KO table. Its
    /// entries have more \n breaks than KO, so they take more lines on screen.
    /// </summary>
    public static string[] txtTrophyDescripteEN = new string[] {
        "Win a game in 40 seconds\nat Multi player",
        "Win a game while\n10 HP or less\nat Multi player",
        "Win a game while\n10 seconds left or less\nat Multi player",
        "Win a game using Red,\nGreen and Blue stones\nat Multi player",
        "Kill 50 enemy's units or more\nusing magic skill in a game\nat Multi player",
        "Win a game using\n5 units or less\nat Multi player",
        "Kill 80 enemy's units or more\nusing summon skill in a game\nat Multi player",
        "Win a game using\nno summon skill\nat Multi player",
        "Play 1000 Multi Player"

    };
     /// <summary>
     /// Japanese form of the 9 trophy descriptions, with index i describing the same trophy as
     /// txtTrophyDescripteKO[i].
     /// </summary>
     public static string[] txtTrophyDescripteJA = new string[] {
        "マルチ対戦で40秒\n以内に勝利",
        "マルチ対戦で残り体力が\n10以下の時の勝利",
        "マルチ対戦で残り時間が\n10秒以下のときの勝利",
        "マルチ対戦で赤、緑、青の\nストーンをすべて使用して勝利",
        "マルチ対戦したゲームの中で\n魔法で敵を50匹以上キル",
        "マルチ対戦で召喚\nユニットが5匹以下に勝利",
        "マルチ対戦したゲームの\n中でユニットで敵80匹以上キル",
        "マルチ対戦でユニットを\n召喚せずに勝利",
        "マルチ対戦1000回進行"

    };     
    /// <summary>
    /// Indexed [quest, tier] like nQuest: row 0 is attendance streaks, row 3 summons a different
    /// unit per tier, and row 9 collects gold. The numbers in the text are written into the strings
    /// and not built from nQuest.
    /// </summary>
    public static string[,] txtQuestDescripteKO = new string[,] {
        {
            "3일 연속 출석.",
            "10일 연속 출석.",
            "30일 연속 출석.",
        },
        {
            "멀티에서 50회 승리하기.",
            "멀티에서 500회 승리하기.",
            "멀티에서 5000회 승리하기.",
        },
        {
            "멀티에서 연속 3회 승리하기.",
            "멀티에서 연속 10회 승리하기.",
            "멀티에서 연속 20회 승리하기.",
        },
        {
            "코볼트민병대 1000마리 소환하기.",
            "코볼트병사 1000마리 소환하기.",
            "코볼트기사 1000마리 소환하기.",
        },
        {
            "벽 500개 소환하기.",
            "칼날의벽 500개 소환하기.",
            "해머타워 500개 소환하기.",
                },
        {
            "적 유닛 100마리 처단.",
            "적 유닛 1000마리 처단.",
            "적 유닛 10000마리 처단.",
        },
        {
            "한 게임에서 스킬 5종류 사용.",
            "한 게임에서 스킬 6종류 사용.",
            "한 게임에서 스킬 7종류 사용.",
        },
        {
            "멀티에서 적 본진 10회 파괴.",
            "멀티에서 적 본진 100회 파괴.",
            "멀티에서 적 본진 1000회 파괴.",
        },

        {
            "모든 종류의 제단 100개 설치.",
            "모든 종류의 제단 1000개 설치.",
            "모든 종류의 제단 10000개 설치.",
        },
        {
            "500 골드 모으기.",
            "10000 골드 모으기.",
            "100000 골드 모으기.",
        },
    };

    /// <summary>
    /// English descriptions indexed [quest, tier] in the same 10 by 3 layout, e.g. [6,1] is "Use 6
    /// different skills in a game." beside nQuest[6,1] = 6. Some rows start with an extra leading
    /// space inside the C# source, which does not reach the strings.
    /// </summary>
    public static string[,] txtQuestDescripteEN = new string[,] {
        {
             "3 days regular attendance.",
            "10 days regular attendance.",
            "30 days regular attendance.",
        },
        {
            "Winning a multi 50 times.",
            "Winning a multi 500 times.",
            "Winning a multi 5000 times.",
        },
        {
            "3 multi winning streak.",
            "10 multi winning streak.",
            "20 multi winning streak.",
        },
        {
            "Summon 1000 Kobold Militia.",
            "Summon 1000 Kobold Soldiers.",
            "Summon 1000 Kobold Knights.",
        },
        {
            "Summon 500 Walls.",
            "Summon 500 Blade Walls.",
            "Summon 500 Hammer Towers.",
        },
        {
            "Punish 100 enemy's units.",
            "Punish 1000 enemy's units.",
            "Punish 10000 enemy's units.",
        },
        {
            "Use 5 different skills in a game.",
            "Use 6 different skills in a game.",
            "Use 7 different skills in a game.",
        },
        {
             "Destruct 10 castles at multi.",
            "Destruct 100 castles at multi.",
            "Destruct 1000 castles at multi.",
        },

        {
             "Set up various 100 altars.",
            "Set up various 1000 altars.",
            "Set up various 10000 altars.",
        },
        {
             "Collect 500 gold.",
            "Collect 10000 gold.",
            "Collect 100000 gold.",
        },
    };
    /// <summary>
    /// Japanese descriptions in the same 10 by 3 layout as the KO and EN tables and nQuest.
    /// </summary>
    public static string[,] txtQuestDescripteJA = new string[,] {
        {
             "3日連続出席.",
            "10日連続出席.",
            "30日連続出席.",
        },
        {
            "マルチで50回勝利すること.",
            "マルチで500回勝利すること.",
            "マルチで5000回勝利すること.",
        },
        {
             "マルチで連続 3回勝利する.",
            "マルチで連続 10回勝利する.",
            "マルチで連続 20回勝利する.",
        },
        {
            "コボルト民兵隊 1000匹召還する.",
            "コボルト兵士1000匹召還する.",
            "コボルト騎士1000匹に召喚する.",
        },
        {
            "壁 500個召還する.",
            "刃の壁 500個召還する.",
            "ハンマータワー 500個召還する.",
        },
        {
            "敵ユニット100匹処断.",
            "敵ユニット1000匹処断.",
            "敵ユニット10000匹処断.",
        },
        {
            "5つのスキルを使用.",
            "6つのスキルを使用.",
            "7つのスキルを使用.",
        },
        {
             "マルチで敵本陣10回破壊.",
            "マルチで敵本陣100回破壊.",
            "マルチで敵本陣1000回破壊.",
        },

        {
             "すべての種類の祭壇100個設置.",
            "すべての種類の祭壇1000個設置.",
            "すべての種類の祭壇10000個設置.",
        },
        {
             "500 ゴールド集め.",
            "10000ゴールド集め.",
            "100000 ゴールド集め.",
        },
    };

    /// <summary>
    /// Quest names in double quotes with no trailing particle, 10 by 3 like the other quest tables.
    /// Only the Korean set has this second popup form.
    /// </summary>
    public static string[,] txtQuestNamePopup2KO = new string[,] {
        {
            "\"출석Ⅰ\"",
            "\"출석Ⅱ\"",
            "\"출석Ⅲ\"",
        },
        {
            "\"챔피언Ⅰ\"",
            "\"챔피언Ⅱ\"",
            "\"챔피언Ⅲ\"",
        },
        {
            "\"연승Ⅰ\"",
            "\"연승Ⅱ\"",
            "\"연승Ⅲ\"",
        },
        {
            "\"코볼트 민병대\"",
            "\"코볼트 병사\"",
            "\"코볼트 기사\"",
        },
        {
            "\"만리장성Ⅰ\"",
            "\"만리장성Ⅱ\"",
            "\"만리장성Ⅲ\"",
        },
        {
            "\"300Ⅰ\"",
            "\"300Ⅱ\"",
            "\"300Ⅲ\"",
        },
        {
            "\"소환자Ⅰ\"",
            "\"소환자Ⅱ\"",
            "\"소환자Ⅲ\"",
        },
        {
            "\"하드펀처Ⅰ\"",
            "\"하드펀처Ⅱ\"",
            "\"하드펀처Ⅲ\"",
        },
        {
            "\"제갈공명Ⅰ\"",
            "\"제갈공명Ⅱ\"",
            "\"제갈공명Ⅲ\"",
        },
        {
            "\"티끌모아 태산Ⅰ\"",
            "\"티끌모아 태산Ⅱ\"",
            "\"티끌모아 태산Ⅲ\"",
        },
    };
    /// <summary>
    /// The same quoted Korean names with an object particle attached, chosen by how the last
    /// syllable is read: Ⅰ (일) and Ⅲ (삼) end in a consonant and take 을, Ⅱ (이) ends in a vowel and
    /// takes 를, and the kobold names end in vowels and take 를. A renamed quest needs its particle
    /// checked against the new ending.
    /// </summary>
    public static string[,] txtQuestNamePopupKO = new string[,] {
       {
            "\"출석Ⅰ\"을",
            "\"출석Ⅱ\"를",
            "\"출석Ⅲ\"을",
        },
        {
            "\"챔피언Ⅰ\"을",
            "\"챔피언Ⅱ\"를",
            "\"챔피언Ⅲ\"을",
        },
        {
            "\"연승Ⅰ\"을",
            "\"연승Ⅱ\"를",
            "\"연승Ⅲ\"을",
        },
        {
            "\"코볼트 민병대\"를",
            "\"코볼트 병사\"를",
            "\"코볼트 기사\"를",
        },
        {
            "\"만리장성Ⅰ\"을",
            "\"만리장성Ⅱ\"를",
            "\"만리장성Ⅲ\"을",
        },
        {
            "\"300Ⅰ\"을",
            "\"300Ⅱ\"를",
            "\"300Ⅲ\"을",
        },
        {
            "\"소환자Ⅰ\"을",
            "\"소환자Ⅱ\"를",
            "\"소환자Ⅲ\"을",
        },
        {
            "\"하드펀처Ⅰ\"을",
            "\"하드펀처Ⅱ\"를",
            "\"하드펀처Ⅲ\"을",
        },
        {
            "\"제갈공명Ⅰ\"을",
            "\"제갈공명Ⅱ\"를",
            "\"제갈공명Ⅲ\"을",
        },
        {
            "\"티끌모아 태산Ⅰ\"을",
            "\"티끌모아 태산Ⅱ\"를",
            "\"티끌모아 태산Ⅲ\"을",
        },
    };
     /// <summary>
     /// English popup names: the same quoted names as txtQuestNameEN, since English needs no
     /// particle. Row 3 gives each tier a different unit name with its own numeral.
     /// </summary>
     public static string[,] txtQuestNamePopupEN = new string[,] {
         {
            "\"Daily job Ⅰ\"",
            "\"Daily job Ⅱ\"",
            "\"Daily job Ⅲ\"",
        },
        {
            "\"Champion Ⅰ\"",
            "\"Champion Ⅱ\"",
            "\"Champion Ⅲ\"",
        },
        {
            "\"Winning streak Ⅰ\"",
            "\"Winning streak Ⅱ\"",
            "\"Winning streak Ⅲ\"",
        },
        {
            "\"Kobold Militia! Ⅰ\"",
            "\"Kobold Soldiers! Ⅱ\"",
            "\"Kobold Knights! Ⅲ\"",
        },
        {
            "\"The Great Wall Ⅰ\"",
            "\"The Great Wall Ⅱ\"",
            "\"The Great Wall Ⅲ\"",
        },
        {
            "\"300 Ⅰ\"",
            "\"300 Ⅱ\"",
            "\"300 Ⅲ\"",
        },
        {
            "\"Summoner Ⅰ\"",
            "\"Summoner Ⅱ\"",
            "\"Summoner Ⅲ\"",
        },
        {
            "\"Hard Puncher Ⅰ\"",
            "\"Hard Puncher Ⅱ\"",
            "\"Hard Puncher Ⅲ\"",
        },
        {
            "\"Shaman Ⅰ\"",
            "\"Shaman Ⅱ\"",
            "\"Shaman Ⅲ\"",
        },
        {
            "\"Big money Ⅰ\"",
            "\"Big money Ⅱ\"",
            "\"Big money Ⅲ\"",
        },
    };

    /// <summary>
    /// Japanese popup names, without quotes, with the same text as txtQuestNameJA cell for cell.
    /// </summary>
    public static string[,] txtQuestNamePopupJA = new string[,] {
         {
            "出席Ⅰ",
            "出席Ⅱ",
            "出席Ⅲ",
        },
        {
           "チャンピオンⅠ",
            "チャンピオンⅡ",
            "チャンピオンⅢ",
        },
         {
           "連勝Ⅰ",
            "連勝Ⅱ",
            "連勝Ⅲ",
        },
        {
            "コボルト民兵隊",
            "コボルト兵士",
            "コボルト騎士",
        },
        {
            "万里の長城Ⅰ",
            "万里の長城Ⅱ",
            "万里の長城Ⅲ",
        },
        {
            "300Ⅰ",
            "300Ⅱ",
            "300Ⅲ",
        },
        {
            "召喚者Ⅰ",
            "召喚者Ⅱ",
            "召喚者Ⅲ",
        },
        {
            "ハードパンチャーⅠ",
            "ハードパンチャーⅡ",
            "ハードパンチャーⅢ",
        },
        {
            "諸葛孔明Ⅰ",
            "諸葛孔明Ⅱ",
            "諸葛孔明Ⅲ",
        },
        {
            "塵集めて泰山Ⅰ",
            "塵集めて泰山Ⅱ",
            "塵集めて泰山Ⅲ",
        },
    };
    /// <summary>
    /// Plain Korean quest names, indexed [quest, tier]; the popup tables above wrap these same
    /// names in quotes.
    /// </summary>
    public static string[,] txtQuestNameKO = new string[,] {
        {
            "출석Ⅰ",
            "출석Ⅱ",
            "출석Ⅲ",
        },
        {
            "챔피언Ⅰ",
            "챔피언Ⅱ",
            "챔피언Ⅲ",
        },
        {
            "연승Ⅰ",
            "연승Ⅱ",
            "연승Ⅲ",
        },
        {
            "코볼트 민병대",
            "코볼트 병사",
            "코볼트 기사",
        },
        {
            "만리장성Ⅰ",
            "만리장성Ⅱ",
            "만리장성Ⅲ",
        },
        {
            "300Ⅰ",
            "300Ⅱ",
            "300Ⅲ",
        },
        {
            "소환자Ⅰ",
            "소환자Ⅱ",
            "소환자Ⅲ",
        },
        {
            "하드펀처Ⅰ",
            "하드펀처Ⅱ",
            "하드펀처Ⅲ",
        },
        {
            "제갈공명Ⅰ",
            "제갈공명Ⅱ",
            "제갈공명Ⅲ",
        },
        {
            "티끌모아 태산Ⅰ",
            "티끌모아 태산Ⅱ",
            "티끌모아 태산Ⅲ",
        },
    };

    /// <summary>
    /// Plain English quest names in the same 10 by 3 layout, matching the English popup names
    /// without quotes.
    /// </summary>
    public static string[,] txtQuestNameEN = new string[,] {
        {
            "Daily job Ⅰ",
            "Daily job Ⅱ",
            "Daily job Ⅲ",
        },
        {
            "Champion Ⅰ",
            "Champion Ⅱ",
            "Champion Ⅲ",
        },
        {
            "Winning streak Ⅰ",
            "Winning streak Ⅱ",
            "Winning streak Ⅲ",
        },
        {
            "Kobold Militia! Ⅰ",
            "Kobold Soldiers! Ⅱ",
            "Kobold Knights! Ⅲ",
        },
        {
            "The Great Wall Ⅰ",
            "The Great Wall Ⅱ",
            "The Great Wall Ⅲ",
        },
        {
            "300 Ⅰ",
            "300 Ⅱ",
            "300 Ⅲ",
        },
        {
            "Summoner Ⅰ",
            "Summoner Ⅱ",
            "Summoner Ⅲ",
        },
        {
            "Hard Puncher Ⅰ",
            "Hard Puncher Ⅱ",
            "Hard Puncher Ⅲ",
        },
        {
            "Shaman Ⅰ",
            "Shaman Ⅱ",
            "Shaman Ⅲ",
        },
        {
            "Big money Ⅰ",
            "Big money Ⅱ",
            "Big money Ⅲ",
        },
    };
    /// <summary>
    /// Plain Japanese quest names in the same 10 by 3 layout.
    /// </summary>
    public static string[,] txtQuestNameJA = new string[,] {
         {
            "出席Ⅰ",
            "出席Ⅱ",
            "出席Ⅲ",
        },
        {
            "チャンピオンⅠ",
            "チャンピオンⅡ",
            "チャンピオンⅢ",
        },
         {
           "連勝Ⅰ",
            "連勝Ⅱ",
            "連勝Ⅲ",
        },
        {
            "コボルト民兵隊",
            "コボルト兵士",
            "コボルト騎士",
        },
        {
            "万里の長城Ⅰ",
            "万里の長城Ⅱ",
            "万里の長城Ⅲ",
        },
        {
            "300Ⅰ",
            "300Ⅱ",
            "300Ⅲ",
        },
        {
            "召喚者Ⅰ",
            "召喚者Ⅱ",
            "召喚者Ⅲ",
        },
        {
            "ハードパンチャーⅠ",
            "ハードパンチャーⅡ",
            "ハードパンチャーⅢ",
        },
        {
            "諸葛孔明Ⅰ",
            "諸葛孔明Ⅱ",
            "諸葛孔明Ⅲ",
        },
        {
            "塵集めて泰山Ⅰ",
            "塵集めて泰山Ⅱ",
            "塵集めて泰山Ⅲ",
        },
    };


    /// <summary>
    /// 65 stage names in play order. The list runs in blocks of eight, each ending in a boss, so
    /// indices 7, 15, 23 and so on up to 63 are Boss1 to Boss8, and index 64 is the ending. The
    /// trailing comments give the JA and KO text for each position.
    /// </summary>
    public static string[] txtStageNameEN = new string[] {
        "Stage1",//	ステージ1	스테이지1
        "Stage2",//	ステージ2	스테이지2
        "Stage3",//	ステージ3	스테이지3
        "Stone collecting1",//	ストン集め1	스톤모으기1
        "Stage4",//	ステージ4	스테이지4
        "Stage5",//	ステージ5	스테이지5
        "Stone quiz1",//	ストーンクイズ1	스톤퀴즈1
        "Boss1",//	ボス戦1	보스전1
        "Stage6",//	ステージ6	스테이지6
        "Stage7",//	ステージ7	스테이지7
        "Stage8",//	ステージ8	스테이지8
        "Building cracking1",//	建物部首期1	벽부수기1
        "Stage9",//	ステージ9	스테이지9
        "Stage10",//	ステージ10	스테이지10
        "Time attacks1",//	タイムアタック1	타임어택1
        "Boss2",//	ボス戦2	보스전2
        "Stage11",//	ステージ11	스테이지11
        "Stage12",//	ステージ12	스테이지12
        "Stage13",//	ステージ13	스테이지13
        "Stone quiz2",//	ストーンクイズ2	스톤퀴즈2
        "Stage14",//	ステージ14	스테이지14
        "Stage15",//	ステージ15	스테이지15
        "Stone collecting2",//	ストン集め2	스톤모으기2
        "Boss3",//	ボス戦3	보스전3
        "Stage16",//	ステージ16	스테이지16
        "Stage17",//	ステージ17	스테이지17
        "Stage18",//	ステージ18	스테이지18
        "Time attacks2",//	タイムアタック2	타임어택2
        "Stage19",//	ステージ19	스테이지19
        "Stage20",//	ステージ20	스테이지20
        "Building cracking2",//	建物部首期2	벽부수기2
        "Boss4",//	ボス戦4	보스전4
        "Stage21",//	ステージ21	스테이지21
        "Stage22",//	ステージ22	스테이지22
        "Stage23",//	ステージ23	스테이지23
        "Time attacks3",//	タイムアタック3	타임어택3
        "Stage24",//	ステージ24	스테이지24
        "Stage25",//	ステージ25	스테이지25
        "Building cracking3",//	建物部首期3	벽부수기3
        "Boss5",//	ボス戦5	보스전5
        "Stage26",//	ステージ26	스테이지26
        "Stage27",//	ステージ27	스테이지27
        "Stage28",//	ステージ28	스테이지28
        "Stone collecting3",//	ストン集め3	스톤모으기3
        "Stage29",//	ステージ29	스테이지29
        "Stage30",//	ステージ30	스테이지30
        "Stone quiz3",//	ストーンクイズ3	스톤퀴즈3
        "Boss6",//	ボス戦6	보스전6
        "Stage31",//	ステージ31	스테이지31
        "Stage32",//	ステージ32	스테이지32
        "Stage33",//	ステージ33	스테이지33
        "Time attacks4",//	タイムアタック4	타임어택4
        "Stage34",//	ステージ34	스테이지34
        "Stage35",//	ステージ35	스테이지35
        "Building cracking4",//	建物部首期4	벽부수기4
        "Boss7",//	ボス戦7	보스전7
        "Stage36",//	ステージ36	스테이지36
        "Stage37",//	ステージ37	스테이지37
        "Stage38",//	ステージ38	스테이지38
        "Stone quiz4",//	ストーンクイズ4	스톤퀴즈4
        "Stage39",//	ステージ39	스테이지39
        "Stage40",//	ステージ40	스테이지40
        "Stone collecting4",//	ストン集め4	스톤모으기4
        "Boss8",//	ボス戦8	보스전8
        "Ending"//	엔딩입니다!
    };

    /// <summary>
    /// Japanese stage names at the same 65 positions as the EN table, e.g. index 7 is ボス戦1 and
    /// index 64 is the ending.
    /// </summary>
    public static string[] txtStageNameJA = new string[] {
        "ステージ1", //	Stage1	스테이지1
        "ステージ2",//	Stage2	스테이지2
        "ステージ3",//	Stage3	스테이지3
        "ストン集め1",//	Stone collecting1	스톤모으기1
        "ステージ4",//	Stage4	스테이지4
        "ステージ5",//	Stage5	스테이지5
        "ストーンクイズ1",//	Stone quiz1	스톤퀴즈1
        "ボス戦1",//	Boss1	보스전1
        "ステージ6",//	Stage6	스테이지6
        "ステージ7",//	Stage7	스테이지7
        "ステージ8",//	Stage8	스테이지8
        "建物部首期1",//	Building cracking1	벽부수기1
        "ステージ9",//	Stage9	스테이지9
        "ステージ10",//	Stage10	스테이지10
        "タイムアタック1",//	Time attacks1	타임어택1
        "ボス戦2",//	Boss2	보스전2
        "ステージ11",// 	Stage11	스테이지11
        "ステージ12",//	Stage12	스테이지12
        "ステージ13",//	Stage13	스테이지13
        "ストーンクイズ2",//	Stone quiz2	스톤퀴즈2
        "ステージ14",//	Stage14	스테이지14
        "ステージ15",//	Stage15	스테이지15
        "ストン集め2",//	Stone collecting2	스톤모으기2
        "ボス戦3",//	Boss3	보스전3
        "ステージ16",//	Stage16	스테이지16
        "ステージ17",//	Stage17	스테이지17
        "ステージ18",//	Stage18	스테이지18
        "タイムアタック2",//	Time attacks2	타임어택2
        "ステージ19",//	Stage19	스테이지19
        "ステージ20",//	Stage20	스테이지20
        "建物部首期2",//	Building cracking2	벽부수기2
        "ボス戦4",//	Boss4	보스전4
        "ステージ21",//	Stage21	스테이지21
        "ステージ22",//	Stage22	스테이지22
        "ステージ23",//	Stage23	스테이지23
        "タイムアタック3",//	Time attacks3	타임어택3
        "ステージ24",//	Stage24	스테이지24
        "ステージ25",//	Stage25	스테이지25
        "建物部首期3",//	Building cracking3	벽부수기3
        "ボス戦5",//	Boss5	보스전5
        "ステージ26",//	Stage26	스테이지26
        "ステージ27",//	Stage27	스테이지27
        "ステージ28",//	Stage28	스테이지28
        "ストン集め3",//	Stone collecting3	스톤모으기3
        "ステージ29",//	Stage29	스테이지29
        "ステージ30",//	Stage30	스테이지30
        "ストーンクイズ3",//	Stone quiz3	스톤퀴즈3
        "ボス戦6",//	Boss6	보스전6
        "ステージ31",//	Stage31	스테이지31
        "ステージ32",//	Stage32	스테이지32
        "ステージ33",//	Stage33	스테이지33
        "タイムアタック4",//	Time attacks4	타임어택4
        "ステージ34",//	Stage34	스테이지34
        "ステージ35",//	Stage35	스테이지35
        "建物部首期4",//	Building cracking4	벽부수기4
        "ボス戦7",//	Boss7	보스전7
        "ステージ36",//	Stage36	스테이지36
        "ステージ37",//	Stage37	스테이지37
        "ステージ38",//	Stage38	스테이지38
        "ストーンクイズ4",//	Stone quiz4	스톤퀴즈4
        "ステージ39",//	Stage39	스테이지39
        "ステージ40",//	Stage40	스테이지40
        "ストン集め4",//	Stone collecting4	스톤모으기4
        "ボス戦8",//	Boss8	보스전8
        "エンディングです!"//	Ending	엔딩입니다!
    };

    /// <summary>
    /// Korean stage names at the same 65 positions. The comma after the last entry is allowed by C#
    /// and adds no element.
    /// </summary>
    public static string[] txtStageNameKO = new string[] {
        "스테이지1",//		Stage1
        "스테이지2",//		Stage2
        "스테이지3",//		Stage3
        "스톤모으기1",//		Stone collecting1
        "스테이지4",//		Stage4
        "스테이지5",//		Stage5
        "스톤퀴즈1",//		Stone quiz1
        "보스전1",//		Boss1
        "스테이지6",//		Stage6
        "스테이지7",//		Stage7
        "스테이지8",//		Stage8
        "벽부수기1",//		Building cracking1
        "스테이지9",//		Stage9
        "스테이지10",//		Stage10
        "타임어택1",//		Time attacks1
        "보스전2",//		Boss2
        "스테이지11",//		Stage11
        "스테이지12",//		Stage12
        "스테이지13",//		Stage13
        "스톤퀴즈2",//		Stone quiz2
        "스테이지14",//		Stage14
        "스테이지15",//		Stage15
        "스톤모으기2",//		Stone collecting2
        "보스전3",//		Boss3
        "스테이지16",//		Stage16
        "스테이지17",//		Stage17
        "스테이지18",//		Stage18
        "타임어택2",//		Time attacks2
        "스테이지19",//		Stage19
        "스테이지20",//		Stage20
        "벽부수기2",//		Building cracking2
        "보스전4",//		Boss4
        "스테이지21",//		Stage21
        "스테이지22",//		Stage22
        "스테이지23",//		Stage23
        "타임어택3",//		Time attacks3
        "스테이지24",//		Stage24
        "스테이지25",//		Stage25
        "벽부수기3",//		Building cracking3
        "보스전5",//		Boss5
        "스테이지26",//		Stage26
        "스테이지27",//		Stage27
        "스테이지28",//		Stage28
        "스톤모으기3",//		Stone collecting3
        "스테이지29",//		Stage29
        "스테이지30",//		Stage30
        "스톤퀴즈3",//		Stone quiz3
        "보스전6",//		Boss6
        "스테이지31",//		Stage31
        "스테이지32",//		Stage32
        "스테이지33",//		Stage33
        "타임어택4",//		Time attacks4
        "스테이지34",//		Stage34
        "스테이지35",//		Stage35
        "벽부수기4",//		Building cracking4
        "보스전7",//		Boss7
        "스테이지36",//		Stage36
        "스테이지37",//		Stage37
        "스테이지38",//		Stage38
        "스톤퀴즈4",//		Stone quiz4
        "스테이지39",//		Stage39
        "스테이지40",//		Stage40
        "스톤모으기4",//		Stone collecting4
        "보스전8",//		Boss8
        "엔딩입니다!",
    };

    /// <summary>
    /// 12 character names, one per index shared with txtCharacterPrice and the txtCharacterBuyInfo
    /// tables. Index 0 is the basic castle, index 5 the blue dragon and index 11 the fiery dragon.
    /// </summary>
    public static string[] txtCharacterNameEN = new string[] { "Castle", "Treant", "Ork Decurion", "Skull Pawn", "Octopus", "Blue dragon", "Dark castle", "Big tree", "Ork Centurion", "Skull knight", "Rainbow octopus", "Fiery dragon" };
    /// <summary>
    /// Japanese names at the same 12 positions as txtCharacterNameEN.
    /// </summary>
    public static string[] txtCharacterNameJA = new string[] { "城", "トリオント", "オーク十人隊長", "骸骨兵士", "タコ", "青竜", "魔王城", "大樹", "オーク百人隊長", "骸骨騎士", "虹タコ", "火竜" };
    /// <summary>
    /// Korean names at the same 12 positions.
    /// </summary>
    public static string[] txtCharacterNameKO = new string[] { "성", "트리언트", "오크십인대장", "해골병사", "문어", "청룡", "마왕 성", "세계수", "오크백인대장", "해골 기사", "무지개 문어", "화룡" };

    /// <summary>
    /// 18 values in a flat array. The line breaks group them as 3, 4, 6, 3 and 2 in the source
    /// only, and the index runs straight through them, so index 3 is 20 and index 17 is 40.
    /// </summary>
    public static int[] UpGradeCash = {15, 32, 40,
                                      20, 32, 40, 48,
                                      20, 32, 40, 32, 48, 48,
                                      20, 32, 48,
                                      20, 40};

    /// <summary>
    /// 12 prices, one per character index: index 0 (the basic castle) costs 0, index 5 costs 8000
    /// and index 11 costs 150. The values after index 5 are far smaller than those before it, so
    /// the amount and the character always have to be read together.
    /// </summary>
    public static int[] txtCharacterPrice = {0,2500, 4000, 4000, 4000, 8000,30,50,75, 75, 75, 150};
    /// <summary>
    /// 12 texts by character index. Indices 1 to 5 start a duel with 10 stones of one color or 10
    /// of each of four, and indices 7 to 11 repeat the same colors in the same order with 20, so
    /// index i and i + 6 match except for the amount. Index 6 is the HP character.
    /// </summary>
    public static string[] txtCharacterBuyInfoEN = new string[] {
        "It is a standard\ncharacter.",
        "Start a duel\nto be charged\n10 grey stones.",
        "Start a duel\nto be charged\n10 red stones.",
        "Start a duel\nto be charged\n10 green stones.",
        "Start a duel\nto be charged\n10 blue stones.",
        "Start a duel\nto be charged\n10 each 4 stones.",
        "HP increased\nsharply.",
        "Start a duel\nto be charged\n20 grey stones.",
        "Start a duel\nto be charged\n20 red stones.",
        "Start a duel\nto be charged\n20 green stones.",
        "Start a duel\nto be charged\n20 blue stones.",
        "Start a duel\nto be charged\n20 each 4 stones."
    };
    /// <summary>
    /// Japanese texts at the same 12 character positions, e.g. index 2 starts a duel with 10 red
    /// stones and index 8 with 20.
    /// </summary>
    public static string[] txtCharacterBuyInfoJA = new string[] {
        "基本に与えられる\nキャラクターです.",
        "決闘時無色ストン\n10個が充電された\n状態で始めます.",
        "決闘時赤色ストン\n10個が充電された\n状態で始めます.",
        "決闘時緑色ストン\n10個が充電された\n状態で始めます.",
        "決闘時青色ストン\n10個が充電された\n状態で始めます.",
        "決闘時4色ストン\n10個が充電された\n状態で始めます.",
        "体力が大幅に\n増加します.",
        "決闘時無色ストン\n20個が充電された\n状態で始めます.",
        "決闘時赤色ストン\n20個が充電された\n状態で始めます.",
        "決闘時緑色ストン\n20個が充電された\n状態で始めます.",
        "決闘時青色ストン\n20個が充電された\n状態で始めます.",
        "決闘時4色ストン\n20個が充電された\n状態で始めます.",
    };

    /// <summary>
    /// Korean texts at the same 12 character positions, with \n placed to fit a box three lines
    /// high.
    /// </summary>
    public static string[] txtCharacterBuyInfoKO = new string[] {
        "기본으로 주어지는\n 캐릭터입니다.",
        "결투 시 무색 스톤\n10개가 충전된 상태\n에서 시작 합니다.",
        "결투 시 적색 스톤\n10개가 충전된 상태\n에서 시작 합니다.",
        "결투 시 녹색 스톤\n10개가 충전된 상태\n에서 시작 합니다.",
        "결투 시 청색 스톤\n10개가 충전된 상태\n에서 시작 합니다.",
        "결투 시 4색의 스톤이\n각각 10개씩 충전된\n상태에서 시작 합니다.",
        "체력이 대폭 증가\n합니다.",
        "결투 시 무색 스톤\n20개가 충전된 상태\n에서 시작 합니다.",
        "결투 시 적색 스톤\n20개가 충전된 상태\n에서 시작 합니다.",
        "결투 시 녹색 스톤\n20개가 충전된 상태\n에서 시작 합니다.",
        "결투 시 청색 스톤\n20개가 충전된 상태\n에서 시작 합니다.",
        "결투 시 4색의 스톤이\n각각 20개씩 충전된\n상태에서 시작 합니다."
    };

    /// <summary>
    /// 48 item names. Indices 0 to 6 are the kobolds, walls and towers, 7 to 9 the three passive
    /// upgrades, and after those come groups of five, with the bosses at 40 to 44 and 45 to 47
    /// holding the last two bosses and the ending. txtItemDescriptionKO uses the same positions.
    /// </summary>
    public static string[] txtItemNameKO = new string[] {
        "코볼트민병대",
        "코볼트병사",

        "코볼트기사",
        "벽",
        "칼날의벽",
        "감시타워",
        "해머타워",

        "체력증가",
        "스톤빈도증가",
        "슬롯증가",
        
        "고블린",
        "화염화살",
        "전투의제단",
        "적색스톤제단",
        "고블린전사",

        "오우거",
        "고렘",
        "번개충격",
        "토네이도",
        "운석군",
        
        "엘프",
        "회복",
        "보호의제단",
        "녹색스톤제단",
        "엘프전사",
        
        "엘프기사",
        "불곰",
        "북극곰",
        "와이번",
        "비행제단",

        "스켈톤",
        "광폭",
        "안개의제단",
        "청색스톤제단",
        "스켈톤전사",
        
        "언데드창기사",
        "노움공병",
        "만티코어",
        "축복의 날개",
        "족쇄의제단",
        
        "옳옳옳",
        "뿌웅",
        "붉은발톱",
        "용용이",
        "구구",

        "골렘28호",
        "닥쿠템플러",
        "엔딩"
    };
    /// <summary>
    /// English item names at the same 48 positions; index 13 is the red altar, 23 the green and 33
    /// the blue.
    /// </summary>
    public static string[] txtItemNameEN = new string[] {
        "Kobold Militia",
        "Kobold Soldier",

        "Kobold Knight",
        "Wall",
        "Blade Wall",
        "Observe Tower",
        "Hammer Tower",

        "Increase Hp",
        "Cooldown Reduce",
        "Increase Slot",
        
        "Goblin",
        "Fire Volt",
        "Altar of Combat",
        "Red Altar",
        "Goblin Warrior",

        "Ogre",
        "Golem",
        "Lightning Shock",
        "Tornado",
        "Meteor",
        
        "Elf",
        "Recover",
        "Altar of Protection",
        "Green Altar",
        "Elf Warrior",
        
        "Elf Knight",
        "Firebear",
        "Pola Bear",
        "Wyvern",
        "Altar of Flight",

        "Skeleton",
        "Berserker",
        "Altar of Fog",
        "Blue Altar",
        "Skeleton Warrior",
        
        "Undead Lancer",
        "Gnome",
        "Manticore",
        "Wings of Bless",
        "Altar of Shackles",
        
        "Kobold King",
        "Bboowoong",
        "Red Claw",
        "Yongyong",
        "Kookoo",

        "Golem28",
        "Darkutempler",
        "Ending"
    };

    /// <summary>
    /// Japanese item names at the same 48 positions.
    /// </summary>
    public static string[] txtItemNameJA = new string[] {
        "コボルト民兵隊",
        "コボルト兵士",

        "コボルト騎士",
        "壁",
        "刃の壁",
        "監視タワー",
        "ハンマータワー",

        "体力増加",
        "ストン頻度増加",
        "スロット増加",
        
        "ゴブリン",
        "火炎矢",
        "戦闘の祭壇",
        "赤色ストン祭壇",
        "ゴブリン戦士",

        "人食い鬼",
        "ゴーレム",
        "稲妻衝撃",
        "トルネード",
        "隕石",
        
        "小妖精",
        "回復",
        "保護の祭壇",
        "緑ストン祭壇",
        "小妖精戦士",
        
        "小妖精騎士",
        "ヒグマ",
        "北極グマ",
        "飛竜",
        "飛行の祭壇",

        "スケルトン",
        "狂暴",
        "霧の祭壇",
        "青色ストン祭壇",
        "スケルトン戦士",
        
        "アンデッド槍騎兵",
        "ノーム",
        "マンティコア",
        "祝福の翼",
        "足かせの祭壇",
        
        "オルオルオル",
        "ぶうぶう",
        "赤い爪",
        "ヨンヨンイ",
        "くくと",

        "ゴーレム28号",
        "ダククテンプラー",
        "エンディング"
    };

    /// <summary>
    /// 7 reward labels: the first five match txtSkillItemNameKO and the last two are the two
    /// currencies. Each ends in a space, so a count appended after it stays separate, as in "골드 " +
    /// "50".
    /// </summary>
    public static string[] txtAttendanceCompensationKO = new string[] { "무색 스톤 충전 ", "적색 스톤 충전 ", "녹색 스톤 충전 ", "청색 스톤 충전 ", "쿨타임 초기화 ", "골드 ", "마나스톤 " };
    /// <summary>
    /// 5 equippable item names: charges for four stone colors and a cooldown reset, at the same
    /// indices as the first five attendance labels.
    /// </summary>
    public static string[] txtSkillItemNameKO = new string[] { "무색 스톤 충전", "적색 스톤 충전", "녹색 스톤 충전", "청색 스톤 충전", "쿨타임 초기화" };//장착 아이템

    /// <summary>
    /// English reward labels at the same 7 positions; the trailing space separates a count put
    /// after them.
    /// </summary>
    public static string[] txtAttendanceCompensationEN = new string[] { "Grey stones ", "Red stones ", "Green stones ", "Blue stone ", "Initializing ", "Gold ", "Elroro " };
    /// <summary>
    /// English item names at the same 5 positions, without the trailing space.
    /// </summary>
    public static string[] txtSkillItemNameEN = new string[] { "Grey stones", "Red stones", "Green stones", "Blue stone", "Initializing" };//장착 아이템

    /// <summary>
    /// Japanese reward labels, 7 entries with trailing spaces.
    /// </summary>
    public static string[] txtAttendanceCompensationJA = new string[] { "無色ストン充電 ", "赤色ストン充電 ", "緑色ストン充電 ", "青色ストン充電 ", "タイム初期化 ", "ゴールド ", "マナストーン " };
    /// <summary>
    /// Japanese item names, 5 entries.
    /// </summary>
    public static string[] txtSkillItemNameJA = new string[] { "無色ストン充電", "赤色ストン充電", "緑色ストン充電", "青色ストン充電", "タイム初期化" };

    /// <summary>
    /// 6 entries: indices 0 to 4 describe the five items in txtSkillItemNameKO, and index 5 is a
    /// general hint about equipping up to 3. '/' divides each text into pieces where other tables
    /// use \n; C# gives '/' no special meaning, so whatever shows these strings has to handle it.
    /// </summary>
    public static string[] txtSkillItemDescriptionKO = new string[] { 
        "무색스톤/10개를 즉시/충전합니다.", 
        "적색스톤/10개를 즉시/충전합니다.", 
        "녹색스톤/10개를 즉시/충전합니다.", 
        "청색스톤/10개를 즉시/충전합니다.",
        "모든/스킬 쿨타임을/초기화 합니다.", //장착 아이템 설명
        "아이템을 터치하여 장착및/ 해제할 수 있습니다. 최대/3개 까지 장착이 가능합니다."
    };//장착 아이템 설명

    /// <summary>
    /// English short descriptions at the same 6 positions, with '/' marking the pieces.
    /// </summary>
    public static string[] txtSkillItemDescriptionEN = new string[] { 
        "Charge 10/grey stones/right away.", 
        "Charge 10/red stones/right away.", 
        "Charge 10/green stones/right away.", 
        "Charge 10/blue stones/right away.", 
        "Initialize/all skill/cool time.",
        "You can equip and/release by touching the item./You can equip up to 3."//장착 아이템 설명
    };//장착 아이템 설명

    /// <summary>
    /// Japanese short descriptions at the same 6 positions.
    /// </summary>
    public static string[] txtSkillItemDescriptionJA = new string[] { 
        "無色ストン/10個を直ちに/充電します.", 
        "赤色ストン/10個を直ちに/充電します.", 
        "緑色ストン/10個を直ちに/充電します.", 
        "青色ストン/10個を直ちに/充電します.",
        "すべてのスキル/クールタイムを/初期化します.",
        "アイテムをタッチして/装着及び解除することができます./最大3個まで装着が可能です."
    };//장착 아이템 설명   

    /// <summary>
    /// 8 entries: the five item descriptions written without '/' breaks, then three hints at 5
    /// (touch to equip, up to 3), 6 (drag to equip) and 7 (touch to buy). Index 7 still contains
    /// one '/'.
    /// </summary>
    public static string[] txtSkillItemDescription2KO = new string[] { 
        "무색스톤 10개를 즉시 충전합니다.",
        "적색스톤 10개를 즉시 충전합니다.",
        "녹색스톤 10개를 즉시 충전합니다.",
        "청색스톤 10개를 즉시 충전합니다.",
        "모든 스킬 쿨타임을 초기화 합니다.", //장착 아이템 설명
        "아이템을 터치하여 장착 및 해제할 수 있습니다. 최대 3개 까지 장착이 가능합니다.",
        "아이템을 드래그하여 장착 및 해제할 수 있습니다.",
        "아이템을 터치하여 바로/ 구매 할 수 있습니다.",
    };//장착 아이템 설명

    /// <summary>
    /// English long descriptions at the same 8 positions.
    /// </summary>
    public static string[] txtSkillItemDescription2EN = new string[] { 
        "Charge 10 grey stones right away.", 
        "Charge 10 red stones right away.", 
        "Charge 10 green stones right away.", 
        "Charge 10 blue stones right away.", 
        "Initialize all skill cool time.",
        "You can equip and release by touching the item. You can equip up to 3.",
        "You can equip and release by dragging the item.",
        "You can purchase by/touching the item."
    };//장착 아이템 설명

    /// <summary>
    /// Japanese long descriptions at the same 8 positions.
    /// </summary>
    public static string[] txtSkillItemDescription2JA = new string[] { 
        "無色ストン10個を直ちに充電します.", 
        "赤色ストン10個を直ちに充電します.", 
        "緑色ストン10個を直ちに充電します.", 
        "青色ストン10個を直ちに充電します.", 
        "すべてのスキルクールタイムを初期化します.",
        "アイテムをタッチして装着/解除することができます.最大3個まで装着が可能です.",
        "アイテムをドラッグして装着及び解除することができます.",
        "アイテムをタッチしてすぐ/購買することができます."
    };//장착 아이템 설명

    /// <summary>
    /// 48 descriptions, one for each entry of txtItemNameKO at the same index, e.g. index 9 (슬롯증가)
    /// describes the extra slot as passive. '/' divides each text into pieces, as in the skill item
    /// tables.
    /// </summary>
    public static string[] txtItemDescriptionKO = new string[] {
        "밸런스를 갖춘/기본형 유닛입니다.",
        "코볼트보다 조금 더/강한 유닛입니다.",
        "강력한 유닛이지만 무색스톤을/많이 사용합니다.",
        "굉장한 체력을 가지고/있지만 움직이지 않습니다.",
        "공격력을 가진 벽이지만/일정시간 후 파괴됩니다.",
        "원거리 공격을 하며/비행 유닛에게 강합니다.",
        "길에 있는 모든 적군에게/지속적인 데미지를 줍니다.",

        "본진의 체력을 증가시킵니다./패시브 스킬입니다.",
        "스톤 생성속도를 증가시킵니다./패시브 스킬입니다.",
        "사용하는 스킬 슬롯 개수를/늘립니다. 장착하지 않아도/적용되는 패시브 스킬입니다.",
        
        "약하지만 쉽게/소환할 수 있습니다.",
        "선택한 길의 선두에 있는/적군에게 데미지를 줍니다.",
        "해당 라인에 있는 아군 유닛의/공격력을 상승시킵니다",
        "선택된 한칸의 땅에서/적색스톤을 생산합니다.",
        "고블린보다 한단계/강력한 유닛입니다.",

        "강력한 공격력을 가진/공격형 유닛입니다.",
        "높은 체력과 공격력을 가진/최상급 유닛입니다.",
        "선택한 라인에 있는 모든/적군에게 피해를 줍니다.",
        "모든 비행 유닛에게/강력한 피해를 줍니다.",
        "불의 비를 내리게 해 모든/적군에게 피해를 줍니다.",
        
        "비행 유닛에게 강하며/원거리 공격이 가능합니다.",
        "선택한 라인의 선두에 있는/아군 유닛을 회복시킵니다.",
        "해당 라인에 있는 아군의/체력을 상승시킵니다",
        "선택된 한칸의 땅에서/녹색스톤을 생산합니다.",
        "엘프보다 더 긴 사거리를/가지고 있습니다.",
        
        "공수양면에 안정적인/능력을 가졌습니다.",
        "체력이 높은 방어형/유닛 입니다.",
        "강력한 공격력과 체력을/모두 갖춘 유닛입니다.",
        "높은 체력을 가지고 있으며/비행 유닛에게 강합니다.",
        "해당 라인에 있는 있는 아군에게/비행능력을 부여합니다.",

        "빠르고 강하지만/조금씩 체력이 줄어듭니다.",
        "선두 유닛의 공격력,속도 증가./공격력만큼 체력이 감소합니다.",
        "해당 라인에 있는 적군의/사거리를 감소시킵니다",
        "선택된 한칸의 땅에서/청색스톤을 생산합니다.",
        "스켈레톤보다 한단계/강화되었지만 특성은 같습니다.",
        
        "빠른 속력과 강한 공격력을/지닌 돌격형 유닛입니다.",
        "파괴되면 아군 적군 모두 통과하지/못하는 쓰레기 벽을 만듭니다.",
        "비행능력을 가졌으며 비행능력은/절반의 데미지만을 입습니다.",
        "모든 아군 유닛과/벽의 체력을 회복합니다.",
        "해당 라인에 있는 적군의/이동속도를 감소시킵니다",
        
        "슈퍼 고볼트 옳옳옳은 /코볼트어로 짱 쎄다는 /뜻입니다.",
        "베어의 이름을 잇는 슈퍼불곰/입니다. 중요한 단백질원이/되기전에 조심하세요.",
        "최강 고블린 붉은발톱/입니다. 다가오기전에/처리하세요!",
        "거대 와이번 용용이 입니다./ 강합니다! 조심하세요!",
        "구구입니다. 날아다니는 /녀석이라 주의하셔야 합니다./속력도 보스 중에서 가장 빠릅니다!",
        
        "초강력 골렘 골렘 28호입니다./미사일 펀치를 날립니다./공격력도 어마어마 합니다!",
        "끝을 알 수 없는 체력!/ 핏빛 갑옷! 카리스마/ 닥쿠템플러입니다!",
        "여기까지 오셨군요 환영합니다./다음 업데이트를 기대해주세요!"
    };

    /// <summary>
    /// English descriptions at the same 48 positions. Index 5 reads "Range: 6", a number held only
    /// in the text.
    /// </summary>
    public static string[] txtItemDescriptionEN = new string[] {
        "A well-balanced/basic unit.",
        "A unit that is a stronger/than the Militia.",
        "A powerful unit but/uses lots of grey stones.",
        "Can not move/and attack.",
        "Damage the enemy and/wasting HP consistently.",
        "Range: 6/Antiaircraft",
        "Damage the enemies on/a line consistently.",

        "Increase castle's HP./Passive",
        "Reduce the stone/generation time. Passive",
        "Add 1 skill slot./Passive",
        
        "It's weak, but/you can summon easily.",
        "Damages on the/head of the line.",
        "Increase ATK of my/units on a line.",
        "Summon the Red Altar/for generate red stones.",
        "A unit that is a level/higher than Goblin.",

        "A powerful/offense-oriented unit.",
        "A top class unit that/has good HP and ATK.",
        "Damage the enemies/on a line.",
        "Damage all flying/enemies on whole line.",
        "Damage whole enemies.",
        
        "It has long range./Antiaircraft.",
        "Recover HP on the/head of the line.",
        "Increase HP of my units/on a line.",
        "Summon the Green Altar/for generate green stones.",
        "It has longer range than Elf./Antiaircraft.",
        
        "A stable ability/of HP and ATK.",
        "A defensive unit/that has excellent HP.",
        "This unit has powerful/ATK and HP.",
        "It has good HP and/strong to flying unit.",
        "Enchant the flying ability/to my units on a line.",

        "It is fast and strong,/decreases in HP gradually.",
        "Increase ATK, speed and/reduce HP (ATK%) a unit.",
        "Reduce the enemy's/range on a line.",
        "Summon the Blue Altar/for generate blue stones.",
        "It became higher than Skeleton/but feature is the same.",
        
        "A charged unit that has fast/speed and excellent ATK.",
        "When it's destroyed, it/makes a junk unpassable wall.",
        "It has a flight ability/(Damaged only half).",
        "Recover HP to the/whole my units.",
        "Reduce the enemy's/speed on a line.",
        
        "The Super Kobold Orr Orr Orr/ means it is enomorsely/ powerful in Kobold language.",
        "Marauding Bear. /Be careful before /becoming his meal..",
        "The Ultra super Goblin/ Red Claw. Get rid of/it before it comes close.",
        "The giant Wyvern Firedrake./It's strong! Be careful!",
        "The Marthicoras. Be careful /because it can fly. It has the/ fastest speed among all the bosses.",
        
        "The super Golem No. 28./ It can shoot missiles./It has enormous attack power!.",
        "Unlimited power and strength!/ Bloody armor! /Charisma! Darktempler!",
        "Ending"
    };

    /// <summary>
    /// Japanese descriptions at the same 48 positions. A few entries, such as index 9, have no '/'
    /// where their KO version has one, so they split into fewer pieces.
    /// </summary>
    public static string[] txtItemDescriptionJA = new string[] {
        "バランスを取り揃えた/基本形ユニットです.",
        "コボルトよりもうちょっと/強いユニットです.",
        "力強いユニットだが無色/ストンをたくさん使います.",
        "すごい体力を持っているが/動かないです.",
        "攻撃力を持った壁だが/一定時間後破壊されます.",
        "遠距離攻撃をして/飛行ユニットに強いです.",
        "道にいるすべての敵軍に/持続的なダメージを与えます.",

        "本陣の体力を増加させます./パッシブスキルです.",
        "ストン生成速度を増加させ/ます.パッシブスキルです.",
        "使うスキルスロット個数をふやします. 装着しなくても/適用されるパッシブスキルです.",
        
        "弱いが簡単に/召還できます.",
        "選択した道の先頭にある/敵軍にダメージを与えます.",
        "該当のラインにある我軍の/攻撃力を上昇させます.",
        "選択された一間の地で/赤色ストーンを生産します.",
        "ゴブリンより一段階/強力なユニットです.",

        "力強い攻撃力を持った/攻撃型ユニットです.",
        "高い体力と攻撃力を持った/最上級ユニットです.",
        "選択したラインにあるすべ/ての敵軍に被害を与えます.",
        "すべての飛行ユニットに/力強い被害を与えます.",
        "火の雨を降らせてすべての/敵軍に被害を与えます.",
        
        "飛行ユニットに強く、/遠距離攻撃が可能です.",
        "選択したラインの先頭にある/我軍ユニットを回復させます.",
        "該当のラインにある我軍の/体力を上昇させます.",
        "選択された一間の地で/緑色ストーンを生産します.",
        "小妖精よりもっと長い/射距離を持っています.",
        
        "攻守に安定的な能力を/持ちました.",
        "体力が高い防衛型/ユニットです.",
        "力強い攻撃力と体力を皆取り/揃えたユニットです.",
        "高い体力を持っているし/飛行ユニットに強いです.",
        "該当のラインにあるある/我軍に飛行能力を付与します.",

        "早くて強いが少しずつ/体力が減ります.",
        "先頭ユニットの体力を消耗/して攻撃力と速度をあげます.",
        "当該ラインにいる敵軍の/射距離を減少させます.",
        "選択された一間の地で/青色ストーンを生産します.",
        "スケルトンより一段階強化/されたが特性は同じです.",
        
        "早いスピードと強い攻撃力を/持った突撃型ユニットです.",
        "破壊されれば、味方敵軍すべ/てパスしない壁を作ります.",
        "飛行能力を持ったし飛行は半/分のダメージだけを受けます.",
        "すべての我軍ユニットと壁の/体力を回復します.",
        "該当ラインにある敵軍の/移動速度を減少させます.",
        
        "スーパーコボルトオルオルオルはコボルト語でとても強いは意味です.",
        "ベアの名前をつなぐプウングです。 重要な蛋白質源になる前に気を付けてください.",
        "最強ゴブリン赤い爪です. 近付く前に処理してください!",
        "巨大ワイバーンヨンヨンイです./ 強いです! 気を付けてください! ",
        "くくとです. 飛び回すやつだから気を付けなければならないです./速力もボスの中で一番早いです!",
        
        "強力なゴーレムゴーレム28号です./ミサイルポンチをくらわします./攻撃力も物物しいです!",
        "終りをわからない体力!/ 血の色よろい! カリスマ/ ダククテンプラーです!",
        "エンディング!"
    };

    /// <summary>
    /// Korean messages in Type order, one per member, with the member named in each trailing
    /// comment, so txtRscKO[(int)defText.Type.SLOT_BUY] is the entry at 76. Empty strings such as
    /// SKILL_STAGE_LIMIT2 and ATTENDANCE_CONTENT_3 have to stay, because removing one moves each
    /// entry after it to the wrong member.
    /// </summary>
    public static string[] txtRscKO = new string[] {
        "게임을 종료하시겠습니까?",//QUIT

        "마나스톤",//COIN
        "씨앗",//SEED
        "개",//EA

        "랭킹데이터 받는 중...",//RECEIVE_RANK
        "순위없음",//NORANK
        "님의  승리입니다.",//WIN
        "님의  패배입니다.",//LOSS

        "ID 입력",//ID_INPUT
        "ID는 최대 7자리까지 가능합니다.",//ID_CAN_INPUT
        "사진이 등록 되지 않았습니다. \n     사진을 등록해 주세요.",//PICTURE_SELECT_ERROR
        "      아이디가 입력 되지 않았습니다. \n\n          아이디를 등록해 주세요.",//ID_NOT_INPUT_ERROR
        "선택한 메뉴를 실행하기 위한\n마나스톤이 부족합니다.\n마나스톤을 충전하시겠습니까?",//SPADE_NOT_IN_SHOP

        "대전 상대를 찾고 있습니다.",//DLG_MATCH
        "선택한 메뉴를 실행하기 위한\n마나스톤이 부족합니다.",//SPADE_NOT_IN
        "님의 응답을 \n기다리는 중입니다.",//REMATCH_WAITING
        "님께서 재대결을 요청\n했습니다. 수락하시겠습니까?\n\n",//REMATCH_RECEIVE
        "상대가 방에서 나갔습니다.",//OTHER_DISCONNECT
        "상대의 기권패로 처리됩니다.",//OTHER_DISCONNECT_LOSE
        "네트웍에 연결할 수 없습니다.",//NETWORK_NOT_CONNECT
        "상대방의 응답을 기다리는 중입니다...",//GAME_WATING
        "싱글 스테이지 1을 완료하기 전에는\n  네트워크 대전이 불가능합니다.",//NETWORK_GAME_LIMIT
        "초 이내에 응답이 없을 경우 \n     자동으로 거절됩니다.)",//REMATCH_RECEIVE_COUNT

        "게임 초기화 시 보유하던 \n아이템과 대전기록 등\n모든 정보가 초기화됩니다. \n정말 초기화하시겠습니까?",//DATA_INITIAL
        "   마나스톤이 부족합니다.\n\n상점에서 마나스톤을 충전하세요.",//GAMEIN_SPADE_NOT
        "개를 충전하시겠습니까?\n    현금", //INAPP_PURCHASE

        "원이 결제됩니다.",//INAPP_PURCHASE1
        "마나스톤",//INAPP_PURCHASE2
        "정보 변경에 마나스톤\n  10개가 소모됩니다. \n  진행하시겠습니까?", //ID_CHANGE_INFO

        "모두 동의하지 않으셨습니다.",//INFO_AGREE
        "남은 시간: ",//INFO_RANK_KOREA_TEXT
        "일",//INFO_RANK_REMIND_DAY
        "시간",//INFO_RANK_REMIND_HOUR
        "분",//INFO_RANK_REMIND_MINUTE
        "\n매주 월요일 오전4시 다이아 정보가\n초기화됩니다.초기화 시 소지중인\n다이아몬드는 모두 삭제되며,\n플레이어의 레벨×10개의\n다이아가 주어집니다.",//INFO_RANK_INFOMATION
        "마나스톤이 ",//INFO_TAP_COININFO1
        "개 늘었습니다.",//INFO_TAP_COININFO2

        " 승",//WIN_MARK
        " 패",//LOSE_MARK

        "페이스북에\n로그인 중입니다.",//FB_LOGIN
        "페이스북에\n로그인 실패하였습니다.",//FB_LOGIN_FAILED
        "페이스북 데이터를\n로드하지 못하였습니다.",// FB_NODATA
        "페이스북 로그인 없이 게임을 시작합니다.",// FB_WITHOUT
        "보상으로 마나스톤 5개를 받았습니다.",//FB_REWARD
        "히어로택틱스3",//FB_APPNAME

        "님이",//FB_CAPTION_FIRST_STAGE
        "님이 대전에서",//FB_CAPTION_FIRST_LEVEL
        "를 클리어 하였습니다!",//FB_CAPTION_LAST_STAGE
        "레벨이 되었습니다!",//FB_CAPTION_LAST_LEVEL
        "지루한 디펜스 게임은 이제그만!! 스킬을 이용해 상대를 공격하고 무찌르는 디펜스형식의 오펜스게임, 히어로택틱스3!",//FB_DESCRIPTION

        "  장착된 스킬이 없습니다. 스킬\n장착후 게임을 진행할수 있습니다.\n\n      스킬연구로 이동합니다.",//SKILL_NO_EQUIP
        "\n정말로 게임을 포기하시겠습니까?\n      현재 진행 중인 게임은 \n      기권패로 처리됩니다.\n",//GAME_DROP
        "지금부터 튜토리얼 대전을 진행합니다.\n  튜토리얼을 끝까지 마치신 이후에\n   유저들과의 대전이 가능합니다.",//TUTORIAL_MODE

        " 업적을 완료하여\n",//PUZZLE_ACHIEVEMENT_FIRST
        "다음 보상이 지급되었습니다.\n",//PUZZLE_ACHIEVEMENT_LAST

        "외 ",//PUZZLE_ACHIEVEMENT_SECONDS_1
        "개의 ",//PUZZLE_ACHIEVEMENT_SECONDS_2
        "    RP ",//REWARD_ACHIEVEMENT_FIRST
        "을 달성하여\n",//REWARD_ACHIEVEMENT_CONTENT

        "다음 보상이 지급되었습니다.\n\n",//REWARD_ACHIEVEMENT_LAST
        "모든 유저의 RP정보가 초기화 되었습니다.\n",//RANKING_ACHIEVEMENT_FIRST

        "    지난주 최종순위 ",//RANKING_ACHIEVEMENT_CONTENT_1
        "위를 달성하여\n",//RANKING_ACHIEVEMENT_CONTENT_2
        "        다음 보상이 지급되었습니다.\n",//RANKING_ACHIEVEMENT_LAST

        "\n\n열쇠가 부족합니다.",//KEY_NOT
        "  마나스톤이 부족합니다.\n\n상점으로 이동하시겠습니까?",//CASH_NOT_GO_SHOP
        "      골드가 부족합니다.\n\n상점으로 이동하시겠습니까?",//MANASTOEN_NOT_GO_SHOP
        "  장착된 스킬이 없습니다. 스킬\n장착후 게임을 진행할수 있습니다.\n\n", //SKILL_NO_EQUIP_SINGLE
        " 마나스톤 ", //CHARACTER_BUY1
        "   골드   ", //CHARACTER_BUY1_1

        "개를 사용하여 \n'",//CHARACTER_BUY2
        "'를 구매하시겠습니까?\n\n", //CHARACTER_BUY3
        "기본 체력: ", //CHARACTER_HP

        "퍼즐 완성 보상",//PUZZLE_COMPLETE_TEXT
        "퍼즐 완성 보상을",//PUZZLE_ACHIEVEMENT_COMPLETE1
        "   받았습니다.",//PUZZLE_ACHIEVEMENT_COMPLETE2

        "슬롯을 구매 하시겠습니까?",//SLOT_BUY
        "의 레벨이 2가",//LOCK_RELEASE_TEXT_1
        "되면 잠금이 해제됩니다.",//LOCK_RELEASE_TEXT_2

        "모험 3스테이지가 완료",//LOCK_RELEASE_INIT_TEXT
        "등",//RANK_VISIBLE
        
        "스킬 아이콘을 드래그하여 장착/해제 할 수 있습니다.",//SKILL_DRAG_INFO
        "전 ",//RANKING_RECORD
        "승 ",//RANKING_WIN
        "패 ",//RANKING_LOSS

        "http://support.example/game/herotactics/android/support_kor.html",//URL_CS
        "  마나스톤 10개를 소모하여 스킬\n 구매내역을 초기화 하시겠습니까?\n\n( 소모했던 골드는 전액 반환됩니다. )",//SKILL_INIT
        "멀티 플레이 보너스 게이지 100% 를\n달성하여 마나스톤 1개를 얻었습니다.\n\n",//MULTI_PLAY_BONUS
        "히어로택틱스3를 플레이 해 주셔서\n감사합니다.지금 게임을 다운받으신\n스토어에 리뷰를 남겨주시면\n마나스톤 5개을 선물로 드립니다.",//APPSTORE_REVIEW
        "축하합니다. ",//FACEBOOK_POPUP_CONTENT1

        "을 클리어 하였습니다\n       이 소식을 담벼락에 올리고     \n       친구들과 공유해 보세요.       \n     마나스톤 5개을 선물로 드립니다.  ",//FACEBOOK_POPUP_CONTENT2
        "과,",//LOCK_RELEASE_TEXT_EXCEPTION
        "현재의 데이터를 삭제하고 기존  \n계정 데이터를 불러오시겠습니까?",//FACEBOOK_DATA_RECEIVE

        "트로피 획득",//TROPY_GAIN
        "RP점수 제한으로 입장하실수 없습니다.",//NO_ENTER_ROOM_RP
        "입장제한",//NO_ENTER_ROOM_RP_SUBJECT
        "새로운 버젼을 받으셔야 합니다.",//NEW_VERSION_DOWN
        "업데이트",//NEW_VERSION_DOWN_SUBJECT
        "금액과 상관 없이 마나스톤을 한번이라도\n구매하면 게임 내 광고가 삭제 됩니다.",//GAME_ADS_TIP
        "을 클리어하면",//SKILL_STAGE_LIMIT1
        "" ,//SKILL_STAGE_LIMIT2
        "레벨 제한이 해제됩니다.",//SKILL_STAGE_LAST
        "의 레벨이 1이",//LOCK_RELEASE_INIT_TEXT2
        "메일",//MAIL_SUBJECT
        "우편은 최대 50개까지 보관되며 초과 시 오래된 우편부터 삭제됩니다.",//MAIL_CONTENT
        "로그인 및 데이터 연동",//LOGIN_ACCOUNT_INFO
        "언어 설정",//LANGUAGE_INFO
        "순위",//RANK_COMMON_INFO
        "내 정보",//MY_COMMON_INFO
        "아이템",//MY_ITEM_INFO
        "내 정보",//MULTY_DECK_MYINFO
        "내 스킬",//MULTY_DECK_MYSKILL
        "멀티 플레이 보너스",//MULTY_DECK_BONUS
        "방 설정",//MULTY_DECK_ROOM
        "아이템",//MULTY_DECK_ITEM
        "게임 시작 시 선택된 방에 표시된 금액만큼 골드가 소비되며, 승리하면 두배의 골드를 얻습니다.",//MULTY_DECK_DESCRIPTION
        "등수",//RANK_FONT_TEXT
        "수락",//GOOGLE_PLUS_INVITED
        "님이 초대를 거절 했습니다.",//GOOGLE_PLUS_INVITATION_DECLINED
        "님이 게임을 도전 했습니다.",//GOOGLE_PLUS_INVITING
        "현재 방이 존재하지 않습니다.",//GOOGLE_PLUS_INVITED_NO_ROOM
        "출석 선물 획득!",//ATTENDANCE_SUBJECT
        "일 연속 출석 선물로 ",//ATTENDANCE_CONTENT_1
        "개를 받았습니다!" ,//ATTENDANCE_CONTENT_2
        "",//ATTENDANCE_CONTENT_3
        "멀티대전은 싱글 5 스테이지 클리어\n 후부터 플레이가 가능합니다.",//MULTY_START_LIMIT_TEXT
        "복사되었습니다.",//COPY_APPSTORE_RINK
        "친구 초대 선물로 50\n마나스톤을 받았습니다.",//MY_INSTALL_TEXT
        "친구 초대 선물로 {0}\n마나스톤을 받았습니다.",//FRIEND_INSTALL_TEXT
        " 친구에게 히어로택틱스3를 추천하세요.\n아래 주소를 통해 게임이 설치될 때마다\n          5 마나스톤을 보상으로 얻고,\n          설치한 친구는 50 마나스톤을\n                       받게 됩니다.",//GAME_URL_COPY_TEXT
        "  5000 골드를 마나스톤\n10개로 교환하시겠습니까?",//ELRORO_CASH_CHANGE_TEXT
        "50골드를 획득했습니다." ,//AD_VIDEO_REWARD
        "새로운 동영상 광고를\n불러오는 중이거나,\n혹은 더 이상 시청할 수 있는\n동영상 광고가 없습니다." ,//VIDEO_NOT_AD
        "현재 동영상 광고 수신을 차단 중입니다.\n              차단 옵션을 해제하고\n        바로 광고를 시청하시겠습니까?" ,//SHOW_VIDEO_NO_CHECK
        "동영상 광고 수신 차단",//OPTION_AD_TEXT

    };
    /// <summary>
    /// English messages in the same Type order. Several entries are fragments whose leading or
    /// trailing spaces decide the spacing once they are joined, e.g. " WIN" at 37 and "R " at 82,
    /// so trimming them runs words together.
    /// </summary>
    public static string[] txtRscEN = new string[] {
        "Do you want finish the game?",//QUIT

        "Elroro",//COIN
        "Gold",//SEED
        " ",//EA

        "Downloading game data...",//RECEIVE_RANK
        "No rank",//NORANK
        "'s win!",//WIN
        " is defeated.",//LOSS

        "Enter the ID",//ID_INPUT
        "Up to 7 letters are allowed for ID",//ID_CAN_INPUT
        "Your picture is not registered.\n    Please register your picture.",//PICTURE_SELECT_ERROR
        "      ID is not entered.\n\n     Please register your ID ",//ID_NOT_INPUT_ERROR
        "Elroro is needed for\nactivating your chosen menu.\nDo you want to charge elroro?",//SPADE_NOT_IN_SHOP

        "Searching for your opponent.",//DLG_MATCH
        "Elroro is needed for\nactivating your chosen menu.",//SPADE_NOT_IN
        "Waiting for answer.",//REMATCH_WAITING
        " asked for a rematch.\n         Do you accept?\n\n",//REMATCH_RECEIVE
        "Opponent went out of the room.",//OTHER_DISCONNECT
        "Your opponent has forfeited.",//OTHER_DISCONNECT_LOSE
        "We cannot connect to network.",//NETWORK_NOT_CONNECT
        "Waiting for answer from opponent...",//GAME_WATING
        "Before completing single stage 1,\nYou cannot play a netwok battle.",//NETWORK_GAME_LIMIT
        "sec later,refused automatically.)",//REMATCH_RECEIVE_COUNT

        "When you initialize a game,\nall your information like game record,\nitems will be initialized.\nDo you want to initialize?",//DATA_INITIAL
        "   You need more elroro.\n\nCharge elroro at shop.",//GAMEIN_SPADE_NOT
        "  Do you want to charge\n", //INAPP_PURCHASE

        "You will pay in cash ",//INAPP_PURCHASE1
        "Elroro",//INAPP_PURCHASE2
        "Are you sure?", //ID_CHANGE_INFO

        "You didn't agree.",//INFO_AGREE
        "Time to reset: ",//INFO_RANK_KOREA_TEXT
        "D",//INFO_RANK_REMIND_DAY
        "H",//INFO_RANK_REMIND_HOUR
        "M",//INFO_RANK_REMIND_MINUTE
        "\n매주 월요일 오전4시 다이아 정보가\n초기화됩니다.초기화 시 소지중인\n다이아몬드는 모두 삭제되며,\n플레이어의 레벨×10개의\n다이아가 주어집니다.",//INFO_RANK_INFOMATION
        "Elroro",//INFO_TAP_COININFO1
        "is increased.",//INFO_TAP_COININFO2

        " WIN",//WIN_MARK
        " LOSE",//LOSE_MARK

        "Log on\nto Facebook.",//FB_LOGIN
        "Fail to log on\nto Facebook.",//FB_LOGIN_FAILED
        "Fail to load\nFacebook data.",// FB_NODATA
        "You start a game without logging onto Facebook.",// FB_WITHOUT
        "You received 5 elroros as a reward.",//FB_REWARD
        "Hero Tactics 3",//FB_APPNAME

        "is ",//FB_CAPTION_FIRST_STAGE
        "is",//FB_CAPTION_FIRST_LEVEL
        "is completed!",//FB_CAPTION_LAST_STAGE
        " Level Accomplished!",//FB_CAPTION_LAST_LEVEL
        "Summon the monsters, attack your enemy!, Hero Tactics 3",//FB_DESCRIPTION

        "  You can play a game\n       after eqip skill.\n\n      Go to skill study.",//SKILL_NO_EQUIP
        "\n    Do you really want to\n        give up a game?\nCurrent game will be forfeited.\n",//GAME_DROP
        "It's a tutorial battle now.\n  After finishing the tutorial,\n   you can play with other users.",//TUTORIAL_MODE

        "To finish a quest\n",//PUZZLE_ACHIEVEMENT_FIRST
        "you received as a reward.\n",//PUZZLE_ACHIEVEMENT_LAST

        "and ",//PUZZLE_ACHIEVEMENT_SECONDS_1
        " ",//PUZZLE_ACHIEVEMENT_SECONDS_2
        "    RP ",//REWARD_ACHIEVEMENT_FIRST
        "is finished\n",//REWARD_ACHIEVEMENT_CONTENT

        "you received as a reward.\n\n",//REWARD_ACHIEVEMENT_LAST
        "It is initialized RP information of all users.\n",//RANKING_ACHIEVEMENT_FIRST

        "    Last week final rank  ",//RANKING_ACHIEVEMENT_CONTENT_1
        "Rank!\n",//RANKING_ACHIEVEMENT_CONTENT_2
        "        You received as a reward.\n",//RANKING_ACHIEVEMENT_LAST

        "\n\nYou need more Key.",//KEY_NOT
        "  You need more Elroro.\n\nDo you want to go the shop?",//CASH_NOT_GO_SHOP
        "      You need more Gold.\n\nDo you want to go the shop?",//MANASTOEN_NOT_GO_SHOP
        "  You don't have a equipped skill.\nYou can play a game after eqip skill.\n\n", //SKILL_NO_EQUIP_SINGLE
        " Elroro ", //CHARACTER_BUY1
        "   Gold   ", //CHARACTER_BUY1_1

        " will be used.\nDo you want to purchase\n'",//CHARACTER_BUY2
        "'?\n\n", //CHARACTER_BUY3
        "Basic HP: ", //CHARACTER_HP

        "        Reward",//PUZZLE_COMPLETE_TEXT
        "You received",//PUZZLE_ACHIEVEMENT_COMPLETE1
        "    as a reward.",//PUZZLE_ACHIEVEMENT_COMPLETE2

        "Do you want to purchase a slot?",//SLOT_BUY
        "'s level 2",//LOCK_RELEASE_TEXT_1
        "is needed.",//LOCK_RELEASE_TEXT_2

        "Complete the single 3 stage",//LOCK_RELEASE_INIT_TEXT
        "Rank",//RANK_VISIBLE
        
        "You can equip or release by dragging a skill icon.",//SKILL_DRAG_INFO
        "R ",//RANKING_RECORD
        "W ",//RANKING_WIN
        "L ",//RANKING_LOSS

        "http://support.example/game/herotactics/android/support_eng.html",//URL_CS
        "    Do you want to reset the all skills?\n              Cost: 10 Elroro\n\nUsed Gold for upgrade will be returned.",//SKILL_INIT
        "You received 1 Elroro \nfor Multi Play Bonus!\n\n",//MULTI_PLAY_BONUS
        
        "Thank you for playing Hero Tactics 3!\nWhen you leave a review now at store\nyou downloaded a game,\nyou will receive 5 elroros.",//APPSTORE_REVIEW
        "Congratulation!",//FACEBOOK_POPUP_CONTENT1

        " is completed!\n     Share This on Facebook       \n  and get 5 Elroro!  ",//FACEBOOK_POPUP_CONTENT2
        ",",//LOCK_RELEASE_TEXT_EXCEPTION
        "It's alredy registered account.\n    Do you want to sync\n    with existing account?",//FACEBOOK_DATA_RECEIVE

        "win a trophy",//TROPY_GAIN
        "Your RP is too high to\nstart as current setting.",//NO_ENTER_ROOM_RP
        "Entrance limitations",//NO_ENTER_ROOM_RP_SUBJECT
        "Should download new version.",//NEW_VERSION_DOWN
        "Updates",//NEW_VERSION_DOWN_SUBJECT
        "       The Ads will be removed \n   when you purchase the Elroro.",//GAME_ADS_TIP
        "Clear the (",//SKILL_STAGE_LIMIT1
        ") stage" ,//SKILL_STAGE_LIMIT2
        "and open the lock",//SKILL_STAGE_LAST
        "'s level 1",//LOCK_RELEASE_INIT_TEXT2
        "MAIL",//MAIL_SUBJECT
        "You can receive up to 50 mail.",//MAIL_CONTENT
        "LOGIN & LINK A DEVICE",//LOGIN_ACCOUNT_INFO
        "LANGUAGE",//LANGUAGE_INFO
        "RANKING",//RANK_COMMON_INFO
        "My Information",//MY_COMMON_INFO
        "Item",//MY_ITEM_INFO
        "My Information",//MULTY_DECK_MYINFO
        "My Skills",//MULTY_DECK_MYSKILL
        "Multi Play Bonus",//MULTY_DECK_BONUS
        "Difficulty",//MULTY_DECK_ROOM
        "Item",//MULTY_DECK_ITEM
        "Gold will be used when you start a game as selected, and get double if you win.",//MULTY_DECK_DESCRIPTION
        "RANK",//RANK_FONT_TEXT
        "Accept",//GOOGLE_PLUS_INVITED
        "Declined the invitation.",//GOOGLE_PLUS_INVITATION_DECLINED
        "is challenging you to a game!",//GOOGLE_PLUS_INVITING
        "Currently there is no room.",//GOOGLE_PLUS_INVITED_NO_ROOM
        "Daily Gifts!",//ATTENDANCE_SUBJECT
        "You received the",//ATTENDANCE_CONTENT_1
        " for the attendance of ",//ATTENDANCE_CONTENT_2
        "consecutive days!",//ATTENDANCE_CONTENT_3
        "You can play Multi after clear\n the 5 stage of Single.",//MULTY_START_LIMIT_TEXT
        "Copied.",//COPY_APPSTORE_RINK
        "Reward for an invitation.\n       50 Elroro.",//MY_INSTALL_TEXT
        "Reward for an invitation.\n       {0} Elroro.",//FRIEND_INSTALL_TEXT
        "Copy the download link of this game,\n and send to your friends. If your\n friend download through the link,\nyou'll get 5 Elroro at once. And\n your friend will get 50 Elroro.",//GAME_URL_COPY_TEXT
        " Do you want 10 Elroro \nin exchange for 5000 Gold?",//ELRORO_CASH_CHANGE_TEXT
        "You received 50 Gold." ,//AD_VIDEO_REWARD

        "Loading a new video ad now,\nor there is no more video ads\nthat you can watch." ,//VIDEO_NOT_AD
        "The reception of the video ads option\nis blocked. Do you want to disable the\nblocking option, and view the ads now?",//SHOW_VIDEO_NO_CHECK
        "Block to receive the video ads",//OPTION_AD_TEXT


    };

     /// <summary>
     /// Japanese messages in the same Type order as the KO and EN tables, with the same rule: one
     /// entry per member, and empty entries kept so the positions stay in line.
     /// </summary>
     public static string[] txtRscJA = new string[] {
        "ゲームを終了しますか?",//QUIT

        "マナストーン",//COIN
        "ゴールド",//SEED
        "個",//EA

        "ランキングデータ受ける中",//RECEIVE_RANK
        "順位なし",//NORANK
        "様の勝利です。",//WIN
        "様の敗北です。",//LOSS

        "ID入力 ",//ID_INPUT
        "ID入力（最大7字）",//ID_CAN_INPUT
        "写真が登録されませんでした。 \n     写真を登録してください。",//PICTURE_SELECT_ERROR
        "      IDが入力にならなかったです。 \n\n          IDを登録してください。",//ID_NOT_INPUT_ERROR
        "選択したメニューを実行する\nためのマナストーンが不足です。\nまなストンを充電しますか?",//SPADE_NOT_IN_SHOP

        "対戦相手を探しています。",//DLG_MATCH
        "選択したメニューを実行する\nためのマナストーンが不足です。",//SPADE_NOT_IN
        "の応答を待つ\nところです。",//REMATCH_WAITING
        "님께서 재대결을 요청\n했습니다。 수락하시겠습니까?\n\n",//REMATCH_RECEIVE
        "相手が部屋から出ました。",//OTHER_DISCONNECT
        "相手の棄権に処理されます。",//OTHER_DISCONNECT_LOSE
        "ネットワークに接続できません。",//NETWORK_NOT_CONNECT
        "相手の応答を待つところです。",//GAME_WATING
        "シングルステージ1を完了する前には\n  ネットワーク対戦が不可能です。",//NETWORK_GAME_LIMIT
        "秒以内に回答がない場合、\n     自動的に拒絶されます。)",//REMATCH_RECEIVE_COUNT

        "ゲーム初期化時に保有していた\nアイテムと対戦記録など、\nあらゆる情報が初期化されます。\n本当に初期化しますか?",//DATA_INITIAL
        "   マナストーンが不足です。\n\n商店でマナストーンを充電してください。",//GAMEIN_SPADE_NOT
        "個を充電しますか?\n    現金", //INAPP_PURCHASE

        "が決済されます。",//INAPP_PURCHASE1
        "マナストーン",//INAPP_PURCHASE2
        "情報変更にマナストーン\n 10個が消耗します。 \n  進行しますか?", //ID_CHANGE_INFO

        "皆同意しなかったです。",//INFO_AGREE
        "残り時間: ",//INFO_RANK_KOREA_TEXT
        "日",//INFO_RANK_REMIND_DAY
        "時",//INFO_RANK_REMIND_HOUR
        "分",//INFO_RANK_REMIND_MINUTE
        "\n매주 월요일 오전4시 다이아 정보가\n초기화됩니다。초기화 시 소지중인\n다이아몬드는 모두 삭제되며,\n플레이어의 레벨×10개의\n다이아가 주어집니다。",//INFO_RANK_INFOMATION
        "マナストーン ",//INFO_TAP_COININFO1
        "個増えました。",//INFO_TAP_COININFO2

        " 勝",//WIN_MARK
        " 敗",//LOSE_MARK

        "Facebook　ログイン中...",//FB_LOGIN
        "Facebook　ログイン失敗",//FB_LOGIN_FAILED
        "Facebookデータロード失敗",// FB_NODATA
        "",// FB_WITHOUT
        "報酬でマナストーン5個を受け取りました。",//FB_REWARD
        "ヒーロータクティクス3",//FB_APPNAME

        "さんが、",//FB_CAPTION_FIRST_STAGE
        "さんが対戦で、",//FB_CAPTION_FIRST_LEVEL
        "をクリアしました！",//FB_CAPTION_LAST_STAGE
        "レベルになりました！",//FB_CAPTION_LAST_LEVEL
        "退屈なディフェンスゲームは今すぐやめて！スキルを使って相手を攻撃して破ってディフェンス型のオフェンスゲーム、ヒーロータクティックス3！",//FB_DESCRIPTION

        "  装着されたスキルがないです。 スキル\n装着の後ゲームを進行することができます。\n\n      スキル研究に移動します。",//SKILL_NO_EQUIP
        "\n本当にゲームをあきらめますか?\n      現在進行中のゲームは \n     棄権として処理されます。\n",//GAME_DROP
        "지금부터 튜토리얼 대전을 진행합니다。\n  튜토리얼을 끝까지 마치신 이후에\n   유저들과의 대전이 가능합니다。",//TUTORIAL_MODE

        "クエストを完了して\n",//PUZZLE_ACHIEVEMENT_FIRST
        "次の補償が支給されました。\n",//PUZZLE_ACHIEVEMENT_LAST

        "외 ",//PUZZLE_ACHIEVEMENT_SECONDS_1
        "개의 ",//PUZZLE_ACHIEVEMENT_SECONDS_2
        "    RP ",//REWARD_ACHIEVEMENT_FIRST
        "を達成して\n",//REWARD_ACHIEVEMENT_CONTENT

        "次の補償が支給されました。\n\n",//REWARD_ACHIEVEMENT_LAST
        "모든 유저의 RP정보가 초기화 되었습니다。\n",//RANKING_ACHIEVEMENT_FIRST

        "    지난주 최종순위 ",//RANKING_ACHIEVEMENT_CONTENT_1
        "위를 달성하여\n",//RANKING_ACHIEVEMENT_CONTENT_2
        "        다음 보상이 지급되었습니다。\n",//RANKING_ACHIEVEMENT_LAST

        "\n\n열쇠가 부족합니다。",//KEY_NOT
        "  マナストーンが不足です。\n\n商店に移動しますか?",//CASH_NOT_GO_SHOP
        "      ゴールドが不足です。\n\n商店に移動しますか?",//MANASTOEN_NOT_GO_SHOP
        "  装着されたスキルがないです。スキル\n装着の後ゲームを進行することができます。\n\n", //SKILL_NO_EQUIP_SINGLE
        " マナストーン ", //CHARACTER_BUY1
        "   ゴールド   ", //CHARACTER_BUY1_1

        "個を使って \n'",//CHARACTER_BUY2
        "'を購買しますか?\n\n", //CHARACTER_BUY3
        "基本体力: ", //CHARACTER_HP

        "パズル完成補償",//PUZZLE_COMPLETE_TEXT
        "パズル完成補償を",//PUZZLE_ACHIEVEMENT_COMPLETE1
        "   受けました。",//PUZZLE_ACHIEVEMENT_COMPLETE2

        "スロットを購買しますか?",//SLOT_BUY
        "のレベルが2に",//LOCK_RELEASE_TEXT_1
        "なるとロックが解除されます。",//LOCK_RELEASE_TEXT_2

        "シングル 3ステージが完了",//LOCK_RELEASE_INIT_TEXT
        "等",//RANK_VISIBLE
        
        "スキルアイコンをドラッグして装着/解除します。",//SKILL_DRAG_INFO
        "戦 ",//RANKING_RECORD
        "勝 ",//RANKING_WIN
        "敗 ",//RANKING_LOSS

        "http://support.example/game/herotactics/android/support_eng.html",//URL_CS
        "マナストーン10個を消耗してスキル\n  購買内訳を初期化なさいますか?\n\n(消費したゴールドは全額返されます。)",//SKILL_INIT
        "マルチプレーボーナスゲージ100%を\n達成してマナストーン1個を得ました。\n\n",//MULTI_PLAY_BONUS
        "  ヒーロータクティクス3を\n  プレーしてくださってありが\n  とうございます。今ストアに\n  レビューを残してくだされば\nマナストーン5個を差し上げます。",//APPSTORE_REVIEW
        "おめでとうございます。",//FACEBOOK_POPUP_CONTENT1

        "を\nクリアしました。このニュースを\n        壁に上げて友達と共有\n  しましょう。マナストーン\n  5個をプレゼントいたします。",//FACEBOOK_POPUP_CONTENT2
        "と,",//LOCK_RELEASE_TEXT_EXCEPTION
        "現在のデータを削除して、既存の\nアカウントのデータをロードしますか？",//FACEBOOK_DATA_RECEIVE

        "トロフィー獲得",//TROPY_GAIN
        "RP점수 제한으로 입장하실수 없습니다。",//NO_ENTER_ROOM_RP
        "입장제한",//NO_ENTER_ROOM_RP_SUBJECT
        "新しいバージョンをインストールする必要があります。",//NEW_VERSION_DOWN
        "アップデート",//NEW_VERSION_DOWN_SUBJECT
        "マナストーンを一度でも購入すると、\nゲーム内広告が削除されます。",//GAME_ADS_TIP
        "をクリアすると",//SKILL_STAGE_LIMIT1
        "" ,//SKILL_STAGE_LIMIT2
        "レベル制限が解除されます。",//SKILL_STAGE_LAST
        "のレベルが1に",//LOCK_RELEASE_INIT_TEXT2
        "メール",//MAIL_SUBJECT
        "メールは最大50件まで保存され、超過した場合、古いメールから順に削除されます。",//MAIL_CONTENT
        "ログインとデータ連動",//LOGIN_ACCOUNT_INFO
        "言語設定",//LANGUAGE_INFO
        "ランキング",//RANK_COMMON_INFO
        "私の情報",//MY_COMMON_INFO
        "アイテム",//MY_ITEM_INFO
        "私の情報",//MULTY_DECK_MYINFO
        "私のスキル",//MULTY_DECK_MYSKILL
        "マルチプレイボーナス",//MULTY_DECK_BONUS
        "部屋の設定",//MULTY_DECK_ROOM
        "アイテム",//MULTY_DECK_ITEM
        "ゲーム開始時に選択された部屋に表示されたゴールドが消費され、勝利するとその倍を取得します。",//MULTY_DECK_DESCRIPTION
        "位",//RANK_FONT_TEXT
        "受け入れる",//GOOGLE_PLUS_INVITED
        "さんが招待を辞退しました。",//GOOGLE_PLUS_INVITATION_DECLINED
        "ゲームにあなたに挑戦されている!",//GOOGLE_PLUS_INVITING
        "現在の部屋が存在しません。",//GOOGLE_PLUS_INVITED_NO_ROOM
        "出席ギフト獲得！",//ATTENDANCE_SUBJECT
        "日連続の出席プレゼントに ",//ATTENDANCE_CONTENT_1
        "個を頂きました！" ,//ATTENDANCE_CONTENT_2
        "",//ATTENDANCE_CONTENT_3
        "マルチ対戦はシングル5ステージ\nクリア後にプレイが可能です。",//MULTY_START_LIMIT_TEXT
        "コピーされました。",//COPY_APPSTORE_RINK
        "友達を招待ギフトとして50\nマナストーンを受けました。",//MY_INSTALL_TEXT
        "友達を招待ギフトとして{0}\nマナストーンを受けました。",//FRIEND_INSTALL_TEXT
        "友達にゲームをお勧めします.以下の\n   アドレスを使用してゲームが設置\nされるたびに一人当り5マナストーン\nの補償を得、インストールした友人は\n      50マナストーンを取得します.",//GAME_URL_COPY_TEXT
        "5000ゴールドをマナストーン\n    10個と交換しますか？",//ELRORO_CASH_CHANGE_TEXT
        "50ゴールドを獲得しました." ,//AD_VIDEO_REWARD
        "新しい動画広告を\nロードしているか、\nあるいはそれ以上視聴できる\n動画広告がありません。" ,//VIDEO_NOT_AD
        "                 現在,\n動画広告の受信をブロックしています\n   ブロックオプションを無効にして,\n         すぐに広告を見ますか？",//SHOW_VIDEO_NO_CHECK
        "動画広告の受信をブロック",//OPTION_AD_TEXT
    };
}
