using System.Collections;
using UnityEngine;

/// <summary>
/// The menus in the order a player meets them: the main menu, the mode choice, then vehicle and level
/// selection. Each has its game state, so SoundManager picks the menu music. Going on from the last one
/// loads the race.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	public GameObject mainMenu, modeSelectionMenu, vehicleSelectionMenu;

	private int currentMenu;

	public void StartNewMenus()
	{
		currentMenu = 0;
		ShowMenu();
	}

	public void SwitchNextMenu()
	{
		if (currentMenu < 2)
		{
			currentMenu++;
			ShowMenu();
		}
		else
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LOADING);
			StartCoroutine(LoadScene(0f));
		}
	}

	public void SwitchPreviousMenu()
	{
		if (currentMenu > 0)
		{
			currentMenu--;
			ShowMenu();
		}
	}

	void ShowMenu()
	{
		mainMenu.SetActive(currentMenu == 0);
		modeSelectionMenu.SetActive(currentMenu == 1);
		vehicleSelectionMenu.SetActive(currentMenu == 2);
		GameManager.GameState[] states = { GameManager.GameState.MAINMENU, GameManager.GameState.MODESELECTIONMENU, GameManager.GameState.VEHICLESELECTIONMENU };
		SingeltonBase<GameManager>.Instance.ChangeState(states[currentMenu]);
	}

	/// <summary>
	/// Brings up the loading screen, which loads the scene. Callers start this on popups that are
	/// destroyed at the end of the same frame, so the work is done before the first wait.
	/// </summary>
	public IEnumerator LoadScene(float delay)
	{
		Instantiate(Resources.Load("MenusNew/Loading"));
		yield return new WaitForSeconds(delay);
	}
}
