using UnityEngine;

/// <summary>
/// The level's waves, played in order: init starts the first, the end of each wave starts the
/// next, and the end of the final wave wins the game.
/// </summary>
public class ZombieLevel : MonoInstance<ZombieLevel>
{
    public bool isFinnalWave;
    public int waveIndex;

    /// <summary>
    /// Entries: type, amounts, start time, total create time, sub-kind probabilities.
    /// </summary>
    public ZombieWaveData[] waveDataList =
    {
        new ZombieWaveData(new float[] { 0, 6, 1, 12, 0.7f, 0.3f }, new float[] { 0, 4, 10, 8, 0.5f, 0.5f }),
        new ZombieWaveData(new float[] { 0, 8, 1, 12, 0.7f, 0.3f }, new float[] { 1, 2, 6, 6, 0.5f, 0.5f }),
        new ZombieWaveData(new float[] { 0, 10, 1, 15, 0.5f, 0.5f }, new float[] { 1, 3, 4, 9, 0.5f, 0.5f }, new float[] { 2, 1, 10, 1, 1f })
    };

    public void init()
    {
        waveIndex = 0;
        startWave();
    }

    /// <summary>
    /// After the final wave the game is won; onGameOver counts only its first call, so a repeated
    /// end wins once.
    /// </summary>
    public void onWaveEnd()
    {
        if (isFinnalWave)
        {
            MonoInstance<GameStateController>.instance.onGameOver(true);
            return;
        }
        waveIndex++;
        startWave();
    }

    void startWave()
    {
        isFinnalWave = waveIndex == waveDataList.Length - 1;
        MonoInstance<ZombieWave>.instance.startWave(waveDataList[waveIndex]);
    }
}
