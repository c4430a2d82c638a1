using UnityEngine;

/// <summary>
/// The highway car: drives forward at speed_Z, which every H_MovableObject scrolls by, steers
/// within the road, spends boost charge and keeps its health.
/// </summary>
public class H_Car : MonoInstance<H_Car>
{
    /// <summary>
    /// 车的前进速度，所有H_MovableObject都以它滚动
    /// </summary>
    public static float speed_Z;
    public float normalSpeed = 20;
    public float speedUpSpeed = 40;
    /// <summary>
    /// How fast speed_Z eases toward the wanted speed.
    /// </summary>
    public float accelerate = 2;
    public float sideSpeed = 8;
    /// <summary>
    /// The car stays within this x on either side of the road's middle.
    /// </summary>
    public float roadHalfWidth = 3.5f;
    public float gravityFactor = 2;

    public Transform[] forwardWheels, backWheels;
    public bool isLeftBtDown, isRightBtDown, hasArrived, hasDie;
    public bool isGravityCtrl;

    /// <summary>
    /// Boost charge; a boost spends speedUpCost of it per second.
    /// </summary>
    public float currentSpeedUp = 100;
    public float speedUpCost = 50;
    public bool isSpeedUp;

    public float property_health = 100;
    public float healFlag;
    /// <summary>
    /// A career run is won on reaching this distance.
    /// </summary>
    public float missionDistance = 1000;

    void Start()
    {
        if (GameController.isPropertyGetFromDataStore)
        {
            int[] levelArray = MathHelper.get2DArrayLine(GameController.carLevelList, GameController.carType);
            property_health = PropertyData.getAllCarProperty(GameController.carType, levelArray).health;
        }
        healFlag = property_health;
        refreshCtrl();
    }

    void Update()
    {
        // The car stops where a career run reaches its mission distance, and the run is won.
        if (!H_GameStateController.instance.isEndless
            && MonoInstance<H_Taximeter>.instance.distance >= missionDistance)
        {
            hasArrived = true;
            setSpeedZero();
            enabled = false;
            H_GameStateController.instance.onGameOver(true);
            return;
        }
        if (isSpeedUp)
        {
            currentSpeedUp -= speedUpCost * Time.deltaTime;
            if (currentSpeedUp <= 0)
            {
                currentSpeedUp = 0;
                isSpeedUp = false;
            }
        }
        speed_Z = Mathf.Lerp(speed_Z, isSpeedUp ? speedUpSpeed : normalSpeed, Time.deltaTime * accelerate);

        float dx = 0;
        if (isGravityCtrl)
        {
            dx = Input.acceleration.x * gravityFactor;
        }
        else if (isLeftBtDown != isRightBtDown)
        {
            dx = isLeftBtDown ? -1 : 1;
        }
        Vector3 pos = transform.position;
        pos.x = Mathf.Clamp(pos.x + dx * sideSpeed * Time.deltaTime, -roadHalfWidth, roadHalfWidth);
        transform.position = pos;

        for (int i = 0; i < forwardWheels.Length; i++)
        {
            forwardWheels[i].Rotate(Vector3.right, Time.deltaTime * speed_Z * 100, Space.Self);
        }
        for (int i = 0; i < backWheels.Length; i++)
        {
            backWheels[i].Rotate(Vector3.right, Time.deltaTime * speed_Z * 100, Space.Self);
        }
    }

    public void startDrive()
    {
        enabled = true;
    }

    /// <summary>
    /// Applies the control chosen in the settings and drops button states left from before.
    /// </summary>
    public void refreshCtrl()
    {
        isGravityCtrl = GameData.isGravityCtrl;
        isLeftBtDown = false;
        isRightBtDown = false;
    }

    public void setSpeedZero()
    {
        speed_Z = 0;
        isSpeedUp = false;
    }

    /// <summary>
    /// A boost can start only when none is running.
    /// </summary>
    public bool canSpeedUp()
    {
        return !isSpeedUp;
    }

    public void speedUp()
    {
        isSpeedUp = true;
    }

    public void addSpeedUp(float amount)
    {
        currentSpeedUp += amount;
    }

    public bool hasDamaged()
    {
        // Uses a tolerance so tiny float differences do not count as damage.
        return Mathf.Abs(property_health - healFlag) > 0.001f;
    }

    /// <summary>
    /// Healing is capped at the maximum health.
    /// </summary>
    public void addHealth(float h)
    {
        healFlag = Mathf.Min(healFlag + h, property_health);
    }

    /// <summary>
    /// A zombie reached the car. At zero health the car dies once: it stops, the camera slides on
    /// to a stop and the run is lost.
    /// </summary>
    public void onAttacked(float damage)
    {
        if (hasDie || H_GameStateController.instance.hasOver)
            return;
        healFlag -= damage;
        if (healFlag <= 0)
        {
            healFlag = 0;
            hasDie = true;
            MonoInstance<H_CameraController>.instance.startCarDieMove(speed_Z);
            setSpeedZero();
            enabled = false;
            H_GameStateController.instance.onGameOver(false);
        }
    }
}
