/*
 * Failure result panel that, in Awake, closes on a click of its own SimpleButton, sends the
 * reproduction button to the machine view, and requests a rewarded ad with an empty callback.
 */
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;

 public class View_Workshop_FailureResult : Base_View_PanelCover
 {
     [SerializeField] public Button _reproduction_Btn;

     protected override void Awake()
     {
         base.Awake();
         GetComponent<SimpleButton>().onClick.AddListener(Close);
         _reproduction_Btn.onClick.AddListener(() =>
         {
             TranserView(ViewType.View_Workshop_Machine);
         });
         AdsManager.Instance.ShowAD(AdsType.RewardedAd, () => {
         });
     }
}
