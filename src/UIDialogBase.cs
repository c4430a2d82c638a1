/// <summary>
/// Base of the dialog screens; whether a dialog opens over the current screen is set by UIBase.isDialog.
/// </summary>
public class UIDialogBase : UIBase
{
}
