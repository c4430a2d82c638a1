using UnityEngine;

public class FactoryController : MonoInstance<FactoryController>
