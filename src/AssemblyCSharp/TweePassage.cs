using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Data for one passage: title, tags (key to value), body and four string lists. The lists start
	/// empty rather than null.
	/// </summary>
	[System.Serializable]
	public class TweePassage : MonoBehaviour 
	{	
		public string title;
		public System.Collections.Generic.Dictionary<string, string> tags = new System.Collections.Generic.Dictionary<string, string> ();
		public string body;
		public System.Collections.Generic.List<string> response = new System.Collections.Generic.List<string> ();
		public System.Collections.Generic.List<string> nav = new System.Collections.Generic.List<string> ();
		public System.Collections.Generic.List<string> player = new System.Collections.Generic.List<string> ();
		public System.Collections.Generic.List<string> patron = new System.Collections.Generic.List<string> ();

	}
}
