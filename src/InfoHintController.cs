using UnityEngine;

/// <summary>
/// The wave hint over the HUD: "wave n coming" or "final wave", shown for showTime seconds.
/// </summary>
public class InfoHintController : MonoInstance<InfoHintController>
{
    public GUIText txtHint;
    public float showTime = 3f;

    public void showFinalWave()
    {
        show("Final wave");
    }

    public void showWaveComing(int waveNumber)
    {
        show("Wave " + waveNumber + " coming");
    }

    /// <summary>
    /// A new hint replaces the one showing and gets the full time.
    /// </summary>
    void show(string hint)
    {
        txtHint.text = hint;
        txtHint.gameObject.active = true;
        CancelInvoke("hide");
        Invoke("hide", showTime);
    }

    void hide()
    {
        txtHint.gameObject.active = false;
    }
}
