using UnityEngine;

public enum TaskType { }
