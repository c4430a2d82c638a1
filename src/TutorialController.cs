using UnityEngine;

public class TutorialController : MonoInstance<TutorialController>
