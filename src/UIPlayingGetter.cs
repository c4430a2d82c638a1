using UnityEngine;

/// <summary>
/// The gunner HUD layout that UIPlaying loads: health bar, wave progress bars (created behind
/// killed) and count, the full-screen blood flash with its clip, the stick, and the fire and rocket
/// buttons with their ammo counts.
/// </summary>
public class UIPlayingGetter : MonoBehaviour
{
    public GUITexture imgHealth;
    public GUITexture imgWaveCreated;
    public GUITexture imgWaveKilled;
    public GUIText txtWave;
    public GUITexture imgBlood;
    public MyJoyStick joyStick;
    public MyButton btFire;
    public MyButton btRocket;
    public GUIText txtGunAmmo;
    public GUIText txtRocketAmmo;
}
