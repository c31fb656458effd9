/*
 * Drives a vehicle from keyboard input and public static state that any class can read or set. W
 * and S call Aadvance and BackBtn, which record what the player wants and, only from a standstill,
 * pick a direction and start acceleration. Each frame, Update raises or decays SpeedTime and moves
 * the car. It also adds yaw from RotationNum while the car moves, and it toggles wheel dust, fog
 * and engine sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarMove : MonoBehaviour
{
    GamePanel gamePanel;
    PausePanel PausePanel;

    public static bool CarStop;

    public GameObject Fog;
    Coroutine mHideFog;

    /// <summary>
    /// Sign of travel and of turning: 1 is forward and -1 is reverse. It changes only when
    /// SpeedTime is exactly 0, so it never flips while the car still moves.
    /// </summary>
    public static int direction = 1;
    public static bool isFoward = true;
    public static bool isBack = true;

    float TrunTimer =0;
    float carRotationY;
    float CurCarRotation;

    float RotationTimer;
    public static float SpeedTime;

    /// <summary>
    /// Steering input read every frame. The car's yaw grows by RotationNum/300 per frame, and the
    /// first two wheels turn to RotationNum/6, so 150 gives 0.5 degrees per frame and a 25 degree
    /// wheel angle.
    /// </summary>
    public static float RotationNum;
    public static float StopSpeed = 2f;
    public static bool addSpeed;

    int trunLeft;
    int trunRight;
    public static int back;
    public static int onward;

    public GameObject lun1;
    public GameObject lun2;
    public GameObject lun3;
    public GameObject lun4;
    public GameObject lun5;
    public GameObject lun6;

    Transform goods;
    Vector3[] goodsPos;

    public Transform mFirstSignPos;

    /// <summary>
    /// MaxSpeed caps SpeedTime, and a coasting car still turns only above SSpeed. AddSpeed and
    /// ReductSpeed are rates per second, so from 0 the car reaches 3 in about 3 seconds.
    /// </summary>
    float MaxSpeed =3;
    float SSpeed = 1;
    float AddSpeed =1;
    float ReductSpeed = 1;
    void Awake()
    {
        gamePanel = (GamePanel)UIManage.Instance.GetPanel("GamePanel");
        PausePanel = (PausePanel)UIManage.Instance.GetPanel("PausePanel");
        transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// The first call stores each cargo child's local position, and later calls put the children
    /// back there with zero rotation. The stored array follows child order, so the child count must
    /// not grow between calls.
    /// </summary>
    public void InitCar()
    {
        if (goodsPos == null || goods == null)
        {
            goods = transform.Find("Good");
            goodsPos = new Vector3[goods.childCount];
            for (int i = 0; i < goods.childCount; i++)
            {
                goodsPos[i] = goods.GetChild(i).localPosition;
            }
        }
        else
        {
            for (int i = 0; i < goods.childCount; i++)
            {
                goods.GetChild(i).localEulerAngles = Vector3.zero;
                goods.GetChild(i).localPosition = goodsPos[i];
            }
        }
    }

    public static void StopCar()
    {
        if (SpeedTime > 0)
        {
            SpeedTime -= Time.deltaTime * StopSpeed;
        }
        else
        {
            SpeedTime = 0;
        }
    }

    /// <summary>
    /// Sets the forward intent and the camera mode, but starts acceleration only from a standstill.
    /// For example, with the car coasting backward and W held, addSpeed stays false until SpeedTime
    /// decays to 0, and then the next call starts forward.
    /// </summary>
    public static void Aadvance()
    {
        if (isFoward)
        {
            if (SpeedTime == 0)
            {
                addSpeed = true;
                direction = 1;
            }
            onward = 1;
            SmoothFollow.Instance.FollowCarMove(1);
        }
        else
        {
            onward = 0;
        }
    }

    public static void BackBtn()
    {
        if (isBack)
        {
            back = 1;
            if (SpeedTime == 0)
            {
                addSpeed = true;
                direction = -1;
            }
            SmoothFollow.Instance.FollowCarMove(2);
        }
        else
        {
            back = 0;
        }
    }

    /// <summary>
    /// Builds the yaw from the heading stored while the wheel was idle plus an accumulated offset,
    /// so turns never compound on the live angle. Multiplying by direction makes reverse turns go
    /// the other way.
    /// </summary>
    void TrunDir()
    {
        CurCarRotation += direction * RotationNum / 300;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, carRotationY + CurCarRotation, transform.localEulerAngles.z);
    }

    public static void CarReset()
    {
        CarStop = false;
        isFoward = true;
        isBack = true;
        RotationNum = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.W))
        {
            Aadvance();
        }
        else if (Input.GetKeyUp(KeyCode.W)) 
        {
            onward = 0;
        }

        if (Input.GetKey(KeyCode.S))
        {
            BackBtn();
        }
        else if (Input.GetKeyUp(KeyCode.S))
        {
            back = 0;
        }

        if (onward == 0 && back == 0)
        {
            addSpeed = false;
        }

        if (Input.GetKey(KeyCode.A))
        {
            trunLeft = 1;
        }
        else if (Input.GetKeyUp(KeyCode.A))
        {
            trunLeft = 0;
        }

        if (Input.GetKey(KeyCode.D))
        {
            trunRight = 1;
        }
        else if (Input.GetKeyUp(KeyCode.D))
        {
            trunRight = 0;
        }

        // Braking runs before the speed step. With W held, the net rate is 1 - 2 = -1 per second,
        // and with no key held it is -3.
        if (Input.GetKey(KeyCode.Space))
        {
            StopCar();
        }

        if (addSpeed)
        {
            if (SpeedTime < MaxSpeed)
            {
                SpeedTime += Time.deltaTime * AddSpeed;
            }
            else
            {
                SpeedTime = MaxSpeed;
            }
            if (SpeedTime != 0)
            {
                TrunDir();
            }
        }
        else
        {
            if (SpeedTime > 0)
            {
                SpeedTime -= Time.deltaTime * ReductSpeed;
            }
            else
            {
                SpeedTime = 0;
            }
            // While coasting, the car turns only with SpeedTime above SSpeed, so below 1 it rolls
            // straight.
            if (SpeedTime > SSpeed && SpeedTime != 0)
            {
                TrunDir();
            }
        }

        // While the wheel is idle, the base heading follows the car and the offset resets. The
        // next turn then starts from the current heading instead of snapping back.
        if(!SteeringWheel.isTrun)
        {
            carRotationY = transform.localEulerAngles.y;
            CurCarRotation = 0;
        }

        // Translate works in local space, so the car moves along its own forward axis. At
        // SpeedTime 3 and direction -1, that is 3 units per second backward.
        transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * SpeedTime * direction);

        lun1.transform.localEulerAngles = new Vector3(0, RotationNum/6, 0);
        lun2.transform.localEulerAngles = new Vector3(0, RotationNum/6, 0);

        // Dust shows while braking with speed left or when CarStop is set; each such frame
        // restarts the fog coroutine, so the fog hides two seconds after the last one.
        if((GamePanel.IsStop&&SpeedTime>0) || CarStop)
        {
            if (mHideFog != null)
            {
                StopCoroutine(mHideFog);
            }
            mHideFog = StartCoroutine(HideEffect(2));
            PlayEffect(lun1);
            PlayEffect(lun2);
            PlayEffect(lun3);
            PlayEffect(lun4);
            PlayEffect(lun5);
            PlayEffect(lun6);
        }
        else
        {
            StopEffect(lun1);
            StopEffect(lun2);
            StopEffect(lun3);
            StopEffect(lun4);
            StopEffect(lun5);
            StopEffect(lun6);
        }

        // Plays the idle clip when the car is stopped and the driving clip when it moves. Each
        // clip starts only if it is not already playing, and it stops the other one, so the switch
        // happens once per change of state.
        if (PlayerData.Instance.pIsMusic)
        {
            if(SpeedTime == 0)
            {
                if(!SEHAudioManager.Instance.IsAudioPlaying("qiche1"))
                {
                    SEHAudioManager.Instance.StopAudio("qiche2");
                    SEHAudioManager.Instance.PlayAudio("qiche1", false, true, AudioType.Sound);
                }
            }
            else
            {
                if (!SEHAudioManager.Instance.IsAudioPlaying("qiche2"))
                {
                    SEHAudioManager.Instance.StopAudio("qiche1");
                    SEHAudioManager.Instance.PlayAudio("qiche2", false, true, AudioType.Sound);
                }
            }
        }
        else
        {
            SEHAudioManager.Instance.StopAudio("qiche1");
            SEHAudioManager.Instance.StopAudio("qiche2");
        }
    }

    IEnumerator HideEffect(float time)
    {
        Fog.SetActive(true);
        yield return new WaitForSeconds(time);
        Fog.SetActive(false);
    }

    /// <summary>
    /// Shows the wheel's first child as its dust effect. A null wheel is skipped, and a wheel
    /// passed here needs at least one child.
    /// </summary>
    void PlayEffect(GameObject go)
    {
        if (go != null)
        {
            go.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    void StopEffect(GameObject go)
    {
        if (go != null)
        {
            go.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "target")
        {
            LevelManager.Instance.FinishTarget();   
        }
    }
}
