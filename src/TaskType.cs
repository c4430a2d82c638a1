/// <summary>
/// An empty enum: it names no values, so only casts produce one.
/// </summary>
public enum TaskType
{
}
