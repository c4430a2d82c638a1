using UnityEngine;

public class ZombieCreator : MonoBehaviour
