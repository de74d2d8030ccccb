using zenlanix.composantsrazor;
using zenlanix.helpers;
using Microsoft.JSInterop;
using System.Text.Json.Serialization;

namespace zenlanix.modeles
{
	public class Infoligne
	{
		public int pctop { get; set; }
		public int pcheight { get; set; }
		public string contenu { get; set; } = "";
	}

	public class Infomasque
	{
		public int greylevel { get; set; }
		public double attime { get; set; }
		public double avancedediee { get; set; } = 0;
		/// <summary>
		/// The shared default applies unless this mask opts into its own value.
		/// </summary>
		public double avance
		{
			get
			{
				if (utiliseavancepardefaut)
				{
					return avancepardefaut;
				}
				else {
					return avancedediee;
                }
			}
		}
		public List<Infoligne> Infolignes { get; set; } = new List<Infoligne>();
		private double _avance;
		public static double avancepardefaut {  get; set; } = 0.3;
		public bool utiliseavancepardefaut { get; set; } = true;
		public Infomasque()
		{
			// The default grey level is set here rather than in an initialiser.
			greylevel = 177;
		}
	}
	public class Karadata
	{
		public Karadata() { }
		public List<string> backgroundcolors { get; set; } = new List<string>();
		/// <summary>
		/// A mask file always holds this list, so a JSON object without it, such as a settings file,
		/// is not read as one.
		/// </summary>
		[JsonRequired]
		public List<Infomasque> masquelist { get; set; }
		/// <summary>
		/// Takes the current static font size when the instance is created.
		/// </summary>
		public int fontsizepc { get; set; } = Ligne.fontsizepc;
		public int jeudecouleurs { get; set; }
    }
}
