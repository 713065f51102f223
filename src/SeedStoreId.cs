/*
 * Holds string ids as public static fields whose values repeat their names. SeedStoreId lists seed
 * shop ids 1001 to 1011, and DetailId lists six-digit event ids whose first four digits group them
 * by page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 种子编号
/// </summary>
public class SeedStoreId
{
    #region 种子商店种子名
    /// <summary>
    /// The ids are declared out of numeric order. The fields are static but not readonly, so any
    /// code can reassign them.
    /// </summary>
    public static string m_1001 = "1001";
    public static string m_1009 = "1009";
    public static string m_1008 = "1008";
    public static string m_1010 = "1010";
    public static string m_1007 = "1007";
    public static string m_1006 = "1006";
    public static string m_1002 = "1002";
    public static string m_1004 = "1004";
    public static string m_1005 = "1005";
    public static string m_1011 = "1011";
    public static string m_1003 = "1003";
    #endregion
}

/// <summary>
/// Analytics event ids for NorroBexCallback.eventRidPost. Each region is one page, e.g. 1003xx is
/// fruit selling and 1005xx the storehouse.
/// </summary>
public class DetailId
{
    #region 埋点
    #region 树升级
    /// <summary>
    /// Tree upgrade page: ten ids, 100201 to 100210.
    /// </summary>
    public static string m_100201 = "100201";
    public static string m_100202 = "100202";
    public static string m_100203 = "100203";
    public static string m_100204 = "100204";
    public static string m_100205 = "100205";
    public static string m_100206 = "100206";
    public static string m_100207 = "100207";
    public static string m_100208 = "100208";
    public static string m_100209 = "100209";
    public static string m_100210 = "100210";
    #endregion
    #region 果实售卖
    /// <summary>
    /// Fruit selling page. WareHouse.SellWindow builds (100301 + i).ToString() rather than reading
    /// these fields, so for fruit index 2 it posts "100303", the same string as m_100303.
    /// SellAllWindow posts m_100306.
    /// </summary>
    public static string m_100301 = "100301";
    public static string m_100302 = "100302";
    public static string m_100303 = "100303";
    public static string m_100304 = "100304";
    public static string m_100305 = "100305";
    public static string m_100306 = "100306";
    public static string m_100307 = "100307";
    #endregion
    #region 商城页
    /// <summary>
    /// Shop page, 100401 to 100407.
    /// </summary>
    public static string m_100401 = "100401";
    public static string m_100402 = "100402";
    public static string m_100403 = "100403";
    public static string m_100404 = "100404";
    public static string m_100405 = "100405";
    public static string m_100406 = "100406";
    public static string m_100407 = "100407";
    #endregion
    #region 仓库
    /// <summary>
    /// Storehouse page, 100501 to 100505.
    /// </summary>
    public static string m_100501 = "100501";
    public static string m_100502 = "100502";
    public static string m_100503 = "100503";
    public static string m_100504 = "100504";
    public static string m_100505 = "100505";
    #endregion
    #region 种植园
    /// <summary>
    /// Plantation page, 100601 to 100611.
    /// </summary>
    public static string m_100601 = "100601";
    public static string m_100602 = "100602";
    public static string m_100603 = "100603";
    public static string m_100604 = "100604";
    public static string m_100605 = "100605";
    public static string m_100606 = "100606";
    public static string m_100607 = "100607";
    public static string m_100608 = "100608";
    public static string m_100609 = "100609";
    public static string m_100610 = "100610";
    public static string m_100611 = "100611";
    #endregion
    #region 福利页
    /// <summary>
    /// Welfare page, 100701 to 100706.
    /// </summary>
    public static string m_100701 = "100701";
    public static string m_100702 = "100702";
    public static string m_100703 = "100703";
    public static string m_100704 = "100704";
    public static string m_100705 = "100705";
    public static string m_100706 = "100706";
    #endregion
    #region 幸运玩家
    /// <summary>
    /// The lucky player page has a single id.
    /// </summary>
    public static string m_100801 = "100801";
    #endregion
    #endregion
}
