using UnityEngine;

public static class EventManager
