/*
 * Each time the object is enabled, waits 1.5 seconds, then disables its Animator, stopping the
 * animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartTween : MonoBehaviour
{

    void OnEnable()
    {
        StartCoroutine(StartTweening());
    }

    IEnumerator StartTweening()
    {
        yield return new WaitForSeconds(1.5f);
        GetComponent<Animator>().enabled = false;

    }

  

}
