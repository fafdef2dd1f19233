/*
 * Starts two endless yoyo tweens that each shift a cube by (-2, 2, 0) from its start over one
 * second, cubeA through the DOMove shortcut and cubeB through the generic DOTween.To getter and
 * setter.
 */
using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;
    private void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        //Move_Loop_Relative
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        //Move_Loop_UseTo
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }

}
