using UnityEngine;
using System;
using UnityEngine.Events;

namespace ProgressBar.Utils
{
		/// <summary>
		/// A class that inherates from UnityEvent, used to encapsulate a
		/// list of methods that the progress bar will call when it is completed
		/// </summary>
		[Serializable]
		public class OnCompleteEvent :UnityEvent
		{
		
		}
}
