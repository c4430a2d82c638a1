using UnityEngine;

public class H_GameStateController : MonoInstance<H_GameStateController>
