/*
 * Loads the game's pipe-separated text tables from Resources/Table into lists of row objects, and
 * serves localized strings from one of those tables. Each Load_ method reads one TextAsset and
 * splits it on '\n' into rows and on '|' into columns. It parses the columns in a fixed order into
 * a new row object and appends it, stopping at the first empty line. The localized text, shop and
 * item-limit lists are static and shared; the rest live on the singleton instance. Most loaders
 * skip work when their list already has rows, so a list left partial by a parse error stays
 * partial.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableDataManager : Singleton<TableDataManager>
{
    public Language changeLanguage = Language.EN;

    public List<GateWay> m_GateWay = new List<GateWay>();
    public List<GoldBoxStage> m_GoldBoxStage = new List<GoldBoxStage>();
    public List<DailyReward> m_DailyReward = new List<DailyReward>();
    public List<FoodTruckinfo> m_Foodtruck = new List<FoodTruckinfo>();
    public List<MissionGold> m_missiongold = new List<MissionGold>();
    public List<BuyPrice> m_buyprice = new List<BuyPrice>();
    public List<GPGSAchivement> m_achivement = new List<GPGSAchivement>();
    public List<CpInfo> m_cp = new List<CpInfo>();
    public List<FreeReward> m_FreeRewardlist = new List<FreeReward>();
    public List<Packageitem> m_packageitem = new List<Packageitem>();
    public List<RankingrReward> m_RankingrReward = new List<RankingrReward>();
    public List<Collection> m_Collection = new List<Collection>();
    public List<FreeBox> m_FreeBoxlist = new List<FreeBox>();
    public List<ADPresentData> m_ADPresents = new List<ADPresentData>();
    public List<Rating> m_Ratings = new List<Rating>();
    public List<string> list_dummy_user = new List<string>();

    /// <summary>
    /// LocalTextSetting saves the underlying values as ints and GetLocalizeText reads them back.
    /// LocalTextSetting also maps its code array onto these members by position, so reordering the
    /// members changes what both the stored values and the codes mean.
    /// </summary>
    public enum Language { KO = 0, EN, JA, ZH_TW, ZH_CN,DE,FR,HI,AR,RU,PL, }

    /// <summary>
    /// Static, so it applies to every caller of GetLocalizeText. It starts as EN but is overwritten
    /// from saved prefs whenever GetLocalizeText finds the text table empty.
    /// </summary>
    public static Language currentLanguage = Language.EN;

    /// <summary>
    /// Static so that text can be fetched before the singleton exists; it is filled only while
    /// empty.
    /// </summary>
    public static List<LocalizingT> m_LocalizingData = new List<LocalizingT>();
    public static List<ShopList> m_ShopList = new List<ShopList>();
    public static List<ItemLimit> m_ItemLimit = new List<ItemLimit>();

    /// <summary>
    /// Static so it can run before any TableDataManager exists. TableLoadManager calls it first,
    /// and GetLocalizeText calls it lazily. It loads only while the list is empty, so a second call
    /// does nothing.
    /// </summary>
    public static void Load_LocalizingTable()
    {
        // Declared outside the try so the catch can report the zero-based row that failed. Rows
        // before that row stay in the list, and because the list is then non-empty a later call
        // will not retry.
        int RowNum = 0;
        if (m_LocalizingData.Count == 0)
        {
            try
            {
                TextAsset textasset = Resources.Load("Table/Text", typeof(TextAsset)) as TextAsset;
                string[] Val = textasset.text.Split('\n');

                for (int i = 0; i < Val.Length; i++)
                {
                    RowNum = i;
                    // A trailing newline yields a final empty element, which ends the loop; any
                    // rows after a blank line are ignored. A line holding only '\r' is not empty
                    // and fails at int.Parse.
                    if (Val[i] == string.Empty)
                        break;

                    string[] Val2 = Val[i].Split('|');
                    LocalizingT tmpsave = new LocalizingT();

                    // Column order in the file is index, kor, eng, ja, zh_TW, zh_CN, hi, ar, ru,
                    // de, pl, fr, which differs from the Language enum order. A row with fewer
                    // than twelve columns throws IndexOutOfRangeException and lands in the catch.
                    // Because splitting is only on '\n', any '\r' stays on the end of the fr
                    // column.
                    int ValNum = 0;
                    tmpsave.index = int.Parse(Val2[ValNum]); ValNum++;
                    tmpsave.kor = Val2[ValNum]; ValNum++;
                    tmpsave.eng = Val2[ValNum]; ValNum++;
                    tmpsave.ja = Val2[ValNum]; ValNum++;
                    tmpsave.zh_TW = Val2[ValNum]; ValNum++;
                    tmpsave.zh_CN = Val2[ValNum]; ValNum++;
                    tmpsave.hi = Val2[ValNum]; ValNum++;
                    tmpsave.ar = Val2[ValNum]; ValNum++;
                    tmpsave.ru = Val2[ValNum]; ValNum++;
                    tmpsave.de = Val2[ValNum]; ValNum++;
                    tmpsave.pl = Val2[ValNum]; ValNum++;
                    tmpsave.fr = Val2[ValNum]; ValNum++;
                    m_LocalizingData.Add(tmpsave);
                }
            }
            catch
            {
                Debug.LogError("Error :" + RowNum + "  Load_LocalizingTable");
            }
        }

    }

    /// <summary>
    /// Matches the code case-sensitively against abbrs, whose order follows the Language enum, and
    /// uses the position as the enum value; for example, "ja" sits at position 2 and gives
    /// Language.JA. An unknown code leaves currentLanguage unchanged, and that value is still
    /// saved.
    /// </summary>
    public void LocalTextSetting(string getlanguagetype)
    {
        string[] abbrs ={ "ko", "en", "ja", "zh_TW", "zh_CN", "de", "fr", "hi", "ar", "ru","pl"};
        for (int i = 0; i < abbrs.Length; i++)
        {
            if (abbrs[i].Equals(getlanguagetype))
            {
                currentLanguage = ((Language)i);
                break;
            }
        }
        // Persists the choice so GetLocalizeText can restore it when it has to load the text
        // table.
        SecurityPlayerPrefs.SetInt("CurrenLanguage", (int)currentLanguage);
    }

    /// <summary>
    /// Returns the text of the row whose index equals nIndex in the current language, loading the
    /// table first if needed. A missing row logs an error and returns the literal "NULL Data"
    /// instead of throwing.
    /// </summary>
    public static string GetLocalizeText(int nIndex)
    {
        if (m_LocalizingData.Count == 0)
        {
            // Restores the saved language only on this first-load path. If nothing was saved, the
            // default 0 selects Language.KO, not the EN the field starts with.
            currentLanguage = (Language)SecurityPlayerPrefs.GetInt("CurrenLanguage", 0);

            Load_LocalizingTable();
        }
        // Calling Exists and then Find scans the list twice, linearly; with duplicate indexes Find
        // returns the first match.
        if (m_LocalizingData.Exists(r => r.index == nIndex) == false)
        {
            Debug.LogError(nIndex +" : Localizing Data NULL");
            return "NULL Data";
        }

        // Each language reads its own column; an unknown one reads the English text.
        switch (currentLanguage)
        {
            case Language.KO:
                return m_LocalizingData.Find(r => r.index == nIndex).kor;
            case Language.EN:
                return m_LocalizingData.Find(r => r.index == nIndex).eng;
            case Language.JA:
                return m_LocalizingData.Find(r => r.index == nIndex).ja;
            case Language.DE:
                return m_LocalizingData.Find(r => r.index == nIndex).de;
            case Language.FR:
                return m_LocalizingData.Find(r => r.index == nIndex).fr;
            case Language.ZH_TW:
                return m_LocalizingData.Find(r => r.index == nIndex).zh_TW;
            case Language.ZH_CN:
                return m_LocalizingData.Find(r => r.index == nIndex).zh_CN;
            case Language.HI:
                return m_LocalizingData.Find(r => r.index == nIndex).hi;
            case Language.AR:
                return m_LocalizingData.Find(r => r.index == nIndex).ar;
            case Language.RU:
                return m_LocalizingData.Find(r => r.index == nIndex).ru;
            case Language.PL:
                return m_LocalizingData.Find(r => r.index == nIndex).pl;

            default:
                return m_LocalizingData.Find(r => r.index == nIndex).eng;
        }
    }

    /// <summary>
    /// Each row holds index, stage, needstar and theme, all integers. int.Parse accepts trailing
    /// whitespace, so a '\r' that a CRLF file leaves on the last column does not break it.
    /// </summary>
    public void Load_GateWay()
    {
        try
        {
            // The guard sits inside the try. A non-empty list means an earlier call already ran,
            // even one that stopped partway.
            if (m_GateWay.Count >= 1)
            {
                return;
            }
            // Resources.Load returns null for a missing asset, and the as-cast yields null for an
            // asset of another type. Either way, reading .text throws and the catch logs.
            TextAsset textasset = Resources.Load("Table/1_gateway", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                GateWay tmpsave = new GateWay();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.stage = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.needstar = int.Parse(Val2[ValNum]);   ValNum++;
                tmpsave.theme = int.Parse(Val2[ValNum]);      ValNum++;

                m_GateWay.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_GateWay");
        }
    }

    /// <summary>
    /// There is no already-loaded check, so each call appends the file's rows to m_GoldBoxStage
    /// again. Each row holds index, stage and gold.
    /// </summary>
    public void Load_GoldBox()
    {
        try
        {
            TextAsset textasset = Resources.Load("Table/2_goldbox", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                GoldBoxStage tmpsave = new GoldBoxStage();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.stage = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.gold = int.Parse(Val2[ValNum]);       ValNum++;

                m_GoldBoxStage.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_GoldBox");
        }
    }

    /// <summary>
    /// Fills the static m_ShopList, which is checked before the try. The price column stays an
    /// unparsed string, while gold and salegold are integers.
    /// </summary>
    public void Load_Shop()
    {
        if (m_ShopList.Count > 0)
        {
            return;
        }
        try
        {
            TextAsset textasset = Resources.Load("Table/5_store", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');


            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                ShopList tmpsave = new ShopList();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.saletype = int.Parse(Val2[ValNum]);   ValNum++;
                tmpsave.price = Val2[ValNum];                 ValNum++;
                tmpsave.gold = int.Parse(Val2[ValNum]);       ValNum++;
                tmpsave.salegold = int.Parse(Val2[ValNum]);   ValNum++;

                m_ShopList.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_Shop");
        }
    }


    /// <summary>
    /// Each row holds index, type, reward1 and reward2, all integers.
    /// </summary>
    public void Load_DailyReward()
    {
        try
        {
            if (m_DailyReward.Count >= 1)
            {
                return;
            }
            TextAsset textasset = Resources.Load("Table/4_daily_reward", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                DailyReward tmpsave = new DailyReward();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.type = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.reward1 = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.reward2 = int.Parse(Val2[ValNum]);      ValNum++;

                m_DailyReward.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_DailyReward");
        }
    }

    /// <summary>
    /// Each row has seven integer columns: index, grade, openlevel, moveplus, scoreplus, goldplus
    /// and bonusplus.
    /// </summary>
    public void Load_FoodTruck()
    {
        try
        {
            if (m_Foodtruck.Count >= 1)
            {
                return;
            }
            TextAsset textasset = Resources.Load("Table/6_foodcar", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                FoodTruckinfo tmpsave = new FoodTruckinfo();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.grade = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.openlevel = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.moveplus = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.scoreplus = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.goldplus = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.bonusplus = int.Parse(Val2[ValNum]);      ValNum++;

                m_Foodtruck.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_DailyReward");
        }
    }

    /// <summary>
    /// After index, theme and rewardgold, the next three columns fill a fresh three-element item
    /// array in order.
    /// </summary>
    public void Load_MissionGold()
    {
        try
        {
            if (m_missiongold.Count >= 1)
            {
                return;
            }
            TextAsset textasset = Resources.Load("Table/7_mission", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                MissionGold tmpsave = new MissionGold();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.theme = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.rewardgold = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.item = new int[3];
                tmpsave.item[0] = int.Parse(Val2[ValNum]);   ValNum++;
                tmpsave.item[1] = int.Parse(Val2[ValNum]);    ValNum++;
                tmpsave.item[2] = int.Parse(Val2[ValNum]);   ValNum++;

                m_missiongold.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_DailyReward");
        }
    }

    /// <summary>
    /// type stays a string; typeindex and buyprice are parsed as integers.
    /// </summary>
    public void Load_BuyGold()
    {
        try
        {
            if (m_buyprice.Count >= 1)
            {
                return;
            }
            TextAsset textasset = Resources.Load("Table/8_buyprice", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                BuyPrice tmpsave = new BuyPrice();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.type = Val2[ValNum];                  ValNum++;
                tmpsave.typeindex = int.Parse(Val2[ValNum]);  ValNum++;
                tmpsave.buyprice = int.Parse(Val2[ValNum]);   ValNum++;

                m_buyprice.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_BuyGold error");
        }
    }

    /// <summary>
    /// The third column is parsed as an int and cast straight to AchievementType, so a number
    /// outside the enum's named values is stored as it is.
    /// </summary>
    public void Load_Achivement()
    {
        try
        {
            if (m_achivement.Count >= 1)
            {
                return;
            }

            TextAsset textasset = Resources.Load("Table/9_gpgs", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                GPGSAchivement tmpsave = new GPGSAchivement();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.point = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.type = (AchievementType)int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.value = int.Parse(Val2[ValNum]);      ValNum++;

                m_achivement.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_Achivement error");
        }
    }

    /// <summary>
    /// There is no already-loaded check, so repeated calls append the rows to m_cp again. num is
    /// kept as a string and value is parsed as an int.
    /// </summary>
    public void Load_Cp()
    {
        try
        {
            TextAsset textasset = Resources.Load("Table/10_cp", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                CpInfo tmpsave = new CpInfo();

                int ValNum = 0;

                tmpsave.num = Val2[ValNum]; ValNum++;
                tmpsave.value = int.Parse(Val2[ValNum]); ValNum++;
               

                m_cp.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_cp error");
        }
    }

    /// <summary>
    /// Each row holds index, cooltime, type, kind and reward, all integers.
    /// </summary>
    public void Load_FreeCoinReward()
    {
        try
        {
            if (m_FreeRewardlist.Count >= 1)
            {
                return;
            }
            TextAsset textasset = Resources.Load("Table/11_freecoin", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                FreeReward tmpsave = new FreeReward();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.cooltime = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.type = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.kind = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.reward = int.Parse(Val2[ValNum]);      ValNum++;
                

                m_FreeRewardlist.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_cp error");
        }
    }

    /// <summary>
    /// price is the last column and stays a string, so a '\r' from a CRLF file stays on it; itemcnt
    /// and glodcnt are integers.
    /// </summary>
    public void Load_PackageItem()
    {
        try
        {
            if (m_packageitem.Count >= 1)
            {
                return;
            }
            TextAsset textasset = Resources.Load("Table/12_specialitem", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                Packageitem tmpsave = new Packageitem();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.itemcnt = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.glodcnt = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.price = Val2[ValNum];      ValNum++;

                m_packageitem.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_cp error");
        }
    }

    /// <summary>
    /// Fills the static m_ItemLimit, which all instances share. Each row holds index, type,
    /// itemIndex, openStage and price, all integers.
    /// </summary>
    public void Load_ItemLimit()
    {
        try
        {
            if (m_ItemLimit.Count >= 1)
            {
                return;
            }

            TextAsset textasset = Resources.Load("Table/13_itemlimit", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                ItemLimit tmpsave = new ItemLimit();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.type = int.Parse(Val2[ValNum]);   ValNum++;
                tmpsave.itemIndex = int.Parse(Val2[ValNum]);   ValNum++;
                tmpsave.openStage = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.price = int.Parse(Val2[ValNum]);              ValNum++;
                m_ItemLimit.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_ItemLimit error");
        }
    }
    /// <summary>
    /// Each row has seven integer columns: index, type, rank, mapRewardGold, gold, star and point.
    /// </summary>
    public void Load_RankingrReward()
    {
        try
        {
            if (m_RankingrReward.Count >= 1)
            {
                return;
            }

            TextAsset textasset = Resources.Load("Table/14_rankingreward", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                RankingrReward tmpsave = new RankingrReward();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.type = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.rank = int.Parse(Val2[ValNum]); ValNum++;
                tmpsave.mapRewardGold = int.Parse(Val2[ValNum]); ValNum++;
                tmpsave.gold = int.Parse(Val2[ValNum]); ValNum++;
                tmpsave.star = int.Parse(Val2[ValNum]); ValNum++;
                tmpsave.point = int.Parse(Val2[ValNum]); ValNum++;
                m_RankingrReward.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_RankingrReward error");
        }
    }
    /// <summary>
    /// Each row has ten columns. icon is the only string, read ninth, between normal and textindx.
    /// </summary>
    public void Load_Collection()
    {
        try
        {
            if (m_Collection.Count >= 1)
            {
                return;
            }

            TextAsset textasset = Resources.Load("Table/15_collection", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                Collection tmpsave = new Collection();
                int ValNum = 0;



                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.type = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.reward = int.Parse(Val2[ValNum]);    ValNum++;
                tmpsave.level = int.Parse(Val2[ValNum]);    ValNum++;
                tmpsave.stage = int.Parse(Val2[ValNum]);    ValNum++;
                tmpsave.making = int.Parse(Val2[ValNum]);    ValNum++;
                tmpsave.challenge = int.Parse(Val2[ValNum]);    ValNum++;
                tmpsave.normal = int.Parse(Val2[ValNum]);    ValNum++;
                tmpsave.icon = Val2[ValNum];    ValNum++;
                tmpsave.textindx = int.Parse(Val2[ValNum]);    ValNum++;
               
                m_Collection.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_Collection error");
        }
    }
    /// <summary>
    /// kind is kept as a string here, unlike the integer kind in FreeReward; rate1 and rate2 are
    /// integers.
    /// </summary>
    public void Load_FreeBoxReward()
    {
        try
        {
            if (m_FreeBoxlist.Count >= 1)
            {
                return;
            }
            TextAsset textasset = Resources.Load("Table/16_freeBox", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                FreeBox tmpsave = new FreeBox();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.type = int.Parse(Val2[ValNum]);       ValNum++;
                tmpsave.kind = Val2[ValNum];                   ValNum++;
                tmpsave.reward = int.Parse(Val2[ValNum]);     ValNum++;
                tmpsave.rate1 = int.Parse(Val2[ValNum]);      ValNum++;
                tmpsave.rate2 = int.Parse(Val2[ValNum]);      ValNum++;
                




                m_FreeBoxlist.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_freebox error");
        }
    }

    /// <summary>
    /// Picks a row by cumulative weight, returning the first row whose running prob_index is
    /// strictly greater than the argument. With probs 30, 50 and 20, the running values are 30, 80
    /// and 100. So 0–29 gives the first row, 30–79 the second and 80–99 the third. A value of 100
    /// or more, or an empty list, logs an error and returns null. A negative value returns the
    /// first row.
    /// </summary>
    public ADPresentData GetADPresent(int prob_index)
    {
        for (int i = 0; i < m_ADPresents.Count; i++)
        {
            if (m_ADPresents[i].prob_index > prob_index)
            {
                return m_ADPresents[i];
            }
        }

        Debug.LogError("Index Not Hit");

        return null;
    }

    /// <summary>
    /// Checks for existing rows before the try, then builds running totals of prob so that
    /// GetADPresent can pick a row by range.
    /// </summary>
    public void Load_ADPresent()
    {

        if (m_ADPresents.Count > 0)
        {
            return;
        }
        try
        {
            TextAsset textasset = Resources.Load("Table/17_adbonus", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            int prv_prob_index = 0;
            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                ADPresentData tmpsave = new ADPresentData();
                int ValNum = 0;

                // Using ValNum++ inside the index reads a column and advances in one step. The
                // columns are index, item_type, decs and prob.
                tmpsave.index = int.Parse(Val2[ValNum++]);
                tmpsave.item_type = (ItemType)int.Parse(Val2[ValNum++]);
                tmpsave.decs = Val2[ValNum++];
                tmpsave.prob = int.Parse(Val2[ValNum++]);

                // Running sum: each row's prob_index is the previous total plus its own prob, so
                // probs 30 then 50 give 30 then 80.
                tmpsave.prob_index = prv_prob_index + tmpsave.prob;
                prv_prob_index = tmpsave.prob_index;

                m_ADPresents.Add(tmpsave);
            }

            // Stored on the ADPresentData type, not per row, as the exclusive upper bound for
            // values passed to GetADPresent. It is reached only when the loop ends without an
            // exception, so a failed parse leaves it unchanged while the rows read so far stay in
            // the list.
            ADPresentData.total_prob= prv_prob_index;
        }
        catch (System.Exception e)
        {
            // This catch also logs the exception text, which shows which parse or index failed.
            Debug.LogError("Load_Character error : " + e.ToString());
        }
    }

    /// <summary>
    /// Each row holds only index and rating.
    /// </summary>
    public void Load_Rating()
    {
        try
        {
            if (m_Ratings.Count >= 1)
            {
                return;
            }
            TextAsset textasset = Resources.Load("Table/18_rating", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                Rating tmpsave = new Rating();
                int ValNum = 0;

                tmpsave.index = int.Parse(Val2[ValNum]); ValNum++;
                tmpsave.rating = int.Parse(Val2[ValNum]); ValNum++;






                m_Ratings.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_freebox error");
        }
    }


    /// <summary>
    /// Keeps only the first '|'-separated column of each row, as a plain string, and ignores any
    /// extra columns. In a single-column CRLF file, each name keeps its trailing '\r'.
    /// </summary>
    public void Load_dummyuser()
    {
        try
        {
            if (list_dummy_user.Count >= 1)
            {
                return;
            }

            TextAsset textasset = Resources.Load("Table/19_dummyuser", typeof(TextAsset)) as TextAsset;
            string[] Val = textasset.text.Split('\n');

            for (int i = 0; i < Val.Length; i++)
            {
                if (Val[i] == string.Empty)
                    break;

                string[] Val2 = Val[i].Split('|');
                string tmpsave = string.Empty;
                int ValNum = 0;

                tmpsave = Val2[ValNum];
                ValNum++;


                list_dummy_user.Add(tmpsave);
            }
        }
        catch
        {
            Debug.LogError("Load_dummyuser error");
        }
    }
}
