/*
 * Holds game-wide state as public static fields with no methods, so any script can read or
 * overwrite any value directly through the type name. Every list and both dictionaries are created
 * by field initializers, so they start empty rather than null. Other fields start at their
 * defaults (zero, false, null strings), except TotalWater at 3000 and TotalGlod at 5000. The two
 * Vector3-keyed dictionaries match keys only on exactly equal components, because Dictionary
 * compares keys with Equals rather than Unity's tolerant == operator. The Debug alias picks
 * UnityEngine's logger over the one in System.Diagnostics.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using UnityEngine.UI;
using DG.Tweening;
using Debug = UnityEngine.Debug;

/// <summary>
/// Not static and not a MonoBehaviour, yet every member is static, so an instance of it carries no
/// state.
/// </summary>
public class DataManager
{
    public static double TotalMoney;                      //金币总数
    public static double TotalWater = 3000;
    public static double TotalGlod = 5000;
    public static double PartTotalGlod;
    public static double PartTotalRedBag;
    /// <summary>
    /// Public and not readonly, so another script can replace the list object itself, not only its
    /// contents.
    /// </summary>
    public static List<int> _GuoShiNum=new List<int>();         //采摘果实数量
    public static int level;                              //用户等级
    public static double Exp;                             //用户经验
    public static double TotalRedBag = 0;                 //红包
    public static int huoYueDay;                          //用户活跃度
    public static int recordTime;                         //用于记录当前时间小时数
    public static int recordStealTimes;                   //用于记录偷水滴次数
    /// <summary>
    /// Stays null until something assigns it, so string checks on it must allow for null.
    /// </summary>
    public static string user_info_id;                    //用户cardID
    public static int dynamic_num;                        //记录动态数量
    /// <summary>
    /// These three lists are separate, and nothing here keeps their lengths equal, so any pairing
    /// by index among Auto_ID, AutoFruits and AutoWater depends only on the code that fills them.
    /// </summary>
    public static List<int> Auto_ID = new List<int>();          //玩家自动播种的果树ID集合
    public static List<int> AutoFruits = new List<int>();       //玩家自动播种的果树数量
    public static List<int> AutoWater = new List<int>();        //玩家自动浇灌的水滴数量
    public static List<RobotDynamic> robotDynamicIns = new List<RobotDynamic>();   //机器人偷水滴
    public static List<int> isvideoLock = new List<int>();      //设置视频解锁关卡的状态
    public static List<int> isPlant = new List<int>();          //设置种子激励视频状态
    /// <summary>
    /// Holds bools, while isvideoLock and isPlant keep their states as ints.
    /// </summary>
    public static List<bool> isCollect = new List<bool>();      //设置采摘状态
    public static bool isDynamic;                         //是否弹出大喇叭
    public static bool isPlay;                            //玩家第一次正式游戏
    public static bool isFirstLogin;                      //玩家第一次登录此账号
    public static bool _isHavaTree;                       //是否有树
    public static int treeId;                             //树的图片ID
    public static int treeIdPic;                          //果树图片
    public static double treeSlider;                      //记录树的等级
    public static double UserSlider;                      //记录玩家等级
    public static bool getTree;                           //获得一棵新的树
    public static bool OpenProps;                         //点击降雨
    public static int Steal_two;                          //可以去偷好友水滴的次数控制
    public static List<int> timeRewardMoney=new List<int>();    //记录对应时间奖励金币数量
    public static int saveMoney;                          //储蓄罐金币
    public static int saveMoneyWithdraw;                  //储蓄罐剩余提现额
    public static List<int> collectFruitNum = new List<int>();  //存储收集的果子数量
    public static int saveFlag;                           //储蓄罐打开循环(储蓄罐是否摇动标志)
    /// <summary>
    /// Like dateDay and recordStealDay, this starts null rather than empty.
    /// </summary>
    public static string saveDate;                        //储蓄罐记录游戏开始时的时间
    public static int timeRewardFlag;                     //定时奖励是否开启标志
    public static int timeRewardDays;                     //记录触发定时奖励的时间(天数)
    public static double rewardTotalMoney;                //定时奖励剩余总额
    public static string dateDay;                         //时间
    public static int adNumPerDay;                        //视频广告次数记录
    public static int insertAdNum;                        //插屏广告次数记录
    public static int isGetWindow;                        //弹框表
    public static int YinDaoId;                           //新手引导计数器
    public static bool IsOverYinDao;                      //引导是否完成
    public static string recordStealDay;                  //记录偷水时间
    public static bool a;
    public static bool a1;
    public static bool a2;
    public static bool a3;
    public static bool a4;




    // //机器人浇水  动态记录  1胡桃  2桃子 3芒果  1金币  2红包
    public static Dictionary<Vector3,int> recordWater_1 = new Dictionary<UnityEngine.Vector3, int>();

    // //自己浇水  记录
    public static Dictionary<Vector3, int> recordWater_2 = new Dictionary<UnityEngine.Vector3, int>();

    //场上存储果子格子最大显示数量
    public static List<GameObject> game = new List<GameObject>();
}
