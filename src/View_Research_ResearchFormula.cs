/*
 * Shows the single research formula slot held by WrokLineFactory and drives it through the idle,
 * running and complete states. InitUIData reads the stored ResearchPackage and sets up the
 * ReseLineUIElement for its current WorkStatus, passing callbacks that capture that package.
 * Starting a line charges the price and stores an end time TotalTime from now. Clicking a running
 * line sets the end time to now. Collecting clears the slot, marks the result candy owned and
 * redraws.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.Events;
public class View_Research_ResearchFormula : Base_View_PanelCover {
    [SerializeField]
    private SimpleButton _bg_Btn;
    [SerializeField]
    private ReseLineUIElement _reseLineUIElement;
    // Use this for initialization
    protected override void Awake() {
        base.Awake();
        _bg_Btn.onClick.AddListener(Close);
    }
    public override void Open() {
        base.Open();
        InitUIData();
    }
    private void InitUIData() {
        // Without a stored formula nothing is set up, and the element keeps whatever it showed
        // before.
        if (WrokLineFactory.GetInstance().TryGetReseFormula(out ResearchPackage resePack)) {
            var candyId = resePack.Data.Result;
            var icon = resePack.Data.Icon;
            var overview = resePack.Overview;
            int totalTime = resePack.TotalTime;
            var overTime = resePack.Data.OverTime;
            var price = resePack.Price;
            // Runs before WorkStatus is read, so the switch acts on the status this call leaves.
            resePack.Data.UpdateStatus(default(System.DateTime));
            switch (resePack.Data.WorkStatus) {
                case WorkLineStatus.Idle:
                    _reseLineUIElement.SetNewElement(candyId, icon, overview, totalTime, price,
                        () => { OnClickStartEvent(resePack); },
                        () => { OnClickRunningEvent(resePack); },
                        () => { OnClickCompleteEvent(resePack); });
                    break;
                case WorkLineStatus.Running:
                    _reseLineUIElement.SetRunningElement(candyId, icon, overview, overTime,
                        () => { OnClickRunningEvent(resePack); },
                        () => { OnClickCompleteEvent(resePack); });
                    break;
                case WorkLineStatus.Complete:
                    _reseLineUIElement.SetCompleteElement(candyId, icon, overview, () => {
                        OnClickCompleteEvent(resePack);
                    });
                    break;
            }
            // Subscribed on every InitUIData call; the element drops the previous handler when it
            // is set up again.
            _reseLineUIElement.CompleteEvent += () => {
                resePack.Data.UpdateStatus(default(System.DateTime));
            };
        }
    }
    private void OnClickStartEvent(ResearchPackage package) {
        // If the charge fails, the line stays idle and nothing is saved.
        if (!PlayerFactory.GetInstance().ReduceMoney(package.Price)) {
            Debug.Log("你没钱可研究了！");
            return;
        }
        _reseLineUIElement.SetStartElement();
        // The end time is computed from TotalTime and passed to SetReseFormula, so the factory
        // holds the new end time along with the running status.
        var overTime = MOEUtility.Time.TimeAfterNow(package.TotalTime);
        package.Data.UpdateStatus(overTime);
        WrokLineFactory.GetInstance().SetReseFormula(package.Data);
    }
    private void OnClickRunningEvent(ResearchPackage package) {
        // Setting the current time as the end time makes the line due now; it is saved before the
        // element is told to finish.
        var overTime = MOEUtility.Time.NowTime;
        package.Data.UpdateStatus(overTime);
        WrokLineFactory.GetInstance().SetReseFormula(package.Data);
        _reseLineUIElement.CompleteImmediately();
    }
    private void OnClickCompleteEvent(ResearchPackage package) {
        // The slot is emptied before InitUIData reads it again, so the redraw reflects what the
        // factory returns after clearing.
        WrokLineFactory.GetInstance().SetReseFormula(null);
        GoodsFilterFactory.GetInstance().SetCandyStatus(package.Data.Result, CandyStatus.Ownership);
        InitUIData();
    }
}
