/*
 * Runs the loading screen before gameplay. It mutes audio, keeps itself alive across the scene
 * change and loads the gameplay scene asynchronously while filling a progress bar. After a
 * two-second wait it enters the gameplay state and destroys itself. Awake turns music off and
 * records this in isAudioDisabled, so that OnSceneLoaded and OnDestroy turn music back on only if
 * this screen was the one that switched it off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadingMenuEventListner : MonoBehaviour {

    AsyncOperation async;
    public Image fillBar;
    public Text hintText;
    public string[] hintStrings;
    void Awake() {
        UserPrefs.isloading = true;
        if (UserPrefs.isMusic) {
            UserPrefs.isMusic = false;
            UserPrefs.isAudioDisabled = true;
        }
    }

    void Start() {

        UserPrefs.isloading = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
        // Without this, the object would be unloaded with the old scene and its coroutine would
        // stop before OnSceneLoaded could run.
        DontDestroyOnLoad(gameObject);


        StartCoroutine("LoadingScene");
    }

    void OnDestroy() {

        UserPrefs.isloading = false;

        // Music comes back only when sound is on and Awake switched it off; with sound off it
        // stays off after loading.
        if (UserPrefs.isSound) {
            if (UserPrefs.isAudioDisabled) {
                UserPrefs.isMusic = true;
                UserPrefs.isAudioDisabled = false;
            }
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
            SingeltonBase<SoundManager>.Instance.GamePlayBgSound();
        }
    }

    IEnumerator LoadingScene() {   

        // Episode 1 loads GameScene; any other episode value loads the multiplayer scene.
        if (UserPrefs.currentEpisode == 1) {
            async = SceneManager.LoadSceneAsync("GameScene");
        } else {

            async = SceneManager.LoadSceneAsync("Classic Runner Photon MultiPlayer");
        }

        while (!async.isDone) {
            if (fillBar) {
                // AsyncOperation.progress stops at 0.9 while scene activation is pending, so the
                // bar is set to 1 explicitly once the loop ends.
                fillBar.fillAmount = async.progress;
            }
            yield return null;
        }
        if (fillBar) {
            fillBar.fillAmount = 1;
        }

        yield return null;

        yield return async;
        StartCoroutine("OnSceneLoaded");
    }

    IEnumerator  OnSceneLoaded() {

        // After the wait, music is restored the same way as in OnDestroy, the ads manager is told
        // a level is starting, and gameplay begins. Destroying the object then triggers OnDestroy.
        yield return new WaitForSeconds(2f);
        if (UserPrefs.isSound) {
            if (UserPrefs.isAudioDisabled) {
                UserPrefs.isMusic = true;
                UserPrefs.isAudioDisabled = false;
            }
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        }

        SingeltonBase<AdsManager>.Instance.isLevelStart = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        Destroy(gameObject);
    }


    public void OnTouchToStartPress() {
        
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        Destroy(gameObject);

    }
}
