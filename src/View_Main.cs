/*
 * Base_View subclass whose Awake and Start are empty.
 */
using GaltaZa;
using UnityEngine;

public class View_Main : Base_View
{
    void Awake()
    {

    }

    void Start()
    {

    }
}
