/*
 * Defines the four-part ingredient combination that identifies a recipe, and loads candy recipes
 * from a CSV table keyed by the candy each recipe makes. DeserializeData maps each row's type
 * label to CandyType, loads the candy's sprite and stores a FormulaData. Lookups then work by
 * candy name, by matching a CandyCombin against every stored recipe once MagmaFactory has turned
 * its magma part into an ID, or by filtering on the status GoodsFilterFactory reports for each
 * candy. Both of those singletons must already hold their data before the matching and status
 * queries run.
 */
using GaltaZa;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fixed after construction because the setters are private. ToString joins the parts with "+", so
/// magma M, fruit A, nut B and chemical C give "M+A+B+C", using Magma's own ToString for the first
/// part.
/// </summary>
public struct CandyCombin
{
    public MagmaCombin Magma { get; private set; }

    public string Fruits { get; private set; }

    public string Nut { get; private set; }

    public string Chemical { get; private set; }

    public CandyCombin(MagmaCombin magam, string fruits, string nut, string chemical)
    {
        this.Magma = magam;

        this.Fruits = fruits;

        this.Nut = nut;

        this.Chemical = chemical;
    }

    public override string ToString()
    {
        return Magma.ToString() + "+" + Fruits + "+" + Nut + "+" + Chemical;
    }
}

public class FormulaFactory : CommonSingleton<FormulaFactory>, IDeserialize, IDataUpdate
{
    public const string FACTORY_NAME = "FormulaData";

    private const string ASSESTBUNDLE_PATH = "candys.moea/";

    private const string NAME = "Name";
    private const string CANDY = "Candy";
    private const string CANDY_TYPE = "CandyType";
    private const string MAGMA_ID = "MagmaID";
    private const string FRUITS = "Fruits";
    private const string NUT = "Nut";
    private const string CHEMICAL = "Chemical";
    private const string PRODUCT_TIME = "ProductTime";
    private const string RESEARCH_PRICE = "ResearchPrice";
    private const string RESEARCH_TIME = "ResearchTime";
    private const string EMPOWER_PRICE = "EmpowerPrice";
    private const string EMPOWER_TIME = "EmpowerTime";
    private const string OVERVIEW = "Overview";

    private const string VARIETY_TOFFEE = "奶糖";
    private const string VARIETY_HARD = "硬糖";
    private const string VARIETY_FUDGE = "软糖";
    private const string VARIETY_INFLATABLE = "充气糖";
    private const string VARIETY_SANDWICH = "夹心糖";

    /// <summary>
    /// Keyed by the Candy column rather than the row ID, so each candy can have only one recipe; a
    /// second row for the same candy makes Dictionary.Add throw.
    /// </summary>
    private Dictionary<string, FormulaData> _allCandyFormDic;

    private FormulaFactory()
    {
        _allCandyFormDic = new Dictionary<string, FormulaData>();

    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    public void DeserializeData(DataStatus status, IFileData data = null)
    {

        if (status == DataStatus.Complete && data != null)
        {
            CSVTable candyTable = null;
            if (data is CSVTable)
            {
                candyTable = data as CSVTable;
            }

            if (candyTable == null)
            {
                Debug.LogError("FormulaData is null!");
                return;
            }

            foreach (var info in candyTable)
            {

                CandyType type;
                switch (info[CANDY_TYPE])
                {
                    case VARIETY_INFLATABLE:
                        type = CandyType.Inflatable;
                        break;
                    case VARIETY_HARD:
                        type = CandyType.Hard;
                        break;
                    case VARIETY_TOFFEE:
                        type = CandyType.Toffee;
                        break;
                    case VARIETY_FUDGE:
                        type = CandyType.Fudge;
                        break;
                    case VARIETY_SANDWICH:
                        type = CandyType.Sandwich;
                        break;
                    default:
                        Debug.LogError(info[CANDY_TYPE] + " is not candy type.");
                        continue;
                }

                string id = info.ID;
                string candy = info[CANDY];
                // The icon path is built from the candy's name, so it matches the sprite path
                // CandyFactory builds for that candy.
                var icon = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSESTBUNDLE_PATH + candy);
                string magmaID = info[MAGMA_ID];
                string fruits = info[FRUITS];
                string nut = info[NUT];
                string chemical = info[CHEMICAL];
                string overView = info[OVERVIEW];
                // These four columns must be integer strings; int.Parse throws on anything else.
                int pdtime = int.Parse(info[PRODUCT_TIME]);
                int researchPrice = int.Parse(info[RESEARCH_PRICE]);
                int researchTime = int.Parse(info[RESEARCH_TIME]);
                int empowerPrice = int.Parse(info[EMPOWER_PRICE]);

                FormulaData formula = new FormulaData(id, icon, candy, type, magmaID, fruits, nut, chemical, pdtime, researchPrice, researchTime, empowerPrice, overView);
                _allCandyFormDic.Add(candy, formula);
            }
        }
    }

    public FormulaData GetFormula(string candyName)
    {
        FormulaData ret = null;
        if (_allCandyFormDic.ContainsKey(candyName))
        {
            ret = _allCandyFormDic[candyName];
        }
        else
        {
            // A miss logs with Debug.Log rather than LogError and returns null.
            Debug.Log("Not found this formula." + candyName);
        }

        return ret;
    }

    public bool TryGetFormula(CandyCombin candyMats,out FormulaData formula)
    {
        // The magma combination is reduced to its ID first, because stored recipes compare against
        // that ID plus the three additive names.
        string magmaID = CommonSingleton<MagmaFactory>.GetInstance().GetMagmaID(candyMats.Magma);

        formula = null;
        bool ret=false;
        // Stops at the first recipe that matches, so if two recipes share a combination, the one
        // enumerated first is returned.
        foreach (var item in _allCandyFormDic.Values)
        {
             ret= item.Equals(magmaID, candyMats.Fruits, candyMats.Nut, candyMats.Chemical);
            if (ret)
            {
                formula = item;

                break;
            }
        }

        return ret;
    }

    public bool TryGetFormulaLowstPrice(out FormulaData formula)
    {
        formula = null;

        // Only recipes whose candy status is Unknown are candidates.
        List< FormulaData> formulas =GetFormulas(CandyStatus.Unknown);

        if (formulas.Count == 0)
        {
            return false;
        }

        // Sorts ascending by ResearchPrice using subtraction: prices of 300 and 500 give -200, so
        // the 300 recipe sorts first and is the one returned.
        formulas.Sort((FormulaData x, FormulaData y) => {
            return x.ResearchPrice - y.ResearchPrice;
         });

        formula = formulas[0];

        return true;
    }

    public List<FormulaData> GetFormulas(CandyStatus condiStatus)
    {
        List<FormulaData> ret = new List<FormulaData>();

        foreach(var item in _allCandyFormDic.Values)
        {
            if(CommonSingleton<GoodsFilterFactory>.GetInstance().GetCandyStatus(item.Candy)== condiStatus)
            {
                ret.Add(item);
            }
        }

        return ret;
    }

    public List<FormulaData> GetFormulaList(Dictionary<string, CandyFiterData> goods,CandyFilterMatch match, CandyType type=CandyType.None)
    {
        List<FormulaData> ret = new List<FormulaData>();

        foreach(var item in _allCandyFormDic)
        {
            string name = item.Key;

            // goods must hold an entry for every loaded candy name, or the indexer throws
            // KeyNotFoundException.
            CandyStatus status = goods[name].Status;
            // A recipe is kept only if its type equals type exactly and match accepts the candy's
            // status.
            if (match(status)&& _allCandyFormDic[name].Candy_Type ==type)
            {
                ret.Add(_allCandyFormDic[name]);
            }
        }

        return ret;
    }
}
