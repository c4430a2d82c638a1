using UnityEngine;

public class H_Car : MonoInstance<H_Car>
