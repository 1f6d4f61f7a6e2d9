using System.Collections;
using UnityEngine;
using DG.Tweening;
using FMODUnity;
using FMOD;

public class Breath : MonoBehaviour
{   
    // 24 frames @ 24fps -- 1 Second = Total inhale time
    [SerializeField] private float breatheInFrameDelay = 0.04167f;
    [SerializeField] private float releaseBreathFrameDelay = 0.04167f;
    [SerializeField] private int numExhalations = 3; // number of complete cycles to do before returning to normal scene

    [SerializeField] private GameObject[] breathSprites = default; // 0 - 7 represents each frame, 0-3 for normal exhale, 4 - 7 hold breath
    [SerializeField] private GameObject mainMenu = default; // main menu

    [SerializeField] private GameObject outside = default; // outside overlaid in bg
    [SerializeField] private Transform torso = default; // the torso <-- when player breathes in, torso scales
    
    [SerializeField] private Transform armLeft = default; // left arm
    [SerializeField] private Transform armRight = default; // right arm
    [SerializeField] private Transform head = default; // head

    [SerializeField] private float torsoInhaleScale = default;
    [SerializeField] private Vector3 leftArmInhalePos = default;
    [SerializeField] private Vector3 rightArmInhalePos = default;
    [SerializeField] private float headInhaleY = default;
    [SerializeField] private float headRestingY = default;

    [SerializeField] private GameObject outsideAmbience = default;
    [SerializeField, EventRef] private string inhale = default;
    [SerializeField, EventRef] private string exhale = default;

    [SerializeField] private float defaultInhaleMod = default; // how long to wait until player can breathe out, will be changed if player restores health
    [SerializeField] private float inhaleIncrement = default; // how much extra longer to wait until player can breathe out if player restores health
    private Coroutine breathCoroutine; // the breath coroutine
    private Coroutine scaleTorsoCoroutine; // the torso coroutine
    
    
    private int breathIndex; // index to track which frame we're on
    private bool canExhale; // track whether or not player can exhale
    private bool isExhaling; // track whether or not player is still exhaling

    // breathing count
    private int breathCount; // track how many cycles the user has gone through

    // health restoring
    private float inhaleMod; // the mod to increase or decrease inhale time

    // Sounds
    private FMOD.Studio.EventInstance inhaleInstance;
    private FMOD.Studio.EventInstance exhaleInstance;

    // Unity Methods -------------------------------
    private void Start(){
        inhaleInstance = RuntimeManager.CreateInstance(inhale);
        exhaleInstance = RuntimeManager.CreateInstance(exhale);
    }

    private void OnEnable(){
        Reset();
    }

    private void OnDisable(){
        if(breathCoroutine != null){
            StopCoroutine(breathCoroutine);
            breathCoroutine = null;
        }
    }

    // Private Methods ------------------------------
    // Call when game object is enabled
    private void Reset(){
        // turn off the active frame
        breathSprites[breathIndex].SetActive(false);

        // reset frame index
        breathIndex = 0;

        // show the first frame of the animation
        breathSprites[breathIndex].SetActive(true);

        // reset breath count
        breathCount = 0;

        // reset health pool
        inhaleMod = defaultInhaleMod;

        // reset state
        isExhaling = canExhale = false;
    }

    // call on update frame
    private void Update(){
        // keydown and haven't started exhaling yet
        if(!isExhaling && Input.GetMouseButtonDown(0)){

            // if another coroutine is running, stop it
            if(breathCoroutine != null){
                StopCoroutine(breathCoroutine);
                breathCoroutine = null;
            }

            // start coroutine to breath in
            breathCoroutine = StartCoroutine(BreatheIn());

            // if other torso coroutine is running, stop it
            if(scaleTorsoCoroutine != null){
                StopCoroutine(scaleTorsoCoroutine);
                scaleTorsoCoroutine = null;
            }

            // scale torso on inhale
            scaleTorsoCoroutine = StartCoroutine(TorsoInhale());
        }

        // keyup and haven't started exhaling yet
        if(!isExhaling && Input.GetMouseButtonUp(0)){
            // if another coroutine is running, stop it
            if(breathCoroutine != null){
                StopCoroutine(breathCoroutine);
                breathCoroutine = null;
            }

            // if another torso coroutine is running, stop it
            if(scaleTorsoCoroutine != null){
                StopCoroutine(scaleTorsoCoroutine);
                scaleTorsoCoroutine = null;
            }

            if(canExhale){
                breathCoroutine = StartCoroutine(Exhale());
                scaleTorsoCoroutine = StartCoroutine(TorsoExhale()); // scale torso on exhale
            }else{
                breathCoroutine = StartCoroutine(ReleaseBreath());
                scaleTorsoCoroutine = StartCoroutine(TorsoReleaseBreath());
            }
        }
    }

    // MOUSE DOWN coroutines ---------------------------
    private IEnumerator BreatheIn(){
        // Frames 0 -> 4: breathe in -- after 4, you can exhale
        // Frames 5 -> 7: hold breath

        while(breathIndex < 7){ // will go to 7 and remain there until released
            // breath hold started
            if(breathIndex == 4){
                inhaleInstance.start();
            }
            
            // deactivate previous breath sprite image
            breathSprites[breathIndex].SetActive(false);

            // update breath index and activate next image
            breathSprites[++breathIndex].SetActive(true);

            if(breathIndex >= 7){
                breathIndex = 7; // make sure it doesn't go past 7
                break;
            }else{
                yield return new WaitForSeconds(breatheInFrameDelay);
            }
        }
    }

    // MOUSE UP coroutines ---------------------------
    private IEnumerator Exhale(){
        // 1. Play exhale frame animation
        // 2. reverse back to breathe in frame

        canExhale = false; // make it so player can't just keep repeatedly pressing fire button to never breathe in
        isExhaling = true; // track whether or not player has started exhaling - can't do anything until exhale finished
        exhaleInstance.start();

        // update exhalation count and show the main menu if they've completed the breaths
        if(++breathCount >= numExhalations){
            mainMenu.SetActive(true);
            outsideAmbience.SetActive(false);
        }

        while(breathIndex < breathSprites.Length -1){
            // deactivate previous breath sprite image
            breathSprites[breathIndex].SetActive(false);

            // update breath index and activate next image
            breathSprites[++breathIndex].SetActive(true);

            if(breathIndex >= breathSprites.Length -1){
                breathIndex = breathSprites.Length -1; // make sure it doesn't go past
                break;
            }else{
                // breath release starts
                if(breathIndex == 8){
                    yield return new WaitForSeconds(releaseBreathFrameDelay);
                }else{
                    yield return new WaitForSeconds(breatheInFrameDelay * 2);
                }
            }
        }

        // put back to frame 4 after exhale finishes
        yield return new WaitForSeconds(breatheInFrameDelay);
        // deactivate previous breath sprite image
        breathSprites[breathIndex].SetActive(false);

        // reset to 4, so you can breathe in again
        breathIndex = 4;

        // reset to 4, so you can breathe in again
        breathSprites[breathIndex].SetActive(true);

        inhaleMod += inhaleIncrement; // player has now regained health
        isExhaling = false; // player has finished exhaling

        // turn off the outside frame on last exhale frame
        if(breathCount >= numExhalations){
            outside.SetActive(false);
        }
    }

    private IEnumerator ReleaseBreath(){
        // 1. From a held breath, go back to frame 4; otherwise go back to frame 0
        // 2. This effectively cancels the breath in, then the player can try again

        inhaleInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

        if(breathIndex > 4){
            while(breathIndex > 4){
                // deactivate previous breath sprite image
                breathSprites[breathIndex].SetActive(false);

                // update breath index and activate next image
                breathSprites[--breathIndex].SetActive(true);

                if(breathIndex <= 4){
                    breathIndex = 4; // make sure it doesn't go past 4
                    break;
                }else{
                    yield return new WaitForSeconds(releaseBreathFrameDelay);
                }
            }
        }else{
            while(breathIndex > 0){
                // deactivate previous breath sprite image
                breathSprites[breathIndex].SetActive(false);

                // update breath index and activate next image
                breathSprites[--breathIndex].SetActive(true);

                if(breathIndex <= 0){
                    breathIndex = 0; // make sure it doesn't go past 0
                    break;
                }else{
                    yield return new WaitForSeconds(releaseBreathFrameDelay);
                }
            }
        }
    }

    // handle torso scaling
    // retain Y position but slightly scale on the x resulting in an "expanded" visual effect
    private IEnumerator TorsoInhale(){
        // delay torso scale until breath hold begins
        while(breathIndex < 4){
            yield return null; // wait one frame and then keep going until the breath hold starts
        }

        float inhaleTime = (7 - breathIndex) * breatheInFrameDelay + inhaleMod; // compute time until the player can exhale
        float elapsed = 0; // track time elapsed
        float intensity; // to compute easing

        while(elapsed < inhaleTime){
            intensity = elapsed / inhaleTime;
            Debug.Log(intensity);

            // scale torso
            torso.SetLocalScale(DOVirtual.EasedValue(Vector3.one.x, torsoInhaleScale, intensity, Ease.InOutQuad));

            // adjust spine position so it looks like you're pulling in the arms and accentuating your chest
            head.SetLocalY(DOVirtual.EasedValue(headRestingY, headInhaleY, intensity, Ease.InOutQuad));

            elapsed += Time.deltaTime;
            yield return null;
        }

        inhaleInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        canExhale = true;
    }

    // scales back to x = 1, at same rate as breath release
    private IEnumerator TorsoReleaseBreath(){
        // time is same as breath release

        float exhaleTime = (7 - breathIndex) * breatheInFrameDelay;
        float elapsed = 0;

        float currentScale = torso.localScale.x; // starting point
        float currentHeadY = head.localPosition.y;

        while(elapsed < exhaleTime){
            // scale torso
            torso.SetLocalScale(DOVirtual.EasedValue(Vector3.one.x, currentScale, 1 - elapsed / exhaleTime, Ease.OutQuad));
            head.SetLocalY(DOVirtual.EasedValue(headRestingY, currentHeadY, 1 - elapsed / exhaleTime, Ease.OutQuad));
            elapsed += Time.deltaTime;
            yield return null;
        }
    }

    // scales back to x = 1, at a rate 1/2 faster than breathe in release
    private IEnumerator TorsoExhale(){
        float exhaleTime = breatheInFrameDelay * 2;
        float elapsed = 0;

        float currentScale = torso.localScale.x; // starting point
        float currentHeadY = head.localPosition.y;

        while(elapsed < exhaleTime){
            // scale torso
            torso.SetLocalScale(DOVirtual.EasedValue(Vector3.one.x, currentScale, 1 - elapsed / exhaleTime, Ease.OutQuart));
            head.SetLocalY(DOVirtual.EasedValue(headRestingY, currentHeadY, 1 - elapsed / exhaleTime, Ease.OutQuad));
            elapsed += Time.deltaTime;
            yield return null;
        }
    }

}
