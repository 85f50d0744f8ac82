/*
 * Defines three tutorial kinds: TapAndHold, LiftFinger and None.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public enum TutorialType
{
    TapAndHold,
    LiftFinger,
    None
}
