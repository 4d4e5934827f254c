using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen shown before a fight. It sets the initial menu focus, handles navigation and plays its
/// music and sounds.
/// </summary>
public class DefaultVersusModeScreen : VersusModeScreen
{
	public  AudioClip	onLoadSound;			// Sound to play when this screen loads
	public  AudioClip	music;					// Music to play when this screen loads
	public  AudioClip	selectSound;			// Sound to play when a option is selected
	public  AudioClip	cancelSound;			// Sound to play when a option is canceled
	public 	AudioClip	moveCursorSound;		// Sound to play when the player navigates between the options which supports keyboard control
	public float delayBeforePlayingMusic = 0.1f; // Timer before the music starts playing after this screen loads
	// Prevents previous sound effects from keep playing when this screen is loaded
	public bool stopPreviousSoundEffectsOnLoad; 
	/// <summary>
	/// Called every frame
	/// </summary>
	public override void DoFixedUpdate ()
	{
		base.DoFixedUpdate ();

		// Excutes the default navigation system that detects inputs that triggers the highlight function, 
		// controls the cursor movement and detects whether a option was selected
		this.DefaultNavigationSystem (this.moveCursorSound, this.selectSound, this.cancelSound, GoToMainMenu);
	}

	/// <summary>
	/// Called when this screen loads
	/// </summary>
	public override void OnShow ()
	{
		base.OnShow ();

		// Assigns the first option on this screen as the first selectable option
		this.HighlightOption (this.FindFirstSelectable (), null);

		// Plays the music set for this screen, if any
		if (this.music != null) {
			UFE.DelayLocalAction (()=>{
				UFE.PlayMusic(this.music);
			}, this.delayBeforePlayingMusic);
		}

		// Stops previous sound effects, if enabled
		if (this.stopPreviousSoundEffectsOnLoad) {
			// Runs before the delayed clips start, so only earlier sounds are stopped.
			UFE.StopSounds();		
		}

		// Plays the sound this screen loads, if any
		if (this.onLoadSound != null) {
			UFE.DelayLocalAction (()=>{
				UFE.PlaySound(this.onLoadSound);
			}, this.delayBeforePlayingMusic);
		}
	}
}
