//  公共常量
public class Comm
{
    //  声音 (Resources 下的 AudioClip 路径)
    public const string SOUND_BG = "Sound/bg";                      //主界面背景音乐
    public const string SOUND_SCENEBG = "Sound/scene_bg";           //比赛背景音乐
    /// <summary>
    /// Played as a one-shot at half volume by the level buttons of the map window.
    /// </summary>
    public const string SOUND_BTN = "Sound/button";
    public const string SOUND_MOTO = "Sound/moto";                  //发动机
    public const string SOUND_BEGIN = "Sound/begin";                //起步
    public const string SOUND_ADD_SPEED = "Sound/add_speed";        //加速
    public const string SOUND_COUNTDOWN = "Sound/countdown";
    public const string SOUND_SUCESS = "Sound/sucess";
    public const string SOUND_FAIL = "Sound/fail";
    public const string SOUND_GOLD = "Sound/gold";
    public const string SOUND_AddHP = "Sound/add_hp";
    public const string SOUND_MissileAttack = "Sound/missile_attack";
    public const string Sound_MissileBlast = "Sound/missile_blast";
    public const string SOUND_UnderAttacked = "Sound/under_attacked";
    public const string SOUND_WEAPONATTACK1 = "Sound/weapon_attack1";
    public const string SOUND_WEAPONATTACK2 = "Sound/weapon_attack2";
    public const string SOUND_WEAPONATTACK3 = "Sound/weapon_attack3";
    public const string SOUND_WEAPONATTACK4 = "Sound/weapon_attack4";
    public const string SOUND_WEAPONATTACK5 = "Sound/weapon_attack5";
    public const string SOUND_WEAPONATTACK6 = "Sound/weapon_attack6";
    public const string MUSIC_HitBlocks = "Sound/hit_blocks";
    public const string MUSIC_HitBox = "Sound/hit_box";
    public const string MUSIC_PACKAGE = "Sound/package";
    public const string MUSIC_PICK = "Sound/pick";

    //  道具: PlayerBase.m_nItemsCount 的下标 (导弹, 技巧手套, 开局冲刺, 氮气, 爆发增速, 润滑套件)
    public enum ITEMTYPE
    {
        TYPE_MISSILE = 0,
        TYPE_WEAPON = 1,        //技巧手套: 放大道具碰撞框
        /// <summary>
        /// Only slots 0, 1 and 3 of the six listed above have a name here.
        /// </summary>
        TYPE_NITROGEN = 3,
    }
    /// <summary>
    /// Six prices, one per item slot in the order listed above, so
    /// ITEM_PRICE[(int)ITEMTYPE.TYPE_NITROGEN] is ITEM_PRICE[3], which is 1000.
    /// </summary>
    public static int[] ITEM_PRICE = { 1000, 500, 500, 1000, 800, 800 };
    //  道具效果: [1] 拾取碰撞框倍数 [2] 开局冲刺秒数 [4] 最大速度增加 [5] 加速度增加
    public static float[] ITEM_ATTRIBUTE = { 0f, 1.5f, 3f, 0f, 2f, 2f };

    //  名次
    public const int RANK_LEVEL_ONE = 1;
    public const int RANK_LEVEL_TWO = 2;
    public const int RANK_LEVEL_THREE = 3;
    public const int RANK_LEVEL_FOUR = 4;   //未获得名次

    //  体力
    public const int PHYSICL_REDUCE = 1;    //每局消耗
    public const int PHYSICL_MAX = 10;      //上限
    /// <summary>
    /// At 300 seconds per point, refilling from 0 to the cap of 10 takes 3000 seconds, or 50
    /// minutes.
    /// </summary>
    public const int PHYSICL_ADD_TIME = 300;//恢复一点的秒数

    //  操作方式 0 按键 1 重力
    public static int DIR_MODE = 0;
    //  转弯角速度 (按操作方式)
    public static float[] MIN_ANGLE = { 20f, 10f };
    /// <summary>
    /// Paired by index with MIN_ANGLE, so key mode 0 turns within 20 to 40 and tilt mode 1 within
    /// 10 to 30.
    /// </summary>
    public static float[] MAX_ANGLE = { 40f, 30f };

    //  加速: [0] 加速带 [1] 氮气
    public static float[] ADDSPEED_AREAORNITROGEN = { 3f, 5f };

    //  重力加速度 (被击飞的物体下落)
    public const float G = 9.8f;

    //  无目标导弹飞行该距离后自爆 (锁定范围 sqrt(4000) 之外)
    public const float MISSLEATTACKDIS = 64f;

    //  秒 -> "mm:ss"
    public static string GetTimeString(int nSecond)
    {
        // For example, 125 gives "02:05". Minutes are not capped at 59, so 3725 gives "62:05". A
        // negative input puts a minus sign on both parts, because / and % keep the sign.
        return string.Format("{0:00}:{1:00}", nSecond / 60, nSecond % 60);
    }
}
