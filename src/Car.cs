/*
 * Tracks the player car's health. Start can load health and warning range for the chosen car type
 * and level, sets current health to full and passes the warning range to Warning and Radar.
 * onAttacked lowers health, and at zero it marks the car dead and ends the game as lost. Every
 * change to health is pushed to the playing UI.
 */
using UnityEngine;

public class Car : MonoInstance<Car>
{

    public float property_health = 100;
    public float property_weight = 10;
    public float property_warnigRange = 5;



    public float healFlag = 0;
    public bool hasDie = false;

	void Start () {

        if (GameController.isPropertyGetFromDataStore)
        {
            // Picks the row of upgrade levels for the current car type.
            int[] levelArray = MathHelper.get2DArrayLine(GameController.carLevelList, GameController.carType);
            CarProperty carProperty = PropertyData.getAllCarProperty(GameController.carType, levelArray);

            property_health = carProperty.health;
            property_warnigRange = carProperty.warnigRange;
        }

        healFlag = property_health;
        MonoInstance<Warning>.instance.setWarningRange(property_warnigRange);
        MonoInstance<Radar>.instance.setWarningRange(property_warnigRange);
	}

    public void reset()
    {
        healFlag = property_health;
        UIPlaying.instance.updateHealth(healFlag, property_health);
        hasDie = false;

    }

    public void onAttacked(float damage)
    {
		if (MonoInstance<GameStateController>.instance.hasOver)
		{
			return;
		}
		
        // Once health is at zero further hits return early, so onGameOver runs only once.
        if (healFlag <= 0)
        {
            return;
        }

       //健康减为damage 
       healFlag -= damage;
       //如果健康等于0，则启动以下代码
       if (healFlag <= 0)
       {
           hasDie = true;
           //游戏结束 - 失败
           MonoInstance<GameStateController>.instance.onGameOver(false);
           //生命减为0
           healFlag = 0;
       } 
       //时时显示生命值
               UIPlaying.instance.updateHealth(healFlag, property_health);

               // The tutorial receives a fraction of full health, for example 25 / 100 gives 0.25.
               MonoInstance<TutorialController>.instance.onGunnerCarDamage(healFlag / property_health);
    }

    public bool hasDamaged()
    {
        // Uses a 0.001 tolerance so float leftovers after healing back to full do not count as
        // damage.
        return Mathf.Abs(property_health - healFlag) > 0.001f;
    }

    public void addHealth(float amount)
    {
        healFlag += amount;

        // Healing is capped at full health, so 90 + 20 with 100 full gives 100.
        if (healFlag > property_health)
        {
            healFlag = property_health;
        }

        UIPlaying.instance.updateHealth(healFlag, property_health);
    }

   
}
