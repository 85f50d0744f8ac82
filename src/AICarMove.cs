/*
 * Drives an AI opponent straight ahead at fwdSpeed while isCarAlive, keeps its x within -5 to 5,
 * and slides it sideways only while it is inside a layer 8 trigger. SpawnManager's start and stop
 * events switch isCarAlive and isGameStopped. In multiplayer the car also starts alive from Start.
 * A Speeder trigger raises fwdSpeed, and speedCarSlowDown then lowers it step by step to the speed
 * captured in Start. A crash hides the car, and resetCar puts it back behind the field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AICarMove : MonoBehaviour
{
    public Transform CarBody;
    public string[] aiCarNames; 
    public Text nameText;
    public float ErrorFactor = 1;
    public float fwdSpeed = 1f;
    public float maxfwdSpeed = 40f;
    public int rank = 1;
    
    int race_position;
    float horizontalMovement;
    /// <summary>
    /// Speed captured in Start; the slowdown coroutine lowers fwdSpeed back to this value.
    /// </summary>
    float ActualfwdSpeed;

    bool isCarAlive;
    bool isGameStopped;
    public Transform _explosionPosition;
    public GameObject _explosionEffect;


    public TextMesh rankText;

    /// <summary>
    /// Set while speedCarSlowDown runs, so a later boost only raises fwdSpeed and the running loop
    /// takes the extra steps down.
    /// </summary>
    bool isspeedCarSlowDownCoroutineRunning;

    void Start()
    {
        ActualfwdSpeed = fwdSpeed;

        if(UserPrefs.isMultiplayerMode)
        {
            isCarAlive = true;
        }

        if (UserPrefs.isMultiplayerMode)
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Length - 1 can be picked.
            nameText.text = (aiCarNames[UnityEngine.Random.Range(0, aiCarNames.Length)]).ToString();
        }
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
        isGameStopped = false;
    }
    
    private void OnGameStop()
    {
        isCarAlive = false;
        isGameStopped = true;
    }

    void Update()
    {

        
        if(isCarAlive)
        {
            transform.Translate(transform.forward * fwdSpeed * Time.deltaTime);
            transform.Translate(transform.right * horizontalMovement * Time.deltaTime, Space.World);
            // Yaw follows the sideways speed, so a sideways speed of 5 turns the body 1.5 degrees.
            CarBody.eulerAngles = new Vector3(0, (horizontalMovement) * 0.3f, 0);

            if (transform.position.x < -5)
            {
                transform.position = new Vector3(-5, transform.position.y, transform.position.z);
            }
            else if (transform.position.x > 5)
            {
                transform.position = new Vector3(5, transform.position.y, transform.position.z);
            }

        }

        // Rank text updates every frame, only in single player. Ranks 1 to 3 get st, nd and rd,
        // and 4 and above get th, so 11 shows 11th. A rank below 1 leaves the text as it was.
        if(!UserPrefs.isMultiplayerMode)
        {

        if (rank < 4)
        {
            if (rank == 1)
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
            rankText.text = rank.ToString() + "th";
        }
        }
        

    }

    void OnCollisionEnter(Collision other)
    {
        if (isCarAlive)
        {
            // Hitting layer 8 counts as a crash. The car is hidden and stopped, and resetCar
            // brings it back one second later, driving again unless the game stopped meanwhile.
            if (other.collider.gameObject.layer == 8)
            {
                isCarAlive = false;
                Instantiate(_explosionEffect, _explosionPosition.position, _explosionPosition.rotation);
                foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
                {
                    renderer.enabled = false;
                }
                Invoke("resetCar", 1);
            }
        }
    }

    void resetCar()
    {
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
        {
            renderer.enabled = true;
        }

        GetComponent<Rigidbody>().isKinematic = true;

        if (!UserPrefs.isMultiplayerMode)
        {
            // Places the car 6 to 20 units behind CarRankPooler's last position, since the int
            // Random.Range from -20 to -5 gives -20 through -6.
            transform.position = CarRankPooler._instance.getLastPositon() + new Vector3(0, 0, UnityEngine.Random.Range(-20, -5));
        }
        else
        {
            transform.position = new Vector3(0, 0, transform.position.z - 20);
        }
     
        // If OnGameStop fired during the one second wait, the car stays stopped.
        isCarAlive = !isGameStopped;
        GetComponent<Rigidbody>().isKinematic = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            // Steers toward the side of the road the car is not on, so a car left of 0 moves
            // right. With fwdSpeed 10 and ErrorFactor 2 the sideways speed is 5, and OnTriggerExit
            // sets it back to 0.
            if (transform.position.x < 0)
            {
                horizontalMovement = 1 * fwdSpeed / ErrorFactor;
            }
            else
            {
                horizontalMovement = -1 * fwdSpeed / ErrorFactor;
            }
        }

        if(other.gameObject.CompareTag("Speeder"))
        {
            SpeedCar(5);
        }
    }



    void SpeedCar(float _speed)
    {
        // A speed already above maxfwdSpeed is only clamped to it. Below the cap the boost adds in
        // full, so 38 with a max of 40 becomes 43.
        if(fwdSpeed > maxfwdSpeed)
        {
            fwdSpeed = maxfwdSpeed;
            return;
        }
        fwdSpeed = fwdSpeed + _speed;
        if (!isspeedCarSlowDownCoroutineRunning)
        {
            StartCoroutine("speedCarSlowDown");
        }
    }

    IEnumerator speedCarSlowDown()
    {
        isspeedCarSlowDownCoroutineRunning = true;
        // Each half second takes one off, so 15 falls back to 10 in five steps, 2.5 seconds.
        while (fwdSpeed > ActualfwdSpeed)
        {
            fwdSpeed--;
            yield return new WaitForSeconds(0.5f);
        }
        isspeedCarSlowDownCoroutineRunning = false;
    }

    void OnTriggerExit(Collider other)
    {


        if (other.gameObject.layer == 8)
        {
            horizontalMovement = 0;
        }
    }
}
