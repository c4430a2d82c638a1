using UnityEngine;

public class GameStateController : MonoInstance<GameStateController>
