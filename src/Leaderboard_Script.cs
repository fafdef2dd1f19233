/*
 * Builds a leaderboard of forty generated rivals plus the player. Start creates a flag index for
 * each slot or reloads it from PlayerPrefs. RandomPlayer then reloads the saved names and gold, or
 * generates new names in a style chosen by each slot's flag and saves them, and adds the player's
 * current money. The gold values are sorted descending and each is mapped back to a name by
 * reverse lookup. One row per entry is instantiated under GeneratePos, and the player's position
 * becomes the rank shown in PlayerInformtion. The slot count of forty is written into several
 * loops that must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Leaderboard_Script : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key prefix for each slot's name, suffixed with the slot index 0–39.
    /// </summary>
    string RandomNameList = "Random_Name_";

    /// <summary>
    /// PlayerPrefs key prefix for each slot's gold, suffixed with the same slot index.
    /// </summary>
    string RandomNamrGold = "Random_Gold_";
    /// <summary>
    /// 生成出来的UI
    /// </summary>
    public GameObject GenerateObj;
    /// <summary>
    /// 生成位置
    /// </summary>
    public Transform GeneratePos;
    /// <summary>
    /// Name to gold for every row. Keys must be unique, because Dictionary.Add throws on a
    /// duplicate, which is why the generator rerolls names that are already taken.
    /// </summary>
    public Dictionary<string, float> RandomName_Gold = new Dictionary<string, float>();
    /// <summary>
    /// Filled in Start from the values of RandomName_Gold and then sorted descending, so index i is
    /// the row at rank i + 1.
    /// </summary>
    public List<float> GoldList;

    /// <summary>
    /// 玩家信息
    /// </summary>
    public InformtionScript PlayerInformtion;
    /// <summary>
    /// 生成出来的UI的X
    /// </summary>
    float posX;
    /// <summary>
    /// 图片
    /// </summary>
    public Sprite[] national_flag;

    /// <summary>
    /// Name to flag sprite for rival rows; the player's row takes its flag from the PlayerSprite
    /// preference instead.
    /// </summary>
    public Dictionary<string, Sprite> Name_National_flagNumber = new Dictionary<string, Sprite>();

    /// <summary>
    /// 是否已经有缓存
    /// </summary>
    bool isSprite = false;

    /// <summary>
    /// 随机国旗的信息列表
    /// </summary>
    public List<InformtionScript> RankingsList;


    /// <summary>
    /// 随机国旗的编号
    /// </summary>
    public List<int> SpriteNumberList;

    /// <summary>
    /// 随机出来的数字列表
    /// </summary>
    public List<int> RandomNumberList = new List<int>();
    /// <summary>
    /// 名次
    /// </summary>
    int Rankings;


    // Start is called before the first frame update
    void Start()
    {

        // Caches the starting x so Update can pin the container to it every frame.
        posX = GeneratePos.localPosition.x;

        // Only the count of this list (40) is used, as the bound of the cached-flag loop below.
        for (int i = 0; i < 40; i++)
        {
            RandomNumberList.Add(i);
        }


        //如果已经有了缓存
        if (PlayerPrefs.GetString("IsSptite") != "")
        {
            // Cached flags: read back the index stored for each slot under National_flagCount_.
            isSprite = true;
            for (int i = 0; i < RandomNumberList.Count; i++)
            {
                SpriteNumberList.Add(PlayerPrefs.GetInt("National_flagCount_" + i));
            }

        }
        //如果还没有缓存
        else
        {
            isSprite = false;
            // Otherwise draw and save fresh flag indices first, because name generation reads
            // them.
            RandomSpriteIndex();
        }

        // Must run after the flags exist, since its generation branch picks a name style from each
        // slot's National_flagCount_ value.
        RandomPlayer();

        for (int i = 0; i < RandomName_Gold.Count; i++)
        {
            // ElementAt walks the dictionary from the start on each call; only the values are
            // needed here.
            GoldList.Add(RandomName_Gold.ElementAt(i).Value);
        }

        // The negated comparison sorts descending, e.g. 50, 9000, 300 becomes 9000, 300, 50.
        GoldList.Sort(delegate (float x, float y)
        {
            return -x.CompareTo(y);
        }
        );

        for (int i = 0; i < GoldList.Count; i++)
        {
            // Getkeys looks names up by value; equal values sit together in the sorted list, so
            // the n-th of them takes the n-th matching key and each entry gets its own row.
            string key = Getkeys(GoldList[i], i - GoldList.IndexOf(GoldList[i]));
            // The player's key marks their row, and the rank is 1-based: if the player holds the
            // most gold, i is 0 and the rank is 1.
            if (key == "我")
            {
                Rankings = i + 1;

                // The gold is truncated to an int for display, and the player's flag comes from
                // the saved PlayerSprite index.
                GenerateLeaderboard(key, ((int)GoldList[i]).ToString(), national_flag[PlayerPrefs.GetInt("PlayerSprite")]);
            }
            else
                GenerateLeaderboard(key, ((int)GoldList[i]).ToString(), Name_National_flagNumber[key]);
        }
        // Children 2 and 3 of the player panel are expected to be the rank Text and the flag
        // Image.
        PlayerInformtion.gameObject.transform.GetChild(2).GetComponent<Text>().text = "排名:" + Rankings.ToString();
        PlayerInformtion.gameObject.transform.GetChild(3).GetComponent<Image>().sprite = national_flag[PlayerPrefs.GetInt("PlayerSprite")];

    }

    /// <summary>
    /// Reverse lookup: returns the first key whose value equals gold exactly, after skipping
    /// that many earlier matches, or null when none does.
    /// </summary>
    public string Getkeys(float gold, int skip = 0)
    {
        // Equality is exact, which matches here because the sorted list holds the very same
        // values. Example: with two names at 500 and skip 1, the first match drops skip to 0 and
        // is passed over, and the second is returned.
        foreach (KeyValuePair<string, float> pair in RandomName_Gold)
        {
            if (pair.Value.Equals(gold) && skip-- == 0)
            {
                return pair.Key;
            }
        }
        return null;
    }
    /// <summary>
    /// Reverse lookup by flag sprite; returns the first name found, although several names can
    /// share one flag.
    /// </summary>
    public string Getkeys(Sprite flag)
    {
        foreach (KeyValuePair<string, Sprite> pair in Name_National_flagNumber)
        {
            if (pair.Value.Equals(flag))
            {
                return pair.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// 生成玩家
    /// </summary>
    public void RandomPlayer()
    {
        // The player goes in first, so a stored rival with the same key is skipped when loading
        // and rerolled when generating.
        RandomName_Gold.Add("我", GaltaZa.CommonSingleton<PlayerFactory>.GetInstance()._moneyCount);
        // Fills the player panel's name and money text.
        PlayerInformtion.Set_IntegralData("我", GaltaZa.CommonSingleton<PlayerFactory>.GetInstance()._moneyCount.ToString());
        //获取本地存储信息
        if (PlayerPrefs.GetString(RandomNameList + 0) != "")
        {
            // Saved names exist: rebuild the flag map from the sprite index stored for each slot.
            for (int i = 0; i < 40; i++)
            {
                Name_National_flagNumber.Add(PlayerPrefs.GetString(RandomNameList + i), national_flag[PlayerPrefs.GetInt("National_SpriteIndex_" + i)]);
            }

            for (int i = 0; i < 40; i++)
            {
                // A slot is added only if its name is free and its stored gold is above 0;
                // generated gold is always at least 10.
                if (!RandomName_Gold.ContainsKey((PlayerPrefs.GetString(RandomNameList + i))))
                {
                    if (PlayerPrefs.GetInt(RandomNamrGold + i) > 0)
                    {
                        // The stored int gold widens to float to match the dictionary.
                        RandomName_Gold.Add(PlayerPrefs.GetString(RandomNameList + i), PlayerPrefs.GetInt(RandomNamrGold + i));
                    }
                }
            }
           
        }
        //生成
        else
        {
            string Name;


            // The slot's flag index picks the name style: 4 gives Random_Name_JaPan, 2 gives
            // Random_Name_Chinese, and any other index gives Random_Name_English.
            for (int i = 0; i < 40; i++)
            {
                Name = "";
                if (PlayerPrefs.GetInt("National_flagCount_" + i) == 4)
                {
                    Name = Random_Name_JaPan();
                }
                else if (PlayerPrefs.GetInt("National_flagCount_" + i) == 2)
                {
                    Name = Random_Name_Chinese();
                }
                else
                 Name = Random_Name_English();

                //如果没有重复 就存储
                while (true)
                {
                    // The int overload excludes the upper bound, so gold is 10–9999, drawn again
                    // on each pass.
                    var gold = Random.Range(10, 10000);
                    // Retries until the name is free; each retry rolls a fresh name of the same
                    // style.
                    if (!RandomName_Gold.ContainsKey(Name))
                    {
                        Name_National_flagNumber.Add(Name, national_flag[PlayerPrefs.GetInt("National_flagCount_" + i)]);
                        RandomName_Gold.Add(Name, gold);
                        // The name, gold and flag index are saved for slot i, so later runs take
                        // the reload branch above.
                        PlayerPrefs.SetString(RandomNameList + i, Name);
                        PlayerPrefs.SetInt(RandomNamrGold + i, gold);
                        PlayerPrefs.SetString("National_Name_" + i, Name);

                        //这里的国旗是在随机数字区域随机出来的
                        PlayerPrefs.SetInt("National_SpriteIndex_" + i, PlayerPrefs.GetInt("National_flagCount_" + i));

                        break;
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("National_flagCount_" + i) == 4)
                        {
                            Name = Random_Name_JaPan();
                        }
                        else if (PlayerPrefs.GetInt("National_flagCount_" + i) == 2)
                        {
                            Name = Random_Name_Chinese();
                        }
                        else
                            Name = Random_Name_English();
                     
                    }
                }


            }


            // One save after all forty slots are written.
            PlayerPrefs.Save();


            //赋值玩家信息
            var PlayerSpriteNumber = Random.Range(0, this.national_flag.Length);
            // The player's flag is chosen at random only when names are generated, and is stored
            // as PlayerSprite for Start to read.
            Name_National_flagNumber.Add("我", national_flag[PlayerSpriteNumber]);

            PlayerPrefs.SetInt("PlayerSprite", PlayerSpriteNumber);
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// 中国名字随机
    /// </summary>
    private string Random_Name_Chinese()
    {

        //随机顺序
        string xing = "赵郭徐许张沈王季郑王冯程韩朱秦祝丁范曹蔡白";
        string ming = "金风龙海明刚四三二一梅儒乐成月悦坤福雷程备玉羽飞罗超中忠筱若湘玥媱汐瑄羽霏影沫燕泠梓言斓璃落矞琅湛露浅采然流梦溪墨染冰绡舞野凝纱菡弈宸烨岚漠庭城途伯弘枭律哲凌沙辞汉恺斯烟暘寒离尘崖伞泽扬赫穆独绝轩";
        string name = "";
        // The int overload excludes 4, so partCount is 2 or 3: one surname plus one or two given-name
        // characters.
        int partCount = Random.Range(2, 4);

        // Each pick indexes the string, so it yields a single char from the surname or given-name
        // pool.
        if (2 == partCount)
            name = "" + xing[Random.Range(0, xing.Length)] + ming[Random.Range(0, ming.Length)];
        else if (3 == partCount)
            name = "" + xing[Random.Range(0, xing.Length)] + ming[Random.Range(0, ming.Length)] + ming[Random.Range(0, ming.Length)];

        return name;
    }

    /// <summary>
    /// English names join a surname with one or two given names and no separator, e.g. "Smith" +
    /// "leo" gives "Smithleo". Entries that begin with a space carry that space into the name.
    /// </summary>
    private string Random_Name_English()
    {
        //随机产生名字的姓  
        string[] xing = {"Smith",
                "Jones",
                "Williams",
                "Brown",
                "Taylor",
                "Davis",
                "Wilson",
                "Evans",
                "Thomas",
                "Johnson",
                "Lucilius",
                "Macara",
                "Payten",
                "lacie",
                "easton",
                "Robinson",
                "Lee",
                "White",
                "Garcia",
                "Hall",
                "Churchill"
              };
        //随机产生名字的一个名  
        string[] ming = {

                "carl",
                "jim",
                "long",

                "mak",
                "dick",
                "chris",
                "four",
                "three",
                "two",
                "one",
                "nelson",
                "Ru"," Le",
                "gabrielle",
                "hillary",
                "conner",
                "brooke",
                "jordon",
                " brianna",
                " jodie",
                " trudy",
                " jordana",
                "julian",
                "clarence",
                "carter",
                "hayden",
                " lockie",
                "aubrey",
                "leo",
                "kaleb",
                "leroy",
                "bryce",
                "emmanuel",
                "cliff",
                "umbrella",
                "leonel",
                "jonathon",
                            };


        //从当前数据取随机数 姓  
        string name = "";
        // The int overload gives 2 or 3: a surname plus one or two given names.
        int partCount = Random.Range(2, 4);
        if (2 == partCount)
        {
            name = "" + xing[Random.Range(0, xing.Length)] + ming[Random.Range(0, ming.Length)];
        }
        else
        if (3 == partCount)
        {
            name = "" + xing[Random.Range(0, xing.Length)] + ming[Random.Range(0, ming.Length)] + ming[Random.Range(0, ming.Length)];
        }

        return name;
    }

    /// <summary>
    /// Same scheme as the other generators, using a surname list and a given-name list of
    /// multi-character entries joined with no separator.
    /// </summary>
    private string Random_Name_JaPan()
    {
        //随机产生名字的姓  
        string[] xing = {

                "鹤田",
                "香取",
                "野泽",
                " 麻生",
                " 小田切",
                " 稻垣",
                "木村",
                "中居",
                "濑户",
                "山下",
                "酒井",
                "松本",
                "石田",
                "柴崎",
                "藤原",
                "福山",
                "江口",
                "唐泽",
                "长泽",
                "椎名",
                "武田",
                "沼田",
                "源",
                "伊藤",
                "喜多"
        };

        string[] ming = {
                "一郎",
                "二郎",
                "三郎",
                "四郎",
                "松上",
                "士郎",
                "五郎",
                "三田",
                "本田",
                "金田",
                " 河上",
                "川下",
                " 龟田",
                "三本",
                "渡边",
                "高桥",
                "小林",
                "中村",
                " 坊子",
                "键一"
                };


        //从当前数据取随机数 姓  
        string name = "";
        int partCount = Random.Range(2, 4);
        if (2 == partCount)
        {
            name = "" + xing[Random.Range(0, xing.Length)] + ming[Random.Range(0, ming.Length)];
        }
        else
        if (3 == partCount)
        {
            name = "" + xing[Random.Range(0, xing.Length)] + ming[Random.Range(0, ming.Length)] + ming[Random.Range(0, ming.Length)];
        }

        return name;
    }

    /// <summary>
    /// 刷新子物体位置
    /// </summary>
    void Update()
    {
        // Each frame the container's x is set back to the value cached in Start while its current
        // y is kept, so any horizontal movement is undone.
        GeneratePos.transform.localPosition = new Vector2(posX, GeneratePos.localPosition.y);

    }

    /// <summary>
    /// 生成
    /// </summary>
    private void GenerateLeaderboard(string playerName, string gold, Sprite sprite)
    {
        // Each row is a child of GeneratePos, and rows are instantiated in descending order of
        // gold.
        var temp = Instantiate(GenerateObj, GeneratePos);
        var infor = temp.GetComponent<InformtionScript>();
        infor.Set_IntegralData(playerName, gold);
        infor.gameObject.SetActive(true);
        // The player's row hides its flag image by making it fully transparent instead of
        // assigning a sprite.
        if (playerName != "我")
        {
            infor.Sprites.sprite = sprite;
        }
        else
        {
            infor.Sprites.color = new Color(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// 随机国旗
    /// </summary>
    public void RandomSpriteIndex()
    {
        // Draws forty flag indices in [0, national_flag.Length) and saves each under
        // National_flagCount_.
        for (int i = 0; i < 40; i++)
        {
            int NationalFlag = Random.Range(0, national_flag.Length);
            SpriteNumberList.Add(NationalFlag);
            // The key uses the position just added to the list, which equals i when
            // SpriteNumberList starts empty.
            PlayerPrefs.SetInt("National_flagCount_" + (SpriteNumberList.Count - 1), NationalFlag);
            PlayerPrefs.Save();
        }

    }

}
