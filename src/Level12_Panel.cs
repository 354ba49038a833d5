/*
 * Declares a level panel with no behavior beyond UIBase.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level12_Panel : UIBase
{

}
