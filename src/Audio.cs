/*
 * Maps each Sounds value to one of the clips assigned in the inspector and plays it as a one-shot
 * on the AudioSource attached to the same GameObject. Play calls GetClip, which picks the clip and
 * also writes the shared clipVolume field. Play then passes that field as the one-shot volume
 * scale, so the two calls must stay paired. Start applies the saved volume preference to the
 * AudioSource once, and that setting scales every later one-shot.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{

    public AudioClip playerBuy;
    public AudioClip playerSell;
    public AudioClip buttonPressed;
    public AudioClip whoosh;
    public AudioClip shuffle;
    public AudioClip cardFlip;
    public AudioClip cardDrop;
    public AudioClip playBall;
    public AudioClip yerOut;
    public AudioClip hitSingle;
    public AudioClip hitDouble;
    public AudioClip hitTriple;
    public AudioClip hitHomeRun;
    public AudioClip zoomInOut;
    public AudioClip computerWin;
    public AudioClip computerWin3;
    public AudioClip computerWin4;
    public AudioClip humanWinBoston;
    public AudioClip humanWinLA;
    public AudioClip humanWinNewYork;
    public AudioClip humanWinSanFrancisco;
    public AudioClip robot1;
    public AudioClip robot2;
    public AudioClip robot3;
    public AudioClip buttonPressed2;
    public AudioClip runScore;
    public AudioClip hitPlace;
    public AudioClip extraInningStart;
    public AudioClip walk;
    public AudioClip stolenBase;
    public AudioClip creditsMusic;
    public AudioClip introMusic;
    public AudioClip startMeUp;
    public AudioClip clone;
    public AudioClip gamble;
    public AudioClip replace;
    /// <summary>
    /// Rewritten on every GetClip call: reset to 1.0, then lowered to 0.6 only for Whoosh and for
    /// the robot2 pick of RobotAtBat. It only holds the right value immediately after GetClip
    /// returns.
    /// </summary>
    public float clipVolume = 1.0f;


    /// <summary>
    /// The enum order does not follow the field order above, and it does not need to, because
    /// GetClip matches by name in a switch. A new member needs its own case there, or GetClip
    /// returns null for it.
    /// </summary>
    public enum Sounds
    {
        PlayerBuy,
        PlayerSell,
        ButtonPress,
        Whoosh,
        Shuffle,
        CardFlip,
        CardDrop,
        PlayBall,
        YerOut,
        HitSingle,
        HitDouble,
        HitTriple,
        HitHomeRun,
        ZoomInOut,
        ComputerWin,
        RobotAtBat,
        ButtonPress2,
        HumanWinBoston,
        HumanWinLA,
        HumanWinNewYork,
        HumanWinSanFrancisco,
        RunScore,
        HitPlace,
        ExtraInningStart,
        Walk,
        StolenBase,
        ComputerWin3,
        ComputerWin4,
        CreditsMusic,
        IntroMusic,
        StartMeUp,
        Clone,
        Gamble,
        Replace,
    }

    public AudioClip GetClip(Sounds soundToPlay)
    {
        // Stays null for any value the switch has no case for, such as an integer cast to Sounds
        // outside the declared members.
        AudioClip clipToPlay = null;

        // Without this reset, a 0.6 left over from a previous Whoosh or robot2 pick would carry
        // into the next sound.
        clipVolume = 1.0f;

        switch (soundToPlay)
        {
            case Sounds.PlayerBuy:
                clipToPlay = playerBuy;
                break;
            case Sounds.PlayerSell:
                clipToPlay = playerSell;
                break;
            case Sounds.ButtonPress:
                clipToPlay = buttonPressed;
                break;
            case Sounds.ButtonPress2:
                clipToPlay = buttonPressed2;
                break;
            case Sounds.Whoosh:
                clipToPlay = whoosh;
                clipVolume = 0.6f;
                break;
            case Sounds.Shuffle:
                clipToPlay = shuffle;
                break;
            case Sounds.CardFlip:
                clipToPlay = cardFlip;
                break;
            case Sounds.CardDrop:
                clipToPlay = cardDrop;
                break;
            case Sounds.PlayBall:
                clipToPlay = playBall;
                break;
            case Sounds.YerOut:
                clipToPlay = yerOut;
                break;
            case Sounds.HitSingle:
                clipToPlay = hitSingle;
                break;
            case Sounds.HitDouble:
                clipToPlay = hitDouble;
                break;
            case Sounds.HitTriple:
                clipToPlay = hitTriple;
                break;
            case Sounds.HitHomeRun:
                clipToPlay = hitHomeRun;
                break;
            case Sounds.ZoomInOut:
                clipToPlay = zoomInOut;
                break;
            case Sounds.ComputerWin:
                clipToPlay = computerWin;
                break;
            case Sounds.HumanWinBoston:
                clipToPlay = humanWinBoston;
                break;
            case Sounds.HumanWinLA:
                clipToPlay = humanWinLA;
                break;
            case Sounds.HumanWinNewYork:
                clipToPlay = humanWinNewYork;
                break;
            case Sounds.HumanWinSanFrancisco:
                clipToPlay = humanWinSanFrancisco;
                break;
            case Sounds.RobotAtBat:
                // The integer overload of Random.Range excludes its maximum, so this yields 1, 2
                // or 3 with equal odds. Each of the three robot clips is therefore picked about a
                // third of the time.
                int robotAtBat = Random.Range(1, 4);
                switch (robotAtBat)
                {
                    case 1:
                        clipToPlay = robot1;
                        break;
                    case 2:
                        clipToPlay = robot2;
                        clipVolume = 0.6f;
                        break;
                    case 3:
                        clipToPlay = robot3;
                        break;
                }
                break;
            case Sounds.RunScore:
                clipToPlay = runScore;
                break;
            case Sounds.HitPlace:
                clipToPlay = hitPlace;
                break;
            case Sounds.ExtraInningStart:
                clipToPlay = extraInningStart;
                break;
            case Sounds.Walk:
                clipToPlay = walk;
                break;
            case Sounds.StolenBase:
                clipToPlay = stolenBase;
                break;
            case Sounds.ComputerWin3:
                clipToPlay = computerWin3;
                break;
            case Sounds.ComputerWin4:
                clipToPlay = computerWin4;
                break;
            case Sounds.CreditsMusic:
                clipToPlay = creditsMusic;
                break;
            case Sounds.IntroMusic:
                clipToPlay = introMusic;
                break;
            case Sounds.StartMeUp:
                clipToPlay = startMeUp;
                break;
            case Sounds.Clone:
                clipToPlay = clone;
                break;
            case Sounds.Gamble:
                clipToPlay = gamble;
                break;
            case Sounds.Replace:
                clipToPlay = replace;
                break;
        }

        return clipToPlay;
    }

    public void Play(Sounds soundToPlay)
	{
        // Arguments are evaluated left to right, so GetClip runs and sets clipVolume before
        // clipVolume is read. If the volume were read first, it would belong to the previous call:
        // a ButtonPress right after a Whoosh would play at 0.6.
        GetComponent<AudioSource>().PlayOneShot(GetClip(soundToPlay), clipVolume);
	}

    // Use this for initialization
    void Start()
    {
        // Falls back to 1.0 when no preference has been saved. Because the one-shot scale
        // multiplies the source volume, a saved 0.5 makes a Whoosh play at 0.5 × 0.6 = 0.3.
        float userPreferredVolume = PlayerPrefs.GetFloat("audioVolume", 1.0f);
        print("audioVolume = " + userPreferredVolume);
        GetComponent<AudioSource>().volume = userPreferredVolume;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
