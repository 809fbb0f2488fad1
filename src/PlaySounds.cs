/*
 * Plays and stops the scene's audio clips in response to named events raised through EventManager.
 * Each AudioSource is assigned in the inspector and has its own handler, which takes the event's
 * object argument, ignores it, and calls Play or Stop on that one source. OnEnable registers every
 * handler under its event name and OnDisable removes the same pairs, so the sounds respond only
 * while the component is enabled. The walking event is the only handler that reads game state, and
 * it uses that state to pick between two sources.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Every AudioSource field must be assigned in the inspector. A handler whose source is unassigned
/// throws an exception when its event fires, and the other handlers are unaffected.
/// </summary>
public class PlaySounds : MonoBehaviour
{
	/// <summary>
	/// First group of sources, each played by a matching play event. gamePlaySound and walkingSound
	/// are the only sources in the whole class that also have a stop event.
	/// </summary>
	public AudioSource gamePlaySound;
	public AudioSource introSound;
	public AudioSource openPanelSound;
	public AudioSource walkingSound;
	public AudioSource punchCardSound;
	public AudioSource airplaneSound;
	public AudioSource snoringSound;
	public AudioSource applauseSound;
	public AudioSource carWashSound;
	public AudioSource ballTraining;
	public AudioSource gol;
	public AudioSource peopleTalking;
	public AudioSource printer;
	public AudioSource typing;
	public AudioSource disappointedCrowd;
	public AudioSource actionMusic;

	/// <summary>
	/// Second group: each source here has exactly one play event in OnEnable and no stop event.
	/// </summary>
	public AudioSource breathing;
	public AudioSource cash;
	public AudioSource dentist;
	public AudioSource eating;
	public AudioSource fire;
	public AudioSource gargling;
	public AudioSource jamesBond;
	public AudioSource juhu;
	public AudioSource kitchen;
	public AudioSource mouse;
	public AudioSource partySound;
	public AudioSource sea;
	public AudioSource starWars;
	public AudioSource tada;
	public AudioSource whistle;
	public AudioSource yes;
	public AudioSource fanfare;
	public AudioSource carHorn;
	public AudioSource relief;
	public AudioSource soccer;

	/// <summary>
	/// Third group: carEngine has no event of its own and is played only from PlayWalkingSound.
	/// Each of the others here has one play event.
	/// </summary>
	public AudioSource wrestler;
	public AudioSource welder;
	public AudioSource drill;
	public AudioSource bowling;
	public AudioSource carEngine;
	public AudioSource book;
	public AudioSource disappointed;
	public AudioSource auch;

	/// <summary>
	/// Holds one delegate instance for the gameplay-music handler, so the same object is passed to
	/// StartListening and later to StopListening.
	/// </summary>
	private UnityAction<object> gamePlaySoundListener;

	/// <summary>
	/// Unity calls Awake before the first OnEnable, so this field is set before OnEnable registers
	/// it.
	/// </summary>
	void Awake() {
		gamePlaySoundListener = PlayGamePlaySound;
	}

	/// <summary>
	/// Registers each handler under a string event name, and that string must match exactly what
	/// senders trigger. Each line here needs a mirror line in OnDisable with the same name and
	/// handler. Registration runs again every time the component is enabled, and OnDisable removes
	/// each pair again.
	/// </summary>
	void OnEnable(){
		EventManager.StartListening ("playGamePlaySound",gamePlaySoundListener);
		EventManager.StartListening ("stopGamePlaySound",StopGamePlaySound);
		EventManager.StartListening ("playIntroSound",PlayIntroSound);
		EventManager.StartListening ("playOpenPanelSound",PlayOpenPanelSound);
		EventManager.StartListening ("playWalkingSound",PlayWalkingSound);
		EventManager.StartListening ("stopWalkingSound",StopWalkingSound);
		EventManager.StartListening ("playApplauseSound",PlayApplauseSound);
		EventManager.StartListening ("playPunchCardSound",PlayPunchCardSound);
		EventManager.StartListening ("playAirplaneSound",PlayAirplaneSound);
		EventManager.StartListening ("playSnoringSound",PlaySnoringSound);
		EventManager.StartListening ("playCarWashSound", PlayCarWashSound);
		EventManager.StartListening ("playBallTrainingSound",PlayBallTrainingSound);
		EventManager.StartListening ("playGolSound",PlayGolSound);
		EventManager.StartListening ("playPeopleTalkingSound",PlayPeopleTalkingSound);
		EventManager.StartListening ("playPrinterSound",PlayPrinterSound);
		EventManager.StartListening ("playTypingSound",PlayTypingSound);
		EventManager.StartListening ("playDisappointedCrowdSound",PlayDisappointedCrowdSound);
		EventManager.StartListening ("playActionMusicSound",PlayActionMusicSound);

		EventManager.StartListening ("playBreathingSound",PlayBreathingSound);
		EventManager.StartListening ("playCashSound",PlayCashSound);
		EventManager.StartListening ("playDentistSound",PlayDentistSound);
		EventManager.StartListening ("playEatingSound",PlayEatingSound);
		EventManager.StartListening ("playFireSound",PlayFireSound);
		EventManager.StartListening ("playGarglingSound",PlayGarglingSound);
		EventManager.StartListening ("playJamesBondSound",PlayJamesBondSound);
		EventManager.StartListening ("playJuhuSound",PlayJuhuSound);
		EventManager.StartListening ("playKitchenSound",PlayKitchenSound);
		EventManager.StartListening ("playMouseSound",PlayMouseSound);
		EventManager.StartListening ("playPartySoundSound",PlayPartySoundSound);
		EventManager.StartListening ("playSeaSound",PlaySeaSound);
		EventManager.StartListening ("playStarWarsSound",PlayStarWarsSound);
		EventManager.StartListening ("playTadaSound",PlayTadaSound);
		EventManager.StartListening ("playWhistleSound",PlayWhistleSound);
		EventManager.StartListening ("playYesSound",PlayYesSound);
		EventManager.StartListening ("playFanfareSound",PlayFanfareSound);
		EventManager.StartListening ("playCarHornSound",PlayCarHornSound);
		EventManager.StartListening ("playReliefSound",PlayReliefSound);
		EventManager.StartListening ("playSoccerSound",PlaySoccerSound);

		EventManager.StartListening ("playWrestlerSound",PlayWrestlerSound);
		EventManager.StartListening ("playWelderSound",PlayWelderSound);
		EventManager.StartListening ("playDrillSound",PlayDrillSound);
		EventManager.StartListening ("playBowlingSound",PlayBowlingSound);
		EventManager.StartListening ("playBookSound",PlayBookSound);

		EventManager.StartListening ("playDisappointedSound",PlayDisappointedSound);
		EventManager.StartListening ("playAuchSound",PlayAuchSound);
	}
		
	/// <summary>
	/// Unregisters the same name and handler pairs as OnEnable. Each method-group argument here
	/// yields a delegate equal to the one registered, because delegate equality compares the target
	/// and the method.
	/// </summary>
	void OnDisable(){
		EventManager.StopListening ("playGamePlaySound",gamePlaySoundListener);
		EventManager.StopListening ("stopGamePlaySound",StopGamePlaySound);
		EventManager.StopListening ("playIntroSound",PlayIntroSound);
		EventManager.StopListening ("playOpenPanelSound",PlayOpenPanelSound);
		EventManager.StopListening ("playWalkingSound",PlayWalkingSound);
		EventManager.StopListening ("stopWalkingSound",StopWalkingSound);
		EventManager.StopListening ("playApplauseSound",PlayApplauseSound);
		EventManager.StopListening ("playPunchCardSound",PlayPunchCardSound);
		EventManager.StopListening ("playAirplaneSound",PlayAirplaneSound);
		EventManager.StopListening ("playSnoringSound",PlaySnoringSound);
		EventManager.StopListening ("playCarWashSound", PlayCarWashSound);
		EventManager.StopListening ("playBallTrainingSound",PlayBallTrainingSound);
		EventManager.StopListening ("playGolSound",PlayGolSound);
		EventManager.StopListening ("playPeopleTalkingSound",PlayPeopleTalkingSound);
		EventManager.StopListening ("playPrinterSound",PlayPrinterSound);
		EventManager.StopListening ("playTypingSound",PlayTypingSound);
		EventManager.StopListening ("playDisappointedCrowdSound",PlayDisappointedCrowdSound);
		EventManager.StopListening ("playActionMusicSound",PlayActionMusicSound);

		EventManager.StopListening ("playBreathingSound",PlayBreathingSound);
		EventManager.StopListening ("playCashSound",PlayCashSound);
		EventManager.StopListening ("playDentistSound",PlayDentistSound);
		EventManager.StopListening ("playEatingSound",PlayEatingSound);
		EventManager.StopListening ("playFireSound",PlayFireSound);
		EventManager.StopListening ("playGarglingSound",PlayGarglingSound);
		EventManager.StopListening ("playJamesBondSound",PlayJamesBondSound);
		EventManager.StopListening ("playJuhuSound",PlayJuhuSound);
		EventManager.StopListening ("playKitchenSound",PlayKitchenSound);
		EventManager.StopListening ("playMouseSound",PlayMouseSound);
		EventManager.StopListening ("playPartySoundSound",PlayPartySoundSound);
		EventManager.StopListening ("playSeaSound",PlaySeaSound);
		EventManager.StopListening ("playStarWarsSound",PlayStarWarsSound);
		EventManager.StopListening ("playTadaSound",PlayTadaSound);
		EventManager.StopListening ("playWhistleSound",PlayWhistleSound);
		EventManager.StopListening ("playYesSound",PlayYesSound);
		EventManager.StopListening ("playFanfareSound",PlayFanfareSound);
		EventManager.StopListening ("playCarHornSound",PlayCarHornSound);
		EventManager.StopListening ("playReliefSound",PlayReliefSound);
		EventManager.StopListening ("playSoccerSound",PlaySoccerSound);

		EventManager.StopListening ("playWrestlerSound",PlayWrestlerSound);
		EventManager.StopListening ("playWelderSound",PlayWelderSound);
		EventManager.StopListening ("playDrillSound",PlayDrillSound);
		EventManager.StopListening ("playBowlingSound",PlayBowlingSound);
		EventManager.StopListening ("playBookSound",PlayBookSound);

		EventManager.StopListening ("playDisappointedSound",PlayDisappointedSound);
		EventManager.StopListening ("playAuchSound",PlayAuchSound);
	}

	/// <summary>
	/// Every handler has the single object parameter that the event listeners take, and none of
	/// them reads it. Calling AudioSource.Play on a source that is already playing restarts it from
	/// the beginning.
	/// </summary>
	void PlayGamePlaySound(object ob){
		gamePlaySound.Play ();
	}
	/// <summary>
	/// Besides StopWalkingSound, this is the only handler that stops a source. Every other source
	/// plays on according to its own AudioSource settings.
	/// </summary>
	void StopGamePlaySound(object ob){
		gamePlaySound.Stop ();
	}
	void PlayIntroSound(object ob){
		introSound.Play ();
	}
	void PlayAuchSound(object ob){
		auch.Play ();
	}
	void PlayOpenPanelSound(object ob){
		openPanelSound.Play ();
	}
	void PlayDisappointedSound(object ob){
		disappointed.Play ();
	}
	/// <summary>
	/// If there is a current turn and its player has a car, the engine sound plays instead of
	/// footsteps; with no turn or no car, footsteps play. The CurrentTurn check comes first so that
	/// &amp;&amp; short-circuits before Player is read on a null turn.
	/// </summary>
	void PlayWalkingSound(object ob){
		if(Game.CurrentTurn!=null && Game.CurrentTurn.Player.CurrentCar!=null){
			carEngine.Play ();
		}else{
		walkingSound.Play ();
		}
	}
	/// <summary>
	/// Stops the footsteps source that the else branch of PlayWalkingSound starts.
	/// </summary>
	void StopWalkingSound(object ob){
		walkingSound.Stop ();
	}
	void PlayApplauseSound(object ob){
		applauseSound.Play ();
	}
	void PlayPunchCardSound(object ob){
		punchCardSound.Play ();
	}
	void PlayFanfareSound(object ob){
		fanfare.Play ();
	}
	void PlayAirplaneSound(object ob){
		airplaneSound.Play ();
	}
	void PlaySnoringSound(object ob){
		snoringSound.Play ();
	}
	void PlayCarWashSound(object ob){
		carWashSound.Play ();
	}
	void PlayBallTrainingSound(object ob){
		ballTraining.Play ();
	}
	void PlayGolSound(object ob){
		gol.Play ();
	}
	void PlayPeopleTalkingSound(object ob){
		peopleTalking.Play ();
	}
	void PlayPrinterSound(object ob){
		printer.Play ();
	}
	void PlayTypingSound(object ob){
		typing.Play ();
	}
	void PlayDisappointedCrowdSound(object ob){
		disappointedCrowd.Play ();
	}
	void PlayActionMusicSound(object ob){
		actionMusic.Play ();
	}
	void PlayBreathingSound(object ob){
		breathing.Play ();
	}
	void PlayCashSound(object ob){
		cash.Play ();
	}
	void PlayDentistSound(object ob){
		dentist.Play ();
	}
	void PlayEatingSound(object ob){
		eating.Play ();
	}
	void PlayFireSound(object ob){
		fire.Play ();
	}
	void PlayGarglingSound(object ob){
		gargling.Play ();
	}
	void PlayJamesBondSound(object ob){
		jamesBond.Play ();
	}
	void PlayJuhuSound(object ob){
		juhu.Play ();
	}
	void PlayKitchenSound(object ob){
		kitchen.Play ();
	}
	void PlayMouseSound(object ob){
		mouse.Play ();
	}
	/// <summary>
	/// The word Sound appears twice because the field is called partySound, so the matching event
	/// string is playPartySoundSound.
	/// </summary>
	void PlayPartySoundSound(object ob){
		partySound.Play ();
	}
	void PlaySeaSound(object ob){
		sea.Play ();
	}
	void PlayStarWarsSound(object ob){
		starWars.Play ();
	}
	void PlayTadaSound(object ob){
		tada.Play ();
	}
	void PlayWhistleSound(object ob){
		whistle.Play ();
	}
	void PlayYesSound(object ob){
		yes.Play ();
	}
	void PlayCarHornSound(object ob){
		carHorn.Play ();
	}
	void PlayReliefSound(object ob){
		relief.Play ();
	}
	void PlaySoccerSound(object ob){
		soccer.Play ();
	}
	void PlayWrestlerSound(object ob){
		wrestler.Play ();
	}
	void PlayWelderSound(object ob){
		welder.Play ();
	}
	void PlayDrillSound(object ob){
		drill.Play ();
	}
	void PlayBowlingSound(object ob){
		bowling.Play ();
	}
	/// <summary>
	/// This is the last handler. Adding a sound takes four pieces: a field, a handler like this
	/// one, a StartListening line and a StopListening line, with the two event strings identical.
	/// </summary>
	void PlayBookSound(object ob){
		book.Play ();
	}
}
