/*
 * Singleton that holds the goods shelved for sale as name to count, and moves stock between the
 * shelf and WarehouseFactory. SetGoods takes stock from or returns it to the warehouse by the
 * change in shelved count. ReduceGoods records sales and pays the player. CommitData passes the
 * positive entries to SellFactory and empties the shelf, and GetSellGoodsDic reloads from
 * SellFactory when the shelf is empty. The SellGoods coroutine issues one request at a time from a
 * snapshot of the stock, waiting for IsSell to become true again before the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SellManager : GaltaZa.CommonSingleton<SellManager>
{
    /// <summary>
    /// Callback the coroutine uses to report Wait, Create (with a need) or Quit.
    /// </summary>
    public delegate void CreateCustomer (CreateStatus status, CustomerNeed need);

    private Dictionary<string, int> _goodsDic;

    /// <summary>
    /// Gates the coroutine: it is cleared after each request and must be set true again before
    /// another one is issued.
    /// </summary>
    public bool IsSell
    {
        get;
        set;
    }

    private SellManager()
    {
        _goodsDic = new Dictionary<string, int>();
    }
/// <summary>
/// 得到销售货物的字典
/// </summary>
    public Dictionary<string, int> GetSellGoodsDic()
    {
        // With an empty shelf, SellFactory's dictionary is adopted as the shelf and returned as
        // is; otherwise a new dictionary of the positive entries is returned.
        if (_goodsDic.Count == 0)
        {
            _goodsDic = GaltaZa.CommonSingleton<SellFactory>.GetInstance().GetGoodsDic();
            return _goodsDic;
        }
        Dictionary<string, int> temDic = new Dictionary<string, int>();
        foreach (var item in _goodsDic)
        {
            if (item.Value > 0)
            {
                temDic.Add(item.Key, item.Value);
            }
        }
        return temDic;
    }
/// <summary>
/// 装填摆上货架的货物
/// </summary>
    public void SetGoods(string name , int number)
    {
        if (!_goodsDic.ContainsKey(name))
        {
            // A new name with a count of zero is ignored, so nothing is added and no stock moves.
            if (number == 0)
                return;
            _goodsDic.Add(name, number);
            // Adding a negative amount takes the shelved units out of the warehouse.
            GaltaZa.CommonSingleton<WarehouseFactory>.GetInstance().AddGoods(name, -number);
        }
        else
        {
            // Example: shelved 5 set to 2 gives 3, and three units go back to the warehouse; 5 set
            // to 8 gives -3, and three more are taken.
            int reduceNumber = _goodsDic[name] - number;
            GaltaZa.CommonSingleton<WarehouseFactory>.GetInstance().AddGoods(name, reduceNumber);
            _goodsDic[name] = number;
        }
            Debug.Log(name+" goods number: " + GaltaZa.CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsNumber(name));
    }

    /// <summary>
    /// 卖出一件商品
    /// </summary>
    public void ReduceGoods(string name , int number)
    {
        // The name must already be shelved, or the indexer throws. The player is paid price times
        // number.
        _goodsDic[name] -= number;
        Debug.Log("Reduce! " + name + " cur:" + _goodsDic[name]);
        int addMoney = GaltaZa.CommonSingleton<CandyFactory>.GetInstance().GetCandyData(name).Price * number;
        GaltaZa.CommonSingleton<PlayerFactory>.GetInstance().AddMoney(addMoney);
    }
/// <summary>
/// 得到售卖的商品的名字
/// </summary>
    public string GetGoodsSellName()
    {
        List<string> tem = new List<string>();
        foreach (var item in _goodsDic)
        {
            if (item.Value > 0)
            {
                tem.Add(item.Key);
            }
        }
        // Needs at least one positive entry: with none, Range(0, 0) returns 0 and tem[0] throws.
        int random = Random.Range(0, tem.Count);
        return tem[random];
    }

    /// <summary>
    /// 开始实时销售
    /// </summary>
    public IEnumerator SellGoods(CreateCustomer customer)
    {
        Debug.Log("开始实时销售的协程啦");
        IsSell = true;
        //在数据销售完全前都要刷新数据  意味直到抢完为止
        //数据克隆
        Dictionary<string, int> goodsDicClone = new Dictionary<string, int>();
        List<string> keys = new List<string>();
        foreach (var item in _goodsDic)
        {
            if (item.Value > 0)
            {
                goodsDicClone.Add(item.Key, item.Value);
                keys.Add(item.Key);
            }
        }


        while (GetTotal(goodsDicClone) > 0)
        {
            // While a request is pending, the coroutine reports Wait every 1.5 seconds.
            if (!IsSell)
            {
                customer(CreateStatus.Wait, null);
                yield return new WaitForSeconds(1.5f);
            }
            else
            {
                // The float overload waits between 1 and 2.5 seconds, both ends included.
                float TimeInterval = Random.Range(1f, 2.5f);
                Debug.Log("需要创建新的顾客啦，等待秒：" + TimeInterval);
                yield return new WaitForSeconds(TimeInterval);
                Debug.Log("等待完啦  开始算顾客需要的商品");
                int random = Random.Range(0, keys.Count);
                string goodsName = keys[random];
                Debug.Log("顾客需要的商品名称" + goodsName);
                goodsDicClone[goodsName]--;
                // Exhausted goods drop out of both the snapshot and the key list, e.g. {A:1, B:2}
                // after one A leaves only B to be picked.
                if (goodsDicClone[goodsName] == 0)
                {
                    goodsDicClone.Remove(goodsName);
                    keys.Remove(goodsName);
                }

                CustomerNeed need = new CustomerNeed(goodsName, 1);
                customer(CreateStatus.Create, need);
                // Blocks the next request until IsSell is set true again.
                IsSell = false;
            }
        }
        // Quit is reported once every unit in the snapshot has been requested.
        customer(CreateStatus.Quit, null);
    }

    public void RemoveGoods(string key)
    {
        if (_goodsDic.ContainsKey(key))
        {
            _goodsDic.Remove(key);
        }
    }

    public int GetGoodsNumber(string name)
    {
        if (_goodsDic.ContainsKey(name))
        {
            return _goodsDic[name];
        }
        return 0;
    }

    /// <summary>
    /// Sums every count, zero entries included.
    /// </summary>
    public int GetTotal()
    {
        if (_goodsDic.Count == 0)
        {
            return 0;
        }
        int returnNumber = 0;
        foreach (var item in _goodsDic)
        {
            returnNumber += item.Value;
        }
        return returnNumber;
    }

    public int GetTotal(Dictionary<string, int> dic)
    {
        if (dic.Count == 0)
        {
            return 0;
        }
        int returnNumber = 0;
        foreach (var item in dic)
        {
            returnNumber += item.Value;
        }
        return returnNumber;
    }

    public bool IsOccupy(string name)
    {
        if (_goodsDic.ContainsKey(name) && _goodsDic[name] > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Saves the positive entries and starts a fresh shelf, so the next GetSellGoodsDic reloads
    /// from SellFactory.
    /// </summary>
    public void CommitData()
    {
        Dictionary<string, int> temDic = new Dictionary<string, int>();
        foreach (var item in _goodsDic)
        {
            if (item.Value > 0)
            {
                temDic.Add(item.Key, item.Value);
            }
        }
        GaltaZa.CommonSingleton<SellFactory>.GetInstance().SetGoodsDic(temDic);
        _goodsDic = new Dictionary<string, int>();
        Debug.Log("Commit");
    }
}
