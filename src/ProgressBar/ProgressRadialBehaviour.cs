using UnityEngine;
using UnityEngine.UI;
using ProgressBar.Utils;

namespace ProgressBar
{
		/// <summary>
		/// This component is responsible for
		/// the behaviour of the radial progress
		/// prefab. It is based on the standard
		/// Image component that uses radial fills.
		/// Properties include progress speed and complete events.
		/// </summary>
		[RequireComponent(typeof(Image))]
		public class ProgressRadialBehaviour : MonoBehaviour, IIncrementable, IDecrementable
		{
		
				// ----------------------------------
				// Attributes
				// ----------------------------------
		
		
		
				/// <summary>
				/// This references the radial fill Image
				/// object in the Unity scene
				/// </summary>
				Image m_Fill;
		
				/// <summary>
				/// This is a reference to a Text component that is attached to the
				/// radial progress bar. The script will set the text of this component
				///	to be the fill amount of the radial progress from 0 to 100 as 
				///	an int
				/// </summary>
				[SerializeField]
				private Text m_AttachedText;
		
		
				/// <summary>
				/// This is the speed of the radial filing mechanism
				///	Set in the inspector
				/// </summary>
				public float ProgressSpeed;
		
				/// <summary>
				/// Determines if it should invoke its
				/// OnComplete event when it has filled
				/// navigating into its own inspector
				/// </summary>
				public bool TriggerOnComplete;
		
				/// <summary>
				///    This is the value of the radial fill progress bar.
				///	Default of 20, range of 0-1.
				/// </summary>	
				private float m_Value = 20;
		
				/// <summary>
				/// This is a list of methods that are invoked
				/// when the progress bar has completed.
				/// Change in the inspector
				/// </summary>
				[SerializeField]
				private OnCompleteEvent OnCompleteMethods;
		
		
				/// <summary>
				/// Property method for attribute m_Value
				/// Lowest is 0
				/// Highest is 1
				/// 
				/// </summary>
				public float Value {
						// Returns a rounded percentage (0 to 100), not the 0-1 fill. For example,
						// 0.456 gives 46.
						get { return Mathf.Round (m_Value * 100); }
						// Takes a percentage, not a 0-1 fraction.
						set { this.SetFillerSizeAsPercentage (value); }
				}
		
		
				/// <summary>
				/// This is an intermediate value
				/// used to smoothly progress between
				/// values
				/// </summary>
				public float TransitoryValue {
						get;
						private set;
				}
				
				public bool isDone {
						get {
								return m_Value == 1;
						}
				}
		
				public bool isPaused {
						get {
								// True once the animated value has caught up with the target.
								return TransitoryValue == m_Value;
						}
				}
		
		
		
				// ----------------------------------
				// Functions
				// ----------------------------------
		
		
				// Use this for initialization 
				void Start ()
				{
						m_Fill = GetComponent<Image> ();			// Fetch the Image from the GameObject		
						m_Value = 0;		
						// Start begins the bar empty. RequireComponent guarantees the Image is
						// there.
						SetFillerSize(0f);
				}


				void OnGUI() 
				{
					int viewWidth = Screen.width;
					// The font scales with screen width. For example, 1050 px gives size 30.
					int perc = (int) (viewWidth / 35.0f);
					if (m_AttachedText) {
							m_AttachedText.fontSize = perc;
					}

				}
		
		
				// Update is called once per frame
				void Update ()
				{
						// Turn Time is read as a percentage, so Time 45 gives 0.45, and no current
						// turn gives 0. This runs every frame, so values set through Value,
						// IncrementValue or DecrementValue last only until the next Update.
						m_Value = Game.CurrentTurn != null ? ((float)Game.CurrentTurn.Time / 100) : 0;
						

						if(this.TransitoryValue != m_Value)
		{
							float val = m_Value - TransitoryValue;
							if (val > 0) {
									// Steps toward the target at ProgressSpeed per second. For
									// example, speed 0.5 at 60 fps moves about 0.0083 per frame.
									TransitoryValue += ProgressSpeed * Time.deltaTime;
									// Snaps onto the target so the step cannot overshoot and
									// bounce back and forth.
									if (TransitoryValue >= m_Value) { 
											TransitoryValue = m_Value;
									}
		
							} else if (val < 0) {
									TransitoryValue -= ProgressSpeed * Time.deltaTime;
									if (TransitoryValue <= m_Value) {
											TransitoryValue = m_Value;
									}
							}
		
							// Keeps the shown fill within 0-1 even when Time is above 100.
							if (TransitoryValue >= 1f)
			{
									TransitoryValue = 1f;	
							} else if (TransitoryValue < 0f) {
									TransitoryValue = 0f;
							}
							// Reaching the full fill calls the inspector's completion listeners once.
							if (TriggerOnComplete && TransitoryValue == 1f && m_Fill.fillAmount < 1f) {
									OnComplete ();
							}
							this.SetFillerSize (TransitoryValue);
					}
				}
		
		
		
		
				/// <summary>
				///   Sets the fill value of the radial
				///	progress bar. Range from 0-1
				/// </summary>
				public void SetFillerSize (float fill)
				{		
						if (m_AttachedText) {
								// Shows the fill as a whole percent, e.g. 0.456 becomes "46".
								m_AttachedText.text = Mathf.RoundToInt (fill * 100).ToString ();
						}
						m_Fill.fillAmount = fill; 
						

				}
		
				/// <summary>
				/// Sets the size of the filler as a percentage
				/// 0 to 100 where it like
				/// 0 = 0 , 0.5 = 50, 1 = 100
				/// </summary>
				/// <param name="Percent">Percent.</param>
				public void SetFillerSizeAsPercentage (float Percent)
				{
						// Clamped to 0-1. For example, 150 gives 1 and -10 gives 0.
						m_Value = Percent / 100;
						if (m_Value < 0) {
								m_Value = 0;
						} else if (m_Value > 1) {
								m_Value = 1;
						}
				}
		
		
		
				/// <summary>
				///	Called when the fill reaches max.
				/// Triggers OnComplete with the inspector
				/// </summary>
				public void OnComplete ()
				{
						OnCompleteMethods.Invoke ();
				}

		
		
				/// <summary>
				///  Increments the value based
				/// on the amount passed in.
				/// </summary>
				/// <param name="inc">Inc.</param>
				public void IncrementValue (float inc)
				{
						// inc and dec are percentages. An inc of 5 adds 0.05.
						m_Value += inc / 100;
						if (m_Value > 1)
								m_Value = 1;
				}
		
				/// <summary>
				///  Decrements the value based
				/// on the value passed in.
				/// </summary>
				/// <param name="dec"></param>
				public void DecrementValue (float dec)
				{
						m_Value -= dec / 100;
						if (m_Value < 0)
								m_Value = 0;
				}
		
		
		}
		
}
