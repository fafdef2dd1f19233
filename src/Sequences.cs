/*
 * Builds one DOTween sequence on Start: a one-second rise to Y=2 with a rotation running alongside
 * it, then a one-second Y squash, while a relative +4 X move spans the whole two seconds; it plays
 * four times, alternating direction.
 */
using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;
    void Start()
    {
        Sequence sequence = DOTween.Sequence();

        //给序列添加一个补间  （Y移动到2，持续1秒）
        sequence.Append(target.DOMoveY(2, 1));
        //给序列添加一个与上一个动画同时执行的动画
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));   //135度
        //给序列添加另一个补间 （缩放物体)
        sequence.Append(target.DOScaleY(0.2f, 1));
        //在序列开始处(0)插入一个相对X移动4的动画，持续整个序列时长
        sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative());
        //让整个序列循环
        sequence.SetLoops(4, LoopType.Yoyo);
    }
}
