/*
 * Places and shows a bonus box, optionally reloading its bonus weights and count ranges from
 * stored property data. When a collider on the H_Car layer enters it, the box hides its mesh,
 * reports a bonus at its position to H_GameStateController and plays smash effects.
 */
using UnityEngine;

public class H_BonusBox : H_MovableObject
{
	public float probabilityBonus;
	public float[] bonusProbabilityList;
	public Vector2[] bonusCountRangeList;
	public ParticleSystem particleSmash;
	public GameObject ojShadow;

	public void show(Vector3 pos){
		this.transform.position = pos;
	
		gameObject.active = true;
		ojShadow.active = true;
		renderer.enabled = true;
	
		// Stored values replace the inspector ones; in endless mode they are chosen by the current
		// endlessStage.
		if(GameController.isPropertyGetFromDataStore){
			OtherProperty property;
			if(H_GameStateController.instance.isEndless){
				property = OthersPropertyData.getH_bonusBoxPropertyByIndex(H_GameStateController.instance.endlessStage);
			}else{
				property = OthersPropertyData.getCareerH_bonusBoxProperty();
			}
		
			this.probabilityBonus = property.probabilityBonus;
			this.bonusProbabilityList = property.bonusWeightList;
			this.bonusCountRangeList = property.bonusCountRangeList;
		}
	}

	public void hide(){
		gameObject.active = false;
		ojShadow.active = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer != LayerMask.NameToLayer("H_Car")){
			return;
		}

		// Only the renderer is switched off, so the object stays active until onMoveOver calls
		// hide().
		renderer.enabled = false;
		H_GameStateController.instance.onBonus(this.transform.position,bonusProbabilityList,bonusCountRangeList);
		particleSmash.Play();

		AudioController.instance.play(AudioType.BOX_SMASH);
	}

	public override void onMoveOver (){
		hide();
	}

}
