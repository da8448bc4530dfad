using UnityEngine;

/// <summary>
/// Plays one music of the level's pack and has the chickens throw the level's eggs in turn, one on
/// each beat. Once all are thrown and none is left in play, it ends the level.
/// </summary>
public class Generator : MonoBehaviour
{
    /// <summary>
    /// Scales the eggs' speed to the music; 1 where no Generator has set it.
    /// </summary>
    public static float beatSpeed = 1.0f;

    public MusicPack musicPack;
    public Chicken[] chickens;
    public int eggs;

    float beatTime;
    float beatTimer;
    int thrownEggs;

    void Start()
    {
        MusicPack.MusicInfo info = musicPack.music[Random.Range(0, musicPack.music.Length)];
        Camera.main.GetComponent<GameCamera>().PlayMusic(info.music, 1.0f);

        beatTime = info.beatTime;
        beatSpeed = 1.0f / beatTime;
        beatTimer = beatTime;
    }

    void Update()
    {
        if (LevelManager.paused || LevelManager.ended)
        {
            return;
        }

        if (thrownEggs < eggs)
        {
            beatTimer -= Time.deltaTime;
            if (beatTimer <= 0.0f)
            {
                beatTimer += beatTime;
                chickens[thrownEggs % chickens.Length].ProcessEvent(Chicken.Events.GENERATE);
                ++thrownEggs;
            }
        }
        // Eggs held in a vase are inactive, and still in play.
        else if (FindObjectsOfType<Egg>(true).Length == 0)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().ProcessEvent(LevelManager.Events.END);
        }
    }

    void OnDestroy()
    {
        beatSpeed = 1.0f;
    }
}
