using UnityEngine;

public class AudioController : MonoInstance<AudioController> { public AudioSource audioRotateTable; public void play(AudioType t) { } }
