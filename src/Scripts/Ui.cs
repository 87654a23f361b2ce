/*
 * Runs the main game screen's UI for a merge-style idle game, keeping gold, levels and berth
 * contents in PlayerPrefs so they survive restarts. On the "game" scene, start_game checks for a
 * pending offline reward, rebuilds the screen from saved keys and schedules pirate and drift
 * spawns. Buying a spirit finds a free berth, charges a cost that rises with each purchase of that
 * level, and then calls generating. generating places the draggable image and, through mship, a
 * matching sea ship that shares the berth name as its sign. Island and command upgrades, tips,
 * offline rewards and ads all write the same gold key and then refresh the gold label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Ui : MonoBehaviour
{
    /// <summary>
    /// Public static value; no code in this class reads it.
    /// </summary>
    public static int max_ship = 35;

    public int max_command = 99;

    /// <summary>
    /// The nine island anchors are filled in Awake from the first nine children of the island
    /// container, so other scripts can reach them statically.
    /// </summary>
    public static GameObject IslandPoint1;

    public static GameObject IslandPoint2;

    public static GameObject IslandPoint3;

    public static GameObject IslandPoint4;

    public static GameObject IslandPoint5;

    public static GameObject IslandPoint6;

    public static GameObject IslandPoint7;

    public static GameObject IslandPoint8;

    public static GameObject IslandPoint9;

    /// <summary>
    /// Holds either "command" or "island" plus a suffix, set by _ident; up_tips and up_island use
    /// it as the PlayerPrefs level key and the sprite name.
    /// </summary>
    private string island_ident;

    private bool _empty = true;

    private int max_island = 30;

    private int off_gold;

    /// <summary>
    /// Offline time units used in the reward formula; starts at 6 and is recomputed by offline_time
    /// before off_getgold uses it.
    /// </summary>
    private int off_t=6;

    /// <summary>
    /// Pending offline reward, set in start_game and paid out by one_off or two_off.
    /// </summary>
    public static int c_gold;

    private void Awake()
    {
        // An aspect ratio of 0.5625 or wider matches the canvas to height (1); narrower matches it
        // to width (0). For example, 1080x1920 gives exactly 0.5625, so it matches height, while
        // 1080x2340 gives about 0.46, so it matches width.
        double _h = (double)Screen.currentResolution.width / Screen.currentResolution.height;
        //逻辑分辨率
        float _cn = _h >= 0.5625f ? 1 : 0;
        //判断dpi因数
        transform.GetComponent<CanvasScaler>().matchWidthOrHeight = _cn;
        set_island_points();
    }

    private void Start()
    {
        // Runs on every scene; the rest of the setup runs only when the active scene is named
        // "game".
        Advertisement.Initialize("YOUR_GAME_ID");
        //获取场景后判断要进行哪些初始化  
        if (SceneManager.GetActiveScene().name == "game")
        {
            start_game();
        }
    }

    private void Update()
    {
        // Escape only opens the confirmation panel; the game quits through comfirm_exit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitgame();
        }
    }

    /// <summary>
    /// 界面跳转
    /// </summary>
    /// <param name="name"></param>
    public void LoadSceneByName(string name)
    {
        SceneManager.LoadScene(name);
    }

    /// <summary>
    /// 删除存档
    /// </summary>
    public void dele()
    {
        // Clears every PlayerPrefs key, including gold, levels, berth contents and the offline
        // flag.
        PlayerPrefs.DeleteAll();
    }

    public void dele_key(string _key)
    {
        PlayerPrefs.DeleteKey(_key);
    }

    /// <summary>
    /// 退出游戏的询问
    /// </summary>
    private void exitgame()
    {
        transform.Find("Exitgame").gameObject.SetActive(true);
    }
    /// <summary>
    /// 离线后退出
    /// </summary>
    public void comfirm_exit()
    {
        // The exit time must be saved before the flag is set, so that next launch's offline_time
        // has a timestamp to measure against.
        get_off_time();
        PlayerPrefs.SetInt("离线", 1);
        Application.Quit();
    }

    /// <summary>
    /// 泊位是否有空缺，有的话就生成灵
    /// </summary>
    /// <param name="Lv"></param>
    public void _isempty(int Lv)
    {
        // Reset before each search, because find_berth can only clear this flag and never sets it
        // back.
        _empty = true;
        string _berth = "ship1";
        find_berth(ref _berth);
        if (_empty)
        {
            int _cost = 0;
            // Level 1 is free. For other levels the cost depends on how many of that level were
            // already bought.
            how_much(ref _cost, Lv);
            //调用花费表
            if (PlayerPrefs.GetInt("金币", 0) >= _cost)
            {
                PlayerPrefs.SetInt("金币", PlayerPrefs.GetInt("金币", 0) - _cost);
                if (Lv != 1)
                    PlayerPrefs.SetInt(Lv.ToString(), PlayerPrefs.GetInt(Lv.ToString(), 0) + 1);
                GameObject.Find("UI/game/gold/gold_num").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();

                // _berth is the first empty berth that find_berth found.
                generating(_berth, Lv);
                //生成
            }
            else
                show_tips("匿数量不足");
        }
        else
        {
            show_tips("符阵已满，可清理掉不需要的灵");
        }
    }

    /// <summary>
    /// 生成可拖动的灵
    /// </summary>
    /// <param name="berth"></param>
    public static void generating(string berth, int Lv)
    {
        // The "Frefab/Image" prefab is expected to carry a touch_drag component; its level is set
        // so drags and merges know what it holds.
        GameObject _temp = (GameObject)Instantiate(Resources.Load("Frefab/Image"));
        GameObject berths = GameObject.Find("UI/game/ship/" + berth);
        _temp.transform.SetParent(berths.transform, false);
        _temp.transform.localScale = Vector3.one;
        _temp.transform.localPosition = Vector3.zero;
        _temp.transform.localRotation = Quaternion.identity;
        _temp.transform.name = "Image";
        _temp.GetComponent<touch_drag>().level = Lv;
        //装载数据
        mship(berth, Lv);

        string _path = "air" + Lv.ToString();
        _temp.transform.GetComponent<Image>().sprite = Resources.Load("Ui/public/" + _path, typeof(Sprite)) as Sprite;
        // The Newship object's AudioSource plays on every spawn, including when read_record
        // restores saved berths.
        GameObject.Find("UI/game/Newship").transform.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// 海域界面的ship生成
    /// </summary>
    /// <param name="_sign"></param>
    /// <param name="_lv"></param>
    public static void mship(string _sign, int _lv)
    {

        GameObject _temp = (GameObject)Instantiate(Resources.Load("Frefab/m_ship"));
        GameObject ship = GameObject.Find("UI/game/sea/island_ship/ship");
        _temp.transform.SetParent(ship.transform, false);
        _temp.transform.localScale = Vector3.one;
        // Ships enter the sea panel at local x 450.
        _temp.transform.localPosition = new Vector3(450, 0, 0);
        _temp.transform.localRotation = Quaternion.identity;
        _temp.GetComponent<m_ship>().level = _lv;
        _temp.GetComponent<m_ship>().sign = _sign;

        // Storing the level under the berth name lets read_record rebuild this berth on the next
        // launch. Setting it back to 0 in del_mship marks the berth as empty.
        PlayerPrefs.SetInt(_sign, _lv);
        string _path = "air" + PlayerPrefs.GetInt(_sign, 0).ToString();
        _temp.transform.Find("form").gameObject.GetComponent<Image>().sprite = Resources.Load("Ui/public/" + _path, typeof(Sprite)) as Sprite;
    }

    public static void del_mship(string _sign)
    {
        Debug.Log(_sign);
        Transform mship = GameObject.Find("UI/game/sea/island_ship/ship").transform;
        Transform ship = GameObject.Find("UI/game/ship").transform;
        foreach (Transform child in mship)
        {
            // Destroys every sea ship whose sign matches, not only the first one.
            if (child.GetComponent<m_ship>().sign == _sign)
            {
                Destroy(child.gameObject);
            }
        }
        foreach (Transform child in ship)
        {
            if (child.name == _sign)
            {
                // The berth itself stays; only its "Image" child is destroyed, so the berth shows
                // as empty again.
                Destroy(child.transform.Find("Image").gameObject);
            }
        }
        PlayerPrefs.SetInt(_sign, 0);

    }

    /// <summary>
    /// 早期判定
    /// </summary>
    /// <param name="_berth"></param>
    private void find_berth(ref string _berth)
    {
        // Walks the berths in hierarchy order. The first berth with no children wins and ends the
        // loop, and n counts the occupied berths seen before it. For example, if ship1 to ship3
        // are full and ship4 is empty, the result is "ship4" with n = 3. Reaching 18 occupied
        // berths clears _empty. If no berth is empty, the caller's default "ship1" is kept.
        Transform _temp = GameObject.Find("UI/game/ship").transform;
        int n = 0;
        foreach (Transform child in _temp)
        {
            if (child.childCount < 1)
            {
                _berth = child.name;
                break;
            }
            if (child.childCount >= 1)
            {
                n++;
            }
            if (n >= 18)
            {
                _empty = false;
            }

            
        }

    }

    /// <summary>
    /// 计算花费数量　
    /// </summary>
    /// <param name="gold"></param>
    /// <param name="_lv"></param>
    public void how_much(ref int gold, int _lv)
    {
        if (_lv == 1)
            gold = 0;
        else
        {
            int ship_num = PlayerPrefs.GetInt(_lv.ToString(), 0);
            // Math.Pow returns a double, so the division is fractional before the result is
            // truncated. For example, _lv = 3 with 2 bought gives 27 + 27*3/10 = 35.1, which
            // becomes 35.
            gold = (int)(Math.Pow(_lv, 3) + Math.Pow(_lv, 3) * (1 + ship_num) / 10);
        }
    }

    public void ship_clock()
    {
        // Unlocks shop entries whose required commander level is at or below the saved "command"
        // level and shows each entry's price. It uses the same formula as how_much.
        Transform groud = transform.Find("game/shop/shop_g/groud").transform;
        foreach (Transform child in groud)
        {
            //取出x场景需要指挥等级
            string _temp = child.transform.Find("clock").transform.GetComponent<Text>().text.Replace("需术士Lv.", string.Empty);
            // Takes the number left after stripping the label prefix; int.Parse throws if anything
            // other than digits remains.
            int level = int.Parse(_temp);
            //取出所要灵的id
            string _temp_1 = child.name.Replace("frame", string.Empty);
            // Shop entries are named "frame" plus the spirit id, and that id is also the
            // PlayerPrefs key holding the purchase count.
            int id = int.Parse(_temp_1);
            //取出曾经生成过几只
            int ship_num = PlayerPrefs.GetInt(id.ToString(), 0);
            if (level <= PlayerPrefs.GetInt("command", 1))
            {
                child.transform.Find("Button").transform.GetComponent<Button>().interactable = true;
                child.transform.Find("Button/gold").gameObject.SetActive(true);
                child.transform.Find("clock").gameObject.SetActive(false);
                child.transform.Find("Button/gold/Text").transform.GetComponent<Text>().text = ((int)(Math.Pow(id, 3) + Math.Pow(id, 3) * (1 + ship_num) / 10)).ToString();
            }
            
        }
    }

    public void show_tips(string _tips)
    {
        // Moves the tip into view, then hides it two seconds later through Invoke. Each call
        // schedules its own hide.
        GameObject.Find("UI/tips").transform.localPosition=new Vector3(0, 312, 0);
        GameObject.Find("UI/tips").GetComponent<Text>().text = _tips;
        Invoke("del_tips", 2f);
    }

    private void del_tips()
    {
        // Hiding is done by moving the tip off-screen to x 2000, not by deactivating it.
        GameObject.Find("UI/tips").transform.localPosition=new Vector3(2000, 0, 0);
    }

    /// <summary>
    /// 更新界面的标识，根据岛的列表分类
    /// </summary>
    /// <param name="_island"></param>
    public void _ident(string _island)
    {
        // For example, "1_3" becomes "island1_3". That string is the island's level key, its
        // sprite name and its case in up_tips.
        if (_island == "command")
        {
            island_ident = _island;
        }
        else
        {
            island_ident = "island" + _island;
        }
        up_tips();
    }

    /// <summary>
    /// 根据识别信息，劝告玩家处理弹窗
    /// </summary>
    private void up_tips()
    {
        int lv = PlayerPrefs.GetInt(island_ident, 1);

        // The upgrade price is 100*lv + lv³, the same formula up_island charges. For example, lv 2
        // gives 200 + 8 = 208, and lv 1 gives 101.
        int needgold = 100 * lv + (int)Math.Pow(lv, 3);
        Transform _temp = transform.Find("game/up_island/ind_island").transform;
        _temp.transform.GetComponent<Image>().sprite = Resources.Load("Ui/public/" + island_ident, typeof(Sprite)) as Sprite;
        _temp.transform.Find("need").transform.GetComponent<Text>().text = needgold.ToString();
        // Only "command" and island1_1 to island1_9 have description text; any other identifier
        // leaves the previous text in place.
        switch (island_ident)
        {
            case "command":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "白·钰来自古老的术士家族——白家，虽然她目前只是一个见习术士，但拥有无限的潜力。大小异瞳的眼睛拥有洞穿虚假的能力。";
                break;
            case "island1_1":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "不知道是谁的家，总是会聚集许多奇怪的灵。";
                break;
            case "island1_2":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "城市中心的湖泊，有时会有水怪出现，但也只是都市传说而已，没有确实的证据证明水怪的存在。";
                break;
            case "island1_3":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "在整个驼峰半岛都非常有名的商业街，被称作:彩虹街道。因为是一个一直下着雨的城市，每个人都会有一把雨伞,不同颜色的雨伞一同出现在街道时就像是彩虹。";
                break;
            case "island1_4":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "孟夏市第一中学的后山，有古代的城墙遗迹遍布在山腰，后山不远处的岬角是一座公墓。";
                break;
            case "island1_5":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "一座渐渐废弃的游乐园，但是不知什么原因，有人说它还在运营，但是只有特定收到邀请的人才可以进入。";
                break;
            case "island1_6":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "匿数量非常丰富的森林，不知道这里有什么吸引了它们。";
                break;
            case "island1_7":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "不知何年代修建的教堂，教堂的不远处有一棵盘入云端的滕树。最近有听闻，有人在教堂附近看到了圣女的出没。那，应该是无稽之谈吧。";
                break;
            case "island1_8":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "因十几年前的恐怖袭击而被废弃的公园，一直被附近的居民当做处理垃圾的地方，最近有开始修复的动静。";
                break;
            case "island1_9":
                _temp.transform.Find("details").transform.GetComponent<Text>().text = "很有名的旧灯塔，以及很有名的守塔人，有机会想去拜访一下，去聆听那关于【等待】的爱情故事。";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 升级岛
    /// </summary>
    public void up_island()
    {

        if (island_ident == "command")
        {
            int _gold = PlayerPrefs.GetInt("金币", 0);
            int lv = PlayerPrefs.GetInt(island_ident, 1);

            Transform _temp = transform.Find("game/command").transform;

            // The gold check comes before the level cap, so a player at the cap who lacks gold is
            // told the gold is short.
            if (_gold >= (100 * lv + (int)Math.Pow(lv, 3)))//此处为需要的钱
            {
                if (PlayerPrefs.GetInt(island_ident, 1) < max_command)
                {
                    PlayerPrefs.SetInt("金币", _gold - (100 * lv + (int)Math.Pow(lv, 3)));
                    PlayerPrefs.SetInt(island_ident, lv + 1);

                    _temp.transform.Find("Lv").GetComponent<Text>().text = PlayerPrefs.GetInt(island_ident, 1).ToString();

                    GameObject.Find("UI/game/gold/gold_num").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();

                    // A higher commander level lowers the static m_ship.speed by 0.5 per level.
                    // For example, level 20 gives 100 − 10 = 90.
                    m_ship.speed = 100 - PlayerPrefs.GetInt(island_ident, 1) * 0.5f;
                }
                else
                    show_tips("你已经是最高级的术士");
            }
            else
                show_tips("匿数量不足");
        }
        else
        {
            int _gold = PlayerPrefs.GetInt("金币", 0);
            int lv = PlayerPrefs.GetInt(island_ident, 1);

            // Looks up the island object by the same identifier string, so the island child names
            // must match the level keys.
            Transform _temp = transform.Find("game/sea/island_ship/island/" + island_ident).transform;

            if (_gold >= (100 * lv + (int)Math.Pow(lv, 3)))//此处为需要的钱
            {
                // Islands cap at max_island (30) and the commander caps at max_command (99). Both
                // checks compare the level before the increment.
                if (PlayerPrefs.GetInt(island_ident, 1) < max_island)
                {
                    PlayerPrefs.SetInt("金币", _gold - (100 * lv + (int)Math.Pow(lv, 3)));
                    PlayerPrefs.SetInt(island_ident, lv + 1);

                    _temp.transform.Find("Lv").GetComponent<Text>().text = PlayerPrefs.GetInt(island_ident, 1).ToString();

                    GameObject.Find("UI/game/gold/gold_num").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();
                }
                else
                    show_tips("这片区域已经到达最大等级");
            }
            else
                show_tips("匿数量不足");
        }
    }

    /// <summary>
    /// 设置静态变量　
    /// </summary>
    private void set_island_points()
    {
        // GetChild throws if the island container has fewer than nine children.
        IslandPoint1 = transform.Find("game/sea/island_ship/island").GetChild(0).gameObject;
        IslandPoint2 = transform.Find("game/sea/island_ship/island").GetChild(1).gameObject;
        IslandPoint3 = transform.Find("game/sea/island_ship/island").GetChild(2).gameObject;
        IslandPoint4 = transform.Find("game/sea/island_ship/island").GetChild(3).gameObject;
        IslandPoint5 = transform.Find("game/sea/island_ship/island").GetChild(4).gameObject;
        IslandPoint6 = transform.Find("game/sea/island_ship/island").GetChild(5).gameObject;
        IslandPoint7 = transform.Find("game/sea/island_ship/island").GetChild(6).gameObject;
        IslandPoint8 = transform.Find("game/sea/island_ship/island").GetChild(7).gameObject;
        IslandPoint9 = transform.Find("game/sea/island_ship/island").GetChild(8).gameObject;
    }

    /// <summary>
    /// 加载灵获得的金钱
    /// </summary>
    /// <param name="ship"></param>
    /// <param name="island"></param>
    public static void getgold(int ship, int island)
    {
        // Island level counts double. For example, ship 5 and island 3 add 2*3 + 5 = 11 gold.
        int goldnow = PlayerPrefs.GetInt("金币", 0) + (2 * island + ship);
        PlayerPrefs.SetInt("金币", goldnow);
        GameObject.Find("UI/game/gold/gold_num").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();
    }

    /// <summary>
    /// 初始化界面数据
    /// </summary>
    public void read_record()
    {

        //加载钱
        transform.Find("game/gold/gold_num").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();

        Transform _temp = transform.Find("game/sea/island_ship/island").transform;
        Transform _temp_1 = transform.Find("game/ship").transform;

        transform.Find("game/command/Lv").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("command", 1).ToString();

        //加载各岛的级数
        foreach (Transform child in _temp)
        {
            // Islands with no saved level show 1, which matches the default up_tips and up_island
            // use.
            child.transform.Find("Lv").transform.GetComponent<Text>().text = PlayerPrefs.GetInt(child.name, 1).ToString();
        }

        //加载灵
        foreach (Transform lv in _temp_1)
        {
            // A nonzero value is the level of the spirit that was in that berth. generating
            // recreates it, and its mship call saves the same value again.
            int num = PlayerPrefs.GetInt(lv.name, 0);
            
            if (num != 0)
            {
                generating(lv.name, num);
            }
        }
    }

    /// <summary>
    /// 离线收益 
    /// </summary>
    private void off_getgold()
    {
        offline_time();
        //off_t秒
        off_gold = off_t * PlayerPrefs.GetInt("command", 1) + 200;
        transform.Find("game/offline/T_G").gameObject.GetComponent<Text>().text = off_gold.ToString();
    }

    /// <summary>
    /// 离线时间最多按648000秒计算
    /// </summary>
    private void offline_time()
    {
        // Reads the timestamp written by get_off_time in "yyyy-MM-dd HH:mm:ss" format.
        DateTime _exit_time = Convert.ToDateTime(PlayerPrefs.GetString("退出游戏的时间", "1-1-1 1:1:1"));
        TimeSpan _offline = DateTime.Now - _exit_time;

        if ((int)_offline.TotalSeconds <= 36000 * 18)
        {

            // One unit per 1000 seconds offline, plus 1. For example, 5000 seconds gives 5 + 1 =
            // 6.
            off_t = (int)(_offline.TotalSeconds / 1000) + 1;
        }
        else
        {
            // The cap of 36000 * 18 = 648000 seconds gives 648 + 1 = 649 units.
            off_t = 36000 * 18 / 1000 + 1;
        }

    }

    /// <summary>
    /// 加钱这一部分大多数情况下都是在gold或者本地存档操作，但是离线收益和广告奖励则是通过scene
    /// </summary>
    public void plus_gold(int plus)
    {
        // The parameter is reused to hold the new total before it is saved.
        plus = PlayerPrefs.GetInt("金币", 0) + plus;
        PlayerPrefs.SetInt("金币", plus);
        GameObject.Find("UI/game/gold/gold_num").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("金币", 0).ToString();
    }

    /// <summary>
    /// 离线一倍
    /// </summary>
    public void one_off()
    {
        plus_gold(c_gold);
        // Clearing the flag stops start_game from offering the reward again on the next launch.
        PlayerPrefs.SetInt("离线", 0);
    }

    /// <summary>
    /// 离线两倍
    /// </summary>
    public void two_off()
    {
        if (Advertisement.IsReady())
        {
            if (!Advertisement.isShowing)
            {
                // The payout happens in the ad callback: a finished view pays double, and a
                // skipped or failed one pays the single amount.
                Advertisement.Show(new ShowOptions { resultCallback = result => plus_gold(result == ShowResult.Finished ? c_gold * 2 : c_gold) });
            }
        }
        else
        {
            // When no ad is ready, the single reward is paid directly and a tip is shown.
            plus_gold(c_gold);
            show_tips("未能连接到前方的思念，请确认网络状态");
        }
        PlayerPrefs.SetInt("离线", 0);
    }

    /// <summary>
    /// 获得退出时间
    /// </summary>
    private void get_off_time()
    {
        string _time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        PlayerPrefs.SetString("退出游戏的时间", _time);
    }

    /// <summary>
    /// 读取剧情信息
    /// </summary>
    /// <param name="_say"></param>
    /// <param name="_gold"></param>
    public void show_pop(string _say, int _gold)
    {
        // Sets the panel's world position, unlike moveto_in, which uses the local position.
        transform.Find("game/offline").transform.position = new Vector3(0, 0, 0);
        transform.Find("game/offline/say").gameObject.GetComponent<Text>().text = _say;
        transform.Find("game/offline/T_G").gameObject.GetComponent<Text>().text = _gold.ToString();
    }

    /// <summary>
    /// 判断是否出现海盗(有上限)
    /// </summary>
    private void _if_pirate()
    {
        // The random position is drawn on every call, even when no pirate is spawned.
        float x = UnityEngine.Random.Range(-800f, 800f);
        float y = UnityEngine.Random.Range(-600f, 600f);
        Transform evil = transform.Find("game/sea/island_ship/evil").transform;
        // Only one pirate can exist at a time; a new one is spawned only when the evil container
        // is empty.
        if (evil.childCount == 0)
        {
            GameObject _temp = (GameObject)Instantiate(Resources.Load("Frefab/evil"));
            _temp.transform.SetParent(evil.transform, false);
            _temp.transform.localScale = Vector3.one;
            _temp.transform.localPosition = new Vector3(x, y, 0);
            _temp.transform.localRotation = Quaternion.identity;
            // The integer Random.Range excludes its upper bound, so the level runs from the
            // command level to the command level plus 5.
            _temp.transform.GetComponent<EvilSpirit>().level = UnityEngine.Random.Range(PlayerPrefs.GetInt("command", 1), PlayerPrefs.GetInt("command", 1) + 6);
            _warning();
        }
    }

    /// <summary>
    /// 有海盗需要处理的信号
    /// </summary>
    public static void _warning()
    {
        Transform evil_we = GameObject.Find("UI/game/command").transform;
        GameObject _temp = (GameObject)Instantiate(Resources.Load("Frefab/warning"));
        _temp.transform.SetParent(evil_we.transform, false);
        _temp.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        _temp.transform.localPosition = new Vector3(62, 86, 0);
        _temp.transform.localRotation = Quaternion.identity;
        _temp.transform.name = "warning";
        // Clears the static command.ifsay flag while a pirate is active; del_warning sets it back
        // to true.
        command.ifsay = false;
        aide_say("感知到恶灵的存在，目标需要被消灭！");
    }

    public static void del_warning()
    {
        if (GameObject.Find("UI/game/command/warning").gameObject)
        {
            Destroy(GameObject.Find("UI/game/command/warning").gameObject);
        }
        aide_say("恶灵已被消灭城市的安宁得以维护，感谢您。");
        command.ifsay = true;
    }

    /// <summary>
    /// 命令所对话语
    /// </summary>
    /// <param name="_say"></param>
    public static void aide_say(string _say)
    {
        GameObject.Find("UI/game/command/say").transform.GetComponent<Text>().text = _say;

    }

    #region MoveTo

    public void moveto_out(GameObject _g)
    {
        _g.transform.localPosition = new Vector3(2000, 0, 0);
    }
    public void moveto_in(GameObject _g)
    {
        _g.transform.localPosition = new Vector3(0, 0, 0);
    }
    #endregion

    /// <summary>
    /// 图鉴可视
    /// </summary>
    /// <param name="_g"></param>
    public void open_viod(Transform _g)
    {
        foreach (Transform child in _g)
        {
            string id = child.name.Replace("illus_", string.Empty);
            string _ida = "island1_" + id + "图鉴";
            // A catalogue entry becomes clickable only when its key, "island1_" + id + the
            // catalogue suffix, holds exactly 30.
            if (PlayerPrefs.GetInt(_ida, 1) == 30)
            {
                child.transform.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// 图鉴显示
    /// </summary>
    public void show_tujian(int _n)
    {
        string _temp = "island1_" + _n.ToString();
        transform.root.Find("game/show_ka").gameObject.SetActive(true);
        transform.root.Find("game/show_ka/show_illus").transform.GetComponent<Image>().sprite = Resources.Load("Ui/public/" + _temp, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// 海域的遍地黄色标识
    /// </summary>
    private void _drift()
    {
        Transform _temp = transform.Find("game/sea/island_ship/").transform;
        // Each call adds another drift object under the sea panel, and start_game repeats this
        // every 160 seconds.
        GameObject _game = (GameObject)Instantiate(Resources.Load("Frefab/drif_p"));
        _game.transform.SetParent(_temp.transform, false);
        _game.transform.localScale = Vector3.one;
        _game.transform.localPosition = Vector3.zero;
        _game.transform.localRotation = Quaternion.identity;
    }

    public void stop_rain(GameObject _g)
    {
        // Hides the object, then the coroutine re-enables it after 60 seconds.
        _g.SetActive(false);
        StartCoroutine(start_rain(_g));
    }

    IEnumerator start_rain(GameObject _g)
    {
        yield return new WaitForSeconds(60f);
        _g.SetActive(true);
        StopCoroutine(start_rain(_g));
    }

    public void chang_music(string _music)
    {
        GameObject.Find("Main Camera").transform.GetComponent<AudioSource>().clip = Resources.Load("sound/" + _music, typeof(AudioClip)) as AudioClip;
        GameObject.Find("Main Camera").transform.GetComponent<AudioSource>().Play();
    }

    public void start_game()
    {
        // The flag set by comfirm_exit means a reward is pending. It is computed into c_gold
        // before read_record runs, and is paid only when the player picks one_off or two_off.
        if (PlayerPrefs.GetInt("离线", 0) == 1)
        {
            moveto_in(GameObject.Find("UI/game/offline"));
            off_getgold();
            c_gold = off_gold;
        }
        read_record();
        // The first pirate check runs after 20 seconds and then every 150 seconds; the drift spawn
        // first runs after 60 seconds and then every 160 seconds.
        InvokeRepeating("_if_pirate", 20f, 150f);
        InvokeRepeating("_drift", 60f, 160f);
    }

    public void to_scence(string _scence)
    {
        SceneManager.LoadScene(_scence);
    }
}
