using UnityEngine;

public class UIDialogBase : UIBase { }
