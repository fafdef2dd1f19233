/*
 * Carousel of all suits for choosing or buying a skin, built from Image slots under _uiListRoot
 * and moved by a scrollbar. Open fills the slots from GoodsFilterFactory's suit list, highlights
 * the middle slot and shows the panel for the first suit. Each left or right click runs a
 * coroutine that scrolls one step and fades the highlight to the neighbour. It then moves an end
 * child to the other end and steps the scrollbar back, so the list can keep turning. _dataIndex
 * and _uiElemIndex wrap around, and Panel_CurSelect is rebuilt for the new suit.
 */
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class View_SellGoods_Rehandling : Base_View_PanelCover {
    // UI
    [SerializeField]
    private int _maxElemNum;
    [SerializeField]
    private float _changeTime;
    [SerializeField]
    private int _frequency;
    [SerializeField]
    private Color _highColor = Color.white;
    [SerializeField]
    private Color _disableColor;
    // Action
    [Header("Action")]
    [SerializeField]
    private Button _leftBtn;
    [SerializeField]
    private Button _rightBtn;
    [SerializeField]
    private Scrollbar _scrollbar;
    // UI
    [Header("UI")]
    [SerializeField]
    private RectTransform _uiListRoot;
    [SerializeField]
    private Panel_CurSelect _curSelect_Panel;

    // ##########################################
    private Dictionary<string, SuitStatus> _suitStatusDic;
    private List<SuitData> _suitList;
    private int _dataIndex;
    private List<Image> _uiElemList;
    private int _uiElemIndex;
    private System.Collections.IEnumerator _curCoroutine;

    /// <summary>
    /// The values are the signed step added to both indexes and to the scrollbar.
    /// </summary>
    private enum DirType : int {
        Left = -1,
        Right = 1,
    }

    protected override void Awake() {
        base.Awake();
        _leftBtn.onClick.AddListener(() => {
            OnChangeSelect(DirType.Left);
        });
        _rightBtn.onClick.AddListener(() => {
            OnChangeSelect(DirType.Right);
        });
        _uiElemList = new List<Image>();
    }

    public override void Open() {
        base.Open();
        _suitList = GoodsFilterFactory.GetInstance().GetSuitList();
        _suitStatusDic = GoodsFilterFactory.GetInstance().GetSuitStatusDic();
        // Close empties _uiElemList, so each Open rebuilds it from the current children without
        // duplicates.
        for (int i = 0; i < _uiListRoot.childCount; i++) {
            _uiElemList.Add(_uiListRoot.GetChild(i).GetComponent<Image>());
        }
        // Extra slots are created so that each suit has one; new slots start dimmed.
        if (_suitList.Count > _uiElemList.Count) {
            int count = _suitList.Count - _uiElemList.Count;
            for (int i = 0; i < count; i++) {
                var child = new GameObject();
                child.transform.SetParent(_uiListRoot);
                var image = child.AddComponent<Image>();
                image.color = _disableColor;
                _uiElemList.Add(image);
            }
        }
        _dataIndex = 0;
        // The middle slot is the highlighted one; for example, a _maxElemNum of 5 gives slot 2.
        _uiElemIndex = _maxElemNum / 2;
        int size = _suitList.Count;
        int uiPos = _uiElemIndex;
        for (int i = _dataIndex; i < size; i++) {
            _uiElemList[uiPos].sprite = _suitList[i].Icon;
            _uiElemList[uiPos].color = _disableColor;
            _uiElemList[uiPos].name = _suitList[i].Style;
            // The position wraps by the suit count: with 6 suits and start slot 2, suits 0 to 5
            // land in slots 2, 3, 4, 5, 0, 1.
            uiPos = (uiPos + 1) % size;
        }
        _uiElemList[_uiElemIndex].color = _highColor;
        _scrollbar.value = _deltaValue;
        _curSelect_Panel.UIDisabled();
        InitSelectPanel();
    }

    public override void Close() {
        if (_uiElemList != null) {
            // The predicate accepts every element, so this empties the list.
            _uiElemList.RemoveAll((e) => { return true; });
        }
        _suitList = null;
        _suitStatusDic = null;
        base.Close();
    }

    private void OnChangeSelect(DirType type) {
        int dir = (int)type;
        _curCoroutine = ChangeAnimation(dir);
        StartCoroutine(_curCoroutine);
    }

    private System.Collections.IEnumerator ChangeAnimation(int dir) {
        // One step is _deltaValue. A target outside the scrollbar's 0 to 1 range, allowing 0.01
        // slack, cancels the move.
        var target = _scrollbar.value + dir * _deltaValue;
        if (target > 1.01f || target < -0.01f) {
            // 在最底端会报错
            yield break;
        }
        var curImage = _uiElemList[_uiElemIndex];
        // Adding the count before the modulo makes a left step from index 0 land on Count - 1
        // instead of -1.
        _uiElemIndex = (_uiElemIndex + _uiElemList.Count + dir) % _uiElemList.Count;
        var targetImage = _uiElemList[_uiElemIndex];
        Transform child = null;
        int targetIndex = 0;
        // Moving left takes the last child to the front, and moving right takes the first child to
        // the back; the move is applied after the animation.
        if (target < _scrollbar.value) {
            child = _uiListRoot.GetChild(_uiListRoot.childCount - 1);
            targetIndex = 0;
        } else if (target > _scrollbar.value) {
            child = _uiListRoot.GetChild(0);
            targetIndex = _uiListRoot.childCount - 1;
        }
        // The buttons stay disabled until the end, so a second coroutine cannot start during the
        // animation.
        UIActiveControl(false);
        _curSelect_Panel.UIDisabled();

        // Example: a _changeTime of 0.5 with a _frequency of 10 waits 0.05 s per step. curTime
        // starts at 0, so the first Lerp leaves the values unchanged and later ones close more of
        // the gap.
        float delta = _changeTime / _frequency;
        float curTime = 0;
        while (Mathf.Abs(_scrollbar.value - target) > 0.01f) {
            yield return new WaitForSeconds(delta);
            _scrollbar.value = Mathf.Lerp(_scrollbar.value, target, curTime);
            curImage.color = Color.Lerp(curImage.color, _disableColor, curTime);
            targetImage.color = Color.Lerp(targetImage.color, _highColor, curTime);
            curTime += delta;
        }
        _scrollbar.value = target;
        child.SetSiblingIndex(targetIndex);
        // Moving the child and then stepping back one _deltaValue returns the scrollbar to its
        // earlier value, while the content has shifted by one slot.
        _scrollbar.value -= dir * _deltaValue;

        _dataIndex = (_dataIndex + _suitList.Count + dir) % _suitList.Count;
        InitSelectPanel();
        UIActiveControl(true);
    }

    private void InitSelectPanel() {
        var data = _suitList[_dataIndex];
        var status = GoodsFilterFactory.GetInstance().GetSuitStatus(data.Style);
        _curSelect_Panel.Init(status, data);
    }

    private void UIActiveControl(bool active) {
        _leftBtn.interactable = active;
        _rightBtn.interactable = active;
    }

    /// <summary>
    /// This is the scrollbar distance of one slot: with 7 suits it is 1 / 4 = 0.25.
    /// </summary>
    private float _deltaValue {
        get {
            return 1f / (_suitList.Count - 3);
        }
    }
}
