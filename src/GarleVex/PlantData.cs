using UnityEngine;

namespace GarleVex
{
    /// <summary>
    /// Plant grade record: what one upgrade research costs, how long it takes and how many
    /// production lines the grade allows. Values are fixed at construction.
    /// </summary>
    public class PlantData
    {
        /// <summary>
        /// 植物名
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 升级后的等级
        /// </summary>
        public int Result { get; private set; }
        /// <summary>
        /// 升级价格
        /// </summary>
        public int Money { get; private set; }
        /// <summary>
        /// 图标
        /// </summary>
        public Sprite Icon { get; private set; }
        /// <summary>
        /// 升级所需时间（秒）
        /// </summary>
        public int Time { get; private set; }
        /// <summary>
        /// 升级说明
        /// </summary>
        public string Explain { get; private set; }
        /// <summary>
        /// 该等级的生产线数量
        /// </summary>
        public int LineCount { get; private set; }

        public PlantData(string name, int result, int money, Sprite icon, int time, string explain, int lineCount)
        {
            this.Name = name;
            this.Result = result;
            this.Money = money;
            this.Icon = icon;
            this.Time = time;
            this.Explain = explain;
            this.LineCount = lineCount;
        }
    }
}
