using System.Media;
using System.Reflection;

namespace BAG
{
	/// <summary>
	/// Plays the program's embedded wave resources.
	/// </summary>
	public class Sound
	{
		/// <summary>
		/// Starts playing an embedded wave resource and returns without waiting for its end.
		/// </summary>
		/// <param name="name">Resource name, such as BAG.claves.wav</param>
		public static void Play (string name)
		{
			SoundPlayer sp = new SoundPlayer (Assembly.GetExecutingAssembly ().GetManifestResourceStream (name));
			sp.Play ();
		}
	}
}
