/*
 * Holds the game's gift-pack definitions in memory and answers lookups by template id or by SDK
 * id. m_Create fills m_List with thirty GiftTemplate objects built from literal values: ids 1
 * through 20 in ascending order, then ids 201 through 210. GetTemplate relies on that insertion
 * order to jump straight to a list slot, and it scans only when the slot holds a different id.
 * m_GetTemplateOfSdkID always scans from the front. Both lookups return null until m_Create has
 * run, because the constructor leaves the list empty.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Has no static state: each instance owns its own list, so templates created through one instance
/// are not seen by lookups on another.
/// </summary>
public class GiftTemplateManager
{
    /// <summary>
    /// Public and untyped, so any caller can add, remove or reorder entries. Both lookups cast
    /// every element they read to GiftTemplate, so an element of another type makes them throw
    /// InvalidCastException. Positions matter: GetTemplate expects id k at index k-1 for ids 1 to
    /// 20, and ids 201 to 210 at indices 20 to 29.
    /// </summary>
    public ArrayList m_List = new ArrayList();
    /// <summary>
    /// Does no setup, so m_Create must be called before any lookup can succeed.
    /// </summary>
    public GiftTemplateManager()
    {
        
    }
    
    /// <summary>
    /// Returns the template whose m_nId equals nId, or null. The id is first turned into a
    /// one-based slot number and that slot is checked directly. The whole list is scanned only on a
    /// mismatch, so a lookup in a list built by m_Create costs one comparison.
    /// </summary>
    public GiftTemplate GetTemplate(int nId)
    {
        int nIndex = nId;
        // Ids 201 to 210 are added straight after the 20 regular ids, so subtracting 180 gives
        // slots 21 to 30. Example: 205 becomes 25, which is index 24, the fifth entry after id 20,
        // and that entry holds id 205.
        if (nId >= 201 && nId <= 210)
            nIndex -= 180;
        // The range check guards the indexer. Id 0 or a negative id gives no slot. An id past the
        // list length, such as 211 with 30 entries, returns null here without reaching the scan
        // below, as does any id on an empty list.
        if (nIndex > 0 && nIndex - 1 < m_List.Count)
        {
            GiftTemplate tmp = (GiftTemplate)m_List[nIndex - 1];
            // The id is compared rather than trusted, so the fast path only succeeds while the
            // list keeps m_Create's order. A reordered list still finds the entry through the scan
            // below.
            if (tmp.m_nId == nId)
                return tmp;
            // Fallback linear scan, reached only when the slot exists but holds another id.
            // Example: id 21 maps to index 20, which holds 201, and the scan finds no 21, so the
            // method returns null.
            for (int i = 0; i < m_List.Count; i++)
            {
                tmp = (GiftTemplate)m_List[i];
                if (tmp.m_nId == nId)
                    return tmp;
            }
        }
        // Reached for negative, zero, out-of-range and unmatched ids alike, so a caller cannot
        // tell these cases apart from the null.
        return null;
    }
    
    /// <summary>
    /// Returns the first template in list order whose m_nSdk_Id equals id, or null when none does.
    /// Nonzero ids 1 to 15 each occur on exactly one template. Id 0 is shared by every free
    /// template, so a query for 0 returns the id 1 template, because it is added first.
    /// </summary>
    public GiftTemplate m_GetTemplateOfSdkID(int id)
    {
        for (int i = 0; i < m_List.Count; i++)
		{
			if (((GiftTemplate)m_List[i]).m_nSdk_Id == id)
			{
				return (GiftTemplate)m_List[i];
			}
		}
        return null;
    }
    
    /// <summary>
    /// Appends the thirty built-in templates to m_List. It does not clear the list first, so a
    /// second call adds another thirty copies after the first. Lookups keep returning the first
    /// copies, because the fast path hits the original slots and both scans stop at the first
    /// match.
    /// </summary>
    public void m_Create()
    {
        // One variable is reused for every block. Each block assigns it a new GiftTemplate, so
        // earlier entries already in the list are not touched by later assignments.
        GiftTemplate template = null; 
        
        template = new GiftTemplate();
		// Ids 1 to 20 are added in ascending order, so id k lands at index k-1, which is the
		// position GetTemplate's direct lookup reads.
		template.m_nId = 1;
		template.m_strName = "免费大礼包";
		template.m_nSdk_Id = 0;
		template.m_strIcon = "libaotubiao";
		template.m_strIcon_Shop = "libaotubiao";
		template.m_strLogo = string.Empty;
        // Every template gets a three-element price array; the free templates set all three slots
        // to zero.
        template.m_nPrice = new float[]{0,0,0};
		// Each m_nContent entry is a pair of a reward code and an amount. Here code 8 gets amount
		// 1 and code 7 gets amount 1000, matching the x1 and x1000 in m_strDes. Nothing in this
		// class derives the text from the pairs, so changing one means changing the other by hand.
		template.m_nContent = new int[][]{new int[]{8,1},new int[]{7,1000}};
		template.m_nFrame = 4;
		template.m_strDes_Flag = "libao_flag2";
		template.m_strDes = "体力x1，金币x1000";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 2;
        template.m_strName = "免费爱心大礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = "libaotubiao";
		template.m_strLogo = string.Empty;
        template.m_nPrice = new float[]{0,0,0};
        template.m_nContent = new int[][]{new int[]{7,150}};
		template.m_nFrame = 1;
		template.m_strDes_Flag = "libao_flag2";
        template.m_strDes = "金币x150";
		this.m_List.Add(template);

        template = new GiftTemplate();
        template.m_nId = 3;
        template.m_strName = "免费技巧手套礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = "libaotubiao";
		template.m_strLogo = string.Empty;
        template.m_nPrice = new float[]{0,0,0};
        template.m_nContent = new int[][]{new int[]{2,1}};
		template.m_nFrame = 3;
		template.m_strDes_Flag = "libao_flag2";
        template.m_strDes = "技巧手套x1";
		this.m_List.Add(template);

        template = new GiftTemplate();
        template.m_nId = 4;
        template.m_strName = "免费开局冲刺礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = "libaotubiao";
		template.m_strLogo = string.Empty;
        template.m_nPrice = new float[]{0,0,0};
        template.m_nContent = new int[][]{new int[]{3,1}};
		template.m_nFrame = 3;
		template.m_strDes_Flag = "libao_flag2";
        template.m_strDes = "开局冲刺x1";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 5;
        template.m_strName = "新手激励";
		template.m_nSdk_Id = 1;
        template.m_strIcon = "libao_xishou";
        template.m_strIcon_Shop = "libao_xishou";
        template.m_strLogo = "caozhi";
        // This is the only template whose prices are nonzero yet differ across the three slots,
        // and the only one with sdk id 1.
        template.m_nPrice = new float[]{ 0.01f, 0.1f, 0.1f };
        template.m_nContent = new int[][] {new int[] { 7,200} };
		template.m_nFrame = 1;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "金币x200";
		this.m_List.Add(template);

        template = new GiftTemplate();
        template.m_nId = 6;
        template.m_strName = "幸运大礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libao_zhufu";
        template.m_strIcon_Shop = "libao_zhufu";
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 7, 1000} };
		template.m_nFrame = 1;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "金币x1000";
		this.m_List.Add(template);
        
        // Every template from here through id 20 is paid: each has a nonzero m_nSdk_Id and the
        // same nonzero price in all three slots, so m_GetTemplateOfSdkID can map each of them back
        // to exactly one entry.
        template = new GiftTemplate();
        template.m_nId = 7;
        template.m_strName = "20体力";
		template.m_nSdk_Id = 2;
        template.m_strIcon = "tilitubiao2";
        template.m_strIcon_Shop = "shop_tilitubiao2";
        template.m_strLogo = "wuzhe";
        template.m_nPrice = new float[] { 20, 20, 20 };
        template.m_nContent = new int[][] { new int[] { 8,20} };
		template.m_nFrame = 2;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "体力x20";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 8;
        template.m_strName = "5体力";
		template.m_nSdk_Id = 3;
        template.m_strIcon = "tilitubiao";
        template.m_strIcon_Shop = "shop_tilitubiao1";
        template.m_strLogo = "liuzhe";
        template.m_nPrice = new float[] { 8, 8, 8 };
        template.m_nContent = new int[][] { new int[] { 8,5} };
		template.m_nFrame = 2;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "体力x5";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 9;
        template.m_strName = "极速燃料箱";
		template.m_nSdk_Id = 8;
        template.m_strIcon = "danqitubiao2";
        // An empty shop icon, as on ids 201 to 210; nothing in this class reads the icon fields.
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 4, 4, 4 };
        template.m_nContent = new int[][] { new int[] { 4,3 } };
		template.m_nFrame = 3;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "氮气x3";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 10;
        template.m_strName = "大型金币宝箱";
		template.m_nSdk_Id = 5;
        template.m_strIcon = "jinbitubiao3";
        template.m_strIcon_Shop = "shop_jinbitubiao1";
        template.m_strLogo = "xianshi";
        template.m_nPrice = new float[] { 16, 16, 16 };
        template.m_nContent = new int[][]{new int[]{7,80000}};
		template.m_nFrame = 1;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "金币x80000";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 11;
        template.m_strName = "中型金币宝箱";
		template.m_nSdk_Id = 6;
        template.m_strIcon = "jinbitubiao2";
        template.m_strIcon_Shop = "shop_jinbitubiao1";
        template.m_strLogo = "caozhi";
        template.m_nPrice = new float[] { 8, 8, 8 };
        template.m_nContent = new int[][] {new int[] { 7,30000} };
		template.m_nFrame = 1;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "金币x30000";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 12;
        template.m_strName = "金币宝箱";
		template.m_nSdk_Id = 7;
        template.m_strIcon = "jinbitubiao1";
        template.m_strIcon_Shop = "public_gold";
        template.m_strLogo = "chanxiao";
        template.m_nPrice = new float[] { 2, 2, 2 };
        template.m_nContent = new int[][] { new int[] { 7,3000} };
		template.m_nFrame = 1;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "金币x3000";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 13;
        template.m_strName = "限时大宝箱";
		template.m_nSdk_Id = 9;
        template.m_strIcon = "libao_xianshi";
        template.m_strIcon_Shop = "libao_xianshi";
        template.m_strLogo = "xianshi";
        template.m_nPrice = new float[] { 8, 8, 8 };
        template.m_nContent = new int[][] { new int[] { 2,1}, new int[] { 3,1}, new int[] { 4,1}, new int[] { 1,1}};
		template.m_nFrame = 6;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "技巧手套x1，开局冲刺x1，氮气x1，导弹x1";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 14;
        template.m_strName = "神秘金币宝箱";
		template.m_nSdk_Id = 4;
        template.m_strIcon = "jinbitubiao3";
        template.m_strIcon_Shop = "shop_jinbitubiao1";
        template.m_strLogo = "xianshi";
        template.m_nPrice = new float[] { 28, 28, 28 };
        template.m_nContent = new int[][] { new int[] { 7,150000} };
		template.m_nFrame = 1;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "金币x150000";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 15;
        template.m_strName = "哈雷蓝鸟套装";
        template.m_nSdk_Id = 10;
        template.m_strIcon = "libao_moto4";
        template.m_strIcon_Shop = "libao_moto4";
        template.m_strLogo = "xianshi";
        template.m_nPrice = new float[] { 28, 28, 28 };
        // Within any one template each reward code appears once; this pack has five pairs, and its
        // description names five rewards.
        template.m_nContent = new int[][] { new int[] { 10,1}, new int[] { 7,10000}, new int[] { 1,4}, new int[] { 2,4}, new int[] { 3,4} };
        template.m_nFrame = 7;
        template.m_strDes_Flag = "libao_flag1";
        template.m_strDes = "解锁哈雷蓝鸟，金币x10000，导弹x4，技巧手套x4，开局冲刺x4";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 16;
        template.m_strName = "导弹补给箱";
		template.m_nSdk_Id = 11;
        template.m_strIcon = "libao_daodan";
        template.m_strIcon_Shop = "libao_daodan";
        template.m_strLogo = "caozhi";
        template.m_nPrice = new float[] { 8, 8, 8 };
        template.m_nContent = new int[][] {new int[] { 1,6} };
		template.m_nFrame = 3;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "导弹x6";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 17;
        template.m_strName = "侠盗战利品";
		template.m_nSdk_Id = 12;
        template.m_strIcon = "libao_tonguan";
        template.m_strIcon_Shop = "libao_tonguan";
        template.m_strLogo = "caozhi";
        template.m_nPrice = new float[] { 16, 16, 16 };
        template.m_nContent = new int[][] { new int[] { 2,2}, new int[] { 8,2}, new int[] { 1,2}, new int[] { 7,10000} };
		template.m_nFrame = 6;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "技巧手套x2，体力x2，导弹x2，金币x10000";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 18;
        template.m_strName = "侠盗补给品";
		template.m_nSdk_Id = 13;
        template.m_strIcon = "libao_chuanguan";
        template.m_strIcon_Shop = "libao_chuanguan";
        template.m_strLogo = "rexiao";
        template.m_nPrice = new float[] { 20, 20, 20 };
        template.m_nContent = new int[][] { new int[] { 8,2}, new int[] { 1,2}, new int[] { 2,2}, new int[] { 3,2}, new int[] { 4,2}, new int[] { 5,2}, new int[] { 6,2} };
		template.m_nFrame = 9;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "体力x2，导弹x2，技巧手套x2，氮气x2，开局冲刺x2，爆发增速x2，润滑套件x2";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 19;
        template.m_strName = "极限豪华补给箱";
		template.m_nSdk_Id = 14;
        template.m_strIcon = "libao_haohua";
        template.m_strIcon_Shop = "libao_haohua";
        template.m_strLogo = "xianshi";
        template.m_nPrice = new float[] { 30, 30, 30 };
        template.m_nContent = new int[][] { new int[] { 8,10}, new int[] { 1,10}, new int[] { 2,10}, new int[] { 3,10}, new int[] { 4,10}, new int[] { 7,10000} };
		template.m_nFrame = 8;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "体力x10，导弹x10，技巧手套x10，氮气x10，开局冲刺x10，金币x10000";
		this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 20;
        template.m_strName = "三星补给装备";
		template.m_nSdk_Id = 15;
        template.m_strIcon = "libao_haohua";
        template.m_strIcon_Shop = "libao_haohua";
        template.m_strLogo = "caozhi";
        template.m_nPrice = new float[] { 30, 30, 30 };
        template.m_nContent = new int[][] { new int[] { 2,10}, new int[] { 3,10}, new int[] { 4,10}, new int[] { 5,10}, new int[] { 6,10}, new int[] { 7,10000} };
		template.m_nFrame = 8;
		template.m_strDes_Flag = "libao_flag4";
        template.m_strDes = "技巧手套x10，氮气x10，开局冲刺x10，爆发增速x10，润滑套件x10，金币x10000";
		this.m_List.Add(template);
        
        // The second group, ids 201 to 210, has to stay contiguous and directly after id 20,
        // because GetTemplate maps these ids to indices 20 to 29 by subtracting 180. Inserting a
        // template before this point shifts them, and they are then found only through the scan.
        template = new GiftTemplate();
        template.m_nId = 201;
        template.m_strName = "体验礼包";
		// All ten templates in this group are free, with sdk id 0 and zero prices.
		// m_GetTemplateOfSdkID therefore never returns any of them, since a query for id 0 stops
		// at the id 1 template first.
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 1,1}, new int[] { 4,1} };
		template.m_nFrame = 4;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "导弹x1，氮气x1";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 202;
        template.m_strName = "爆发礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 3,2}, new int[] { 5,1} };
		template.m_nFrame = 4;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "开局冲刺x2，爆发增速x1";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 203;
        template.m_strName = "暴走礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 3,1}, new int[] { 4,1}, new int[] { 6,1}, new int[] { 5,1} };
		template.m_nFrame = 6;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "开局冲刺x1，氮气x1，润滑套件x1，爆发增速x1";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 204;
        template.m_strName = "战斗礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 1,2} };
		template.m_nFrame = 3;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "导弹x2";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 205;
        template.m_strName = "极速礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 6,1}, new int[] { 5,1} };
		template.m_nFrame = 3;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "润滑套件x1，爆发增速x1";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 206;
        template.m_strName = "不屈礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 4,2}, new int[] { 3,1} };
		template.m_nFrame = 3;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "氮气x2，开局冲刺x1";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 207;
        template.m_strName = "幸运礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 3,2}, new int[] { 2,3} };
		template.m_nFrame = 3;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "开局冲刺x2，技巧手套x3";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 208;
        template.m_strName = "欢乐礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 8,3} };
		template.m_nFrame = 2;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "体力x3";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        template.m_nId = 209;
        template.m_strName = "强化礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        template.m_nContent = new int[][] { new int[] { 7,5000} };
		template.m_nFrame = 1;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "金币x5000";
        this.m_List.Add(template);
        
        template = new GiftTemplate();
        // This is the last entry, so after m_Create the list holds 30 items. That count is what
        // GetTemplate's range check compares against when id 210 maps to index 29.
        template.m_nId = 210;
        template.m_strName = "友情礼包";
		template.m_nSdk_Id = 0;
        template.m_strIcon = "libaotubiao";
        template.m_strIcon_Shop = string.Empty;
        template.m_strLogo = string.Empty;
        template.m_nPrice = new float[] { 0, 0, 0 };
        // Amounts are plain ints copied into the text, so the 1888 here must also be updated in
        // m_strDes if it changes.
        template.m_nContent = new int[][] { new int[] { 8,2}, new int[] { 7,1888} };
		template.m_nFrame = 4;
		template.m_strDes_Flag = "libao_flag3";
        template.m_strDes = "体力x2，金币x1888";
        this.m_List.Add(template);
    }
}
