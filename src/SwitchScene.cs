/*
 * On scene start, resets timeScale to 1 to undo any pause, then starts the new menus and plays
 * sound.
 */
using UnityEngine;

public class SwitchScene : MonoBehaviour
{
	public static bool isToEpisode = false;
	void Start()
	{
		Time.timeScale = 1f;
		SingeltonBase<MenuManager>.Instance.StartNewMenus();
		SingeltonBase<SoundManager>.Instance.PlaySound();
	}


	void Update()
	{
	}
}
