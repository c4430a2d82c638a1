using UnityEngine;

public enum CarDirection { }                                // 4 values, 0..3; names not visible
