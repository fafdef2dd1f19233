/*
 * Shows the plant upgrade research line on one PlantElement and moves it through idle, running and
 * complete. Each Open reads the line from WrokLineFactory, refreshes its status and picks the
 * element setup that matches WorkStatus. Starting charges the price and saves the line with its
 * completion time; finishing early saves it again with the current time; collecting clears the
 * saved line, raises the grade when allowed and redraws.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

namespace GarleVex
{
    public class View_Research_UpgradePlant : Base_View_PanelCover
    {
        [SerializeField] private SimpleButton _SimpleBackBtn;
        [Header("Prefab")]
        [SerializeField] private PlantElement _plantPreElement;

        private List<PlantElement> _uiEleListUpG;

        protected override void Awake()
        {
            base.Awake();

            // Wired once here rather than in Open, since AddListener would add another copy on
            // each opening.
            _SimpleBackBtn.onClick.AddListener(Close);
        }


        public override void Open()
        {
            base.Open();
            // Runs after base.Open so the element is rebuilt from current line data every time the
            // panel opens.
            InitUIDataUpG();
        }

        private void InitUIDataUpG()
        {
            // If no plant line is returned, the element is left as it was.
            if (CommonSingleton<WrokLineFactory>.GetInstance().TryGetPlantLine(out ResearchPackage resPack))
            {
                string id = resPack.Data.ID;
                Sprite icon = resPack.Data.Icon;
                string overview = resPack.Overview;
                int totalTime = resPack.TotalTime;
                System.DateTime completeTime = resPack.Data.OverTime;
                int price = resPack.Price;

                // new DateTime() is DateTime.MinValue; the switch below reads WorkStatus after
                // this refresh.
                resPack.Data.UpdateStatus(new System.DateTime());

                switch (resPack.Data.WorkStatus)
                {
                    case WorkLineStatus.Idle:
                        // Each setup receives the callbacks for its own stage and the later ones,
                        // so the element can go from idle to running to complete without the panel
                        // being reopened.
                        _plantPreElement.SetNewElementUpG(id, icon, overview, totalTime, price, () => { OnClickStartEvent(resPack); }, () => { OnClickRunningEvent(resPack); }, () => { OnClickCompleteEvent(resPack); });
                        break;
                    case WorkLineStatus.Running:
                        _plantPreElement.SetRunningElementUpG(id, icon, overview, completeTime, () => { OnClickRunningEvent(resPack); }, () => { OnClickCompleteEvent(resPack); });
                        break;
                    case WorkLineStatus.Complete:
                        _plantPreElement.SetCompleteElementUpG(id, icon, overview, () => { OnClickCompleteEvent(resPack); });
                        break;
                }
                // Added on every call; the element drops the previous one when it is set up again.
                _plantPreElement.CompleteEventU += () => { resPack.Data.UpdateStatus(new System.DateTime()); }; //因为故事线物体是直接引用的，这里计时完成时更新下状态，确保重进时不重复计时
            }
        }

        private void OnClickStartEvent(ResearchPackage pack)
        {
            // When the charge fails, nothing else changes: no timer starts and nothing is saved.
            if (!CommonSingleton<PlayerFactory>.GetInstance().ReduceMoney(pack.Price))
            {
                Debug.Log("你没钱可研究了！");
                return;
            }

            _plantPreElement.SetStartElement();
            // Completion is TotalTime after now; it is stored on the line and then saved to the
            // factory.
            var newTime = MOEUtility.Time.TimeAfterNow(pack.TotalTime);
            pack.Data.UpdateStatus(newTime);
            Debug.Log(pack.Data.WorkStatus);
            CommonSingleton<WrokLineFactory>.GetInstance().SetReseUpgrade(pack.Data);
        }

        private void OnClickRunningEvent(ResearchPackage pack)
        {
            System.DateTime nowTime = MOEUtility.Time.NowTime;
            // Same update the start path makes, but with the current time in place of a future
            // one; the line is saved and the element told to finish at once.
            pack.Data.UpdateStatus(nowTime);
            CommonSingleton<WrokLineFactory>.GetInstance().SetReseUpgrade(pack.Data);
            _plantPreElement.CompleteInnediatelyU();
        }

        private void OnClickCompleteEvent(ResearchPackage pack)
        {
            CommonSingleton<WrokLineFactory>.GetInstance().SetReseUpgrade(null);
            // Result must parse as an int, or int.Parse throws. Example: Result "3" with
            // GetGradeMax(3) returning 5 calls GradeUp(3); if it returned 2, no grade change
            // happens, yet the line stays cleared.
            var upgradeNum = int.Parse(pack.Data.Result);
            var playerGradeMax = CommonSingleton<PlantFactory>.GetInstance().GetGradeMax(upgradeNum); //获得当前玩家拥有的植物等级上限
            if (upgradeNum <= playerGradeMax)       //检查是否是要升级的等级
            {
                CommonSingleton<PlayerFactory>.GetInstance().GradeUp(upgradeNum);
            }
            // Redraws from the factory, whose upgrade line was just set to null.
            InitUIDataUpG();
        }
    }
}
