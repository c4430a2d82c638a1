using UnityEngine;

public class MyButton : UIWidget
