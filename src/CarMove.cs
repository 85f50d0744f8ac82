/*
 * Moves the player's car from the horizontal input axis while isCarAlive, keeps x within -5 to 5,
 * and shows its rank. A layer 8 collision crashes it and stops the level spawner. If a rewarded
 * video is ready the revive path follows, otherwise the level fails. Revive pulls the car back,
 * blinks it through CarReborn and restarts the spawner, and isReborn blocks another crash until
 * the blinking ends. Touching LevelEnd completes the level, and Speeder triggers give a speed
 * boost whose effects TurnOffSpeedEffects hides later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarMove : MonoBehaviour
{
    public Transform CarBody;
    public float fwdSpeed = 1;
    public float maxfwdSpeed = 50;
    public float horizontalMovement;

    float lasthorizontalMovement;
    float ActualfwdSpeed;
	
	
    public CarPath Target;

    public bool isCarAlive;
	bool isLeftSideWaysTranslate = true;
	bool isRightSideWaysTranslate = true;
	public int rank = 1;

    public Transform _explosionPosition;
    public GameObject _explosionEffect;

    public TextMesh rankText;

    public GameObject fireworksEffect;

    /// <summary>
    /// Seconds between blink steps in CarReborn. LevelEnd sets it to 0, so a running blink finishes
    /// within a few frames.
    /// </summary>
    float carRebornTimer = 0.25f;

    [HideInInspector]
    public bool isReborn;
    /// <summary>
    /// Time.time after which TurnOffSpeedEffects may hide the boost effects.
    /// </summary>
    float isTurningOffSpeedEffectTime;

    public AudioSource _boosterSound;
    bool isspeedCarSlowDownCoroutineRunning;

    public GameObject[] SpeedEffects;

    public GameObject _Camera;

    /// <summary>
    /// Crashed and not yet revived.
    /// </summary>
    public bool isRocketDestroyed { get { return isReborn && !isCarAlive; } }
  
    void Start()
    {
		// The first check runs after 2 seconds, then one runs every second, so effects from a
		// boost at time 10 go off at the first check after 12.
		InvokeRepeating("TurnOffSpeedEffects", 2, 1);

        ActualfwdSpeed=fwdSpeed;
    }
    
    private void OnEnable()
    {
        SpawnManager.OnGameStart += OnGameStart;
        SpawnManager.OnGameStop += OnGameStop;
    }

    private void OnDisable()
    {
        SpawnManager.OnGameStart -= OnGameStart;
        SpawnManager.OnGameStop -= OnGameStop;
    }

    private void OnGameStart()
    {
        isCarAlive = true;
    }

    private void OnGameStop()
    {
        isCarAlive = false;
    }

    void Update()
    {
        if (isCarAlive)
        {


            horizontalMovement = CnControls.CnInputManager.GetAxis("Horizontal");
            transform.Translate(transform.forward * fwdSpeed * Time.deltaTime);
            // Full input of 1 slides the car 0.6 units a second and turns the body 0.3 degrees.
            transform.Translate(transform.right * horizontalMovement * 0.6f * Time.deltaTime, Space.World);
            CarBody.eulerAngles = new Vector3(0, (horizontalMovement) * 0.3f, 0);


            lasthorizontalMovement = horizontalMovement;


           

            if (transform.position.x < -5)
            {
                transform.position = new Vector3(-5, transform.position.y, transform.position.z);
            }
            else if (transform.position.x > 5)
            {
                transform.position = new Vector3(5, transform.position.y, transform.position.z);
            }

        }

        if (rank < 4)
        {
            if(rank == 1)
            {
                rankText.text = rank.ToString() + "st";
            }
            if (rank == 2)
            {
                rankText.text = rank.ToString() + "nd";
            }
            if (rank == 3)
            {
                rankText.text = rank.ToString() + "rd";
            }
        }
        else
        {
            rankText.text = rank.ToString() +"th";
        }

    }



    void OnCollisionEnter(Collision other)
    {
		
        // isReborn keeps a just-revived car from crashing again while it blinks.
        if (isCarAlive && !isReborn)
        {

            if (other.collider.gameObject.layer == 8)
            {

                isCarAlive = false;
                isReborn = true;

                Instantiate(_explosionEffect, _explosionPosition.position, _explosionPosition.rotation);

                GameObject.FindObjectOfType<RandomizeCurveWorld>().TurnOffCurvedWorld();

                foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
                {
                    renderer.enabled = false;
                }

                SingeltonBase<GamePlayHandler>.Instance.levelsManagerScript.levelSpawner.GameStop();

                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.CRASH);

                // The revive path is offered only when a rewarded video is ready.
                if (SingeltonBase<AdsManager>.Instance.isRewardedVideoLoaded())
                {
                    SingeltonBase<GamePlayHandler>.Instance.levelsManagerScript.Revive();
                
                }
                else if (!SingeltonBase<AdsManager>.Instance.isRewardedVideoLoaded())
                {
                    SingeltonBase<GamePlayHandler>.Instance.levelsManagerScript.levelFailed();
                }
            }
        }

        // This check sits outside the isCarAlive test, so reaching LevelEnd completes the level
        // whatever the crash state.
        if(other.gameObject.CompareTag("LevelEnd"))
        {
            carRebornTimer =0;

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.FIREWORKS);
            SingeltonBase<GamePlayHandler>.Instance.levelsManagerScript.levelSpawner.GameStop();
            _Camera.SetActive(true);
            if (fireworksEffect)
            {
                fireworksEffect.SetActive(true);
            }

            SingeltonBase<GamePlayHandler>.Instance.levelsManagerScript.levelCompleted();
        }
     }

    void resetCar()
    {
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
        {
            renderer.enabled = true;
        }
        GetComponent<Rigidbody>().isKinematic = true;

        // The int Random.Range from -20 to -5 gives -20 through -6, so the car goes back 6 to 20
        // units along z.
        transform.position = transform.position+new Vector3(0, 0, UnityEngine.Random.Range(-20, -5));

        GetComponent<Rigidbody>().isKinematic = false;

    }

    void SpeedCar(float _speed)
    {
        // A speed already above maxfwdSpeed is only clamped to it. Below the cap the full amount
        // is added, so 48 with a max of 50 becomes 53.
        if (fwdSpeed > maxfwdSpeed)
        {
            fwdSpeed = maxfwdSpeed;
            return;
        }

        fwdSpeed = fwdSpeed + _speed;

        foreach(GameObject SpeedEffect in SpeedEffects)
        {
            SpeedEffect.SetActive(true);
        }

        // Each boost pushes the hide time to two seconds from now.
        isTurningOffSpeedEffectTime = Time.time + 2;
        
        if (!isspeedCarSlowDownCoroutineRunning)
        {
            StartCoroutine("speedCarSlowDown");
        }
    }
   
    IEnumerator speedCarSlowDown()
    {
        isspeedCarSlowDownCoroutineRunning = true;
        while (fwdSpeed > ActualfwdSpeed)
        {
            fwdSpeed--;
            // One step down per second, so a boost of 5 wears off in five seconds.
            yield return new WaitForSeconds(1);
        }
        isspeedCarSlowDownCoroutineRunning = false;
    }

    void TurnOffSpeedEffects()
    {
        // The first effect's state stands for all of them, so SpeedEffects needs at least one
        // entry.
        if (SpeedEffects[0].activeInHierarchy && isTurningOffSpeedEffectTime < Time.time)
          {
            foreach (GameObject SpeedEffect in SpeedEffects)
            {
                SpeedEffect.SetActive(false);
            }
        }
    }

    IEnumerator CarReborn()
    {
        MeshRenderer[] carmeshes = GetComponentsInChildren<MeshRenderer>();
        int counter = 0;
       
        // 24 toggles is an even count, so each mesh ends as it began. At 0.25 seconds a step the
        // blink lasts 6 seconds.
        while (counter < 24)
        {
            foreach (MeshRenderer mesh in carmeshes)
            {
                mesh.enabled = !mesh.enabled;
            }

            counter++;
            yield return new WaitForSeconds(carRebornTimer);
        }
        isReborn = false;
    }


    void OnTriggerEnter(Collider other)
    {
		if(other.gameObject.CompareTag("Speeder"))
        {
            SpeedCar(5);

            _boosterSound.Play();
        }
		
    }

    void enablePlayButton()
    {
        SingeltonBase<GamePlayHandler>.Instance.hud.enableTapToContinue();
    }

    /// <summary>
    /// The engine's idle sound, off while the game is paused.
    /// </summary>
    public void SetRocketIdleSound(bool isOn)
    {
        if (isOn)
        {
            SingeltonBase<SoundManager>.Instance.PlayRocketEngineSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.StopRocketEngineSound();
        }
    }

    public void Revive()
    {
        // resetCar must run first so the renderers are enabled again before CarReborn toggles them
        // an even number of times, leaving the car visible.
        resetCar();
        StartCoroutine("CarReborn");
        SingeltonBase<GamePlayHandler>.Instance.levelsManagerScript.levelSpawner.StartTheGame();
    }

}
