/*
 * Holds a task's type and numeric condition; no behaviour is defined.
 */
using UnityEngine;

public class Task
{
	private TaskType type; 
	private float condition; 
}
