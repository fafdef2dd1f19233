/*
 * Shows a confirmation tip. Its yes button runs the caller's action first, then hides the tip and
 * removes every listener, so the next InvokeCancelTip call starts from an empty button.
 */
using UnityEngine;
using UnityEngine.UI;

    public class Panle_UpGradeTips : MonoBehaviour
    {
        [SerializeField]
        private Button _yesUp_Btn;

        private void Awake()
        {
            ResetUpG();
        }

        public void InvokeCancelTip(UnityEngine.Events.UnityAction action)
        {
            gameObject.SetActive(true);

            _yesUp_Btn.onClick.AddListener(action);

            _yesUp_Btn.onClick.AddListener(ResetUpG);
        }

        private void ResetUpG()
        {
            gameObject.SetActive(false);

            _yesUp_Btn.onClick.RemoveAllListeners();
        }
        }
