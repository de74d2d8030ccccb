/*
 * Renders one text line of a mask and holds drawing settings shared by every line. Position and
 * height come from the Infoligne percentages scaled by the parent height. Font size, stroke and
 * colours come from static fields, so changing them affects every line on its next render.
 * Selection lives in the static selectedLigne, is toggled by selectme, and is reported through
 * onselect. The four colours map to the colored enum by position, which lets setcolorlist,
 * getcolorlist and jeudecouleurs swap whole palettes.
 */
using zenlanix.modeles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Metadata;

namespace zenlanix.composantsrazor
{
	public partial class Ligne
	{
		private int _hauteurligne = 20;
		public static string backgroundcolorhex { get; set; } = "#B6B6B6";
		public static string traitlettremotcolorselected { get; set; } = "red";
		public static string traitlettremotcolornotselected { get; set; } = "black";
		public static string fontcolor { get; set; } = "black";
		[Parameter]
		public int parentheight { get; set; }
		[Parameter]
		public int parentwidth { get; set; }
		/// <summary>
		/// Integer division: a 54 px font gives a 5 px stroke, and fonts under 10 px give 0.
		/// </summary>
		private int epaisseurtrait => fontsizepx / 10;
		public static Infoligne? newligne { get; set; } = null;

		public static bool modecreation { get; set; } = true;
		public static Action onselect;
		public static Infoligne? infoligneselectedx { get; set; } = null;
		public static Ligne? selectedLigne { get; set; } = null;
		public static int fontsizepc { get; set; } = 9;
		/// <summary>
		/// Clicking the selected line clears the selection. Otherwise the previous line is
		/// re-rendered so it can drop its highlight. onselect runs in both cases.
		/// </summary>
		private void selectme()
		{
			if (selectedLigne == this)
			{
				selectedLigne = null;
			}
			else
			{
				if (selectedLigne != null)
				{
					selectedLigne.StateHasChanged();
				}
				selectedLigne = this;
			}
			if(onselect!=null) { onselect.Invoke(); }
		}
       
        /// <summary>
        /// The font size is a percentage of the parent height: 9 percent of 600 gives 54 px. It is
        /// 0 until parentheight is set.
        /// </summary>
        private int fontsizepx
		{

			get
			{
				return fontsizepc * parentheight / 100;
			}
		}

		private int centrerectanglex => parentwidth / 2;

        /// <summary>
        /// In creation mode every line is shown, half-faded unless the static modevisu is 0.
        /// Outside creation mode only the transparent line mode hides it.
        /// </summary>
        public string transparence
        {
            get
            {
                if (modecreation)
                {
                    if (modevisu == 0)
                    {
                        return "opacity:1";
                    }
                    return "opacity:0.5";
                }
                if (currentmodeligne == modeligne.transparent) return "opacity:0";
                return "opacity:1";
            }
        }
		private string fillvalue
		{
			get {
				{ return "fill:" + colorof(colored.fond); }
            }
        }
		/// <summary>
		/// In creation mode the outline is red for the selected line and green otherwise. Outside
		/// creation mode there is no outline.
		/// </summary>
		public string strokevalue
		{
			get
			{
				if (modecreation)
				{
					if (isselected)
					{
						return "stroke:rgb(255,0,0)";
					}
					else { return "stroke:rgb(0,255,0)"; }
				}
				else {
					{
						return "stroke:none";
					}
				}
            }
        }
		public enum modeligne
		{
			simple,
			mot,
			lettre,
			initiales,
			transparent
		}
		public enum colored
		{
			fond,
			trait_lettre_mot_selected,
			trait_lettre_mot_not_selected,
			police
		}
		public static string colorof(colored c, string prefixe)
		{
			return prefixe + colorof(c);
		}
		/// <summary>
		/// Values outside the four enum members fall through and give an empty string.
		/// </summary>
		public static string colorof(colored c)
		{
			string res = "";
			switch (c)
			{
				case colored.fond: return backgroundcolorhex;						
				case colored.trait_lettre_mot_selected: return traitlettremotcolorselected;
                case colored.trait_lettre_mot_not_selected: return traitlettremotcolornotselected;
                case colored.police: return fontcolor;
			}
			return res;
		}
		/// <summary>
		/// Values outside the four members are ignored.
		/// </summary>
		public static void setcolor(colored c,string stcolor)
		{
			switch (c)
			{
                case colored.trait_lettre_mot_selected:
                    traitlettremotcolorselected = stcolor;
                    break;
                case colored.trait_lettre_mot_not_selected:
                    traitlettremotcolornotselected = stcolor;
                    break;
                case colored.fond:
					backgroundcolorhex = stcolor;
					break;					
				case colored.police:
					fontcolor = stcolor;
					break;
			}
		}
		private int _ypos;
		[Parameter]
		public Infoligne infoligne
		{
			get { return _infoligne; }
			set { _infoligne = value; litinfoligne(); }
		}
		/// <summary>
		/// Example: pctop 10 and pcheight 5 with parentheight 600 give a position of 60 and a
		/// height of 30. If parentheight is still 0 when infoligne is assigned, the previous values
		/// stay until updaterender re-reads them.
		/// </summary>
		private void litinfoligne()
		{
			if (this.parentheight != 0)
			{
				this._ypos = _infoligne.pctop * parentheight / 100;
				this._hauteurligne = _infoligne.pcheight * parentheight / 100;
            }
		}

		private int ycentre
		{

			get { return _ypos + this.hauteurlignepx / 2; }
		}
		private int propfontsizepx(double prop)
		{
			return (int)(fontsizepx * prop);
		}
		private int ytrait
		{
			get {
				// The baseline sits below the centre by the font size over 2.2, truncated: a 54 px
				// font puts it 24 px lower.
				return (int)(this.ycentre + this.fontsizepx / 2.2); }
		}
		
		private int hauteurlignepx => _hauteurligne;
		private Infoligne _infoligne;
		private int ypos
		{
			get { return _ypos; }
			set { _ypos = value; }
		}
		/// <summary>
		/// With integer division this always equals _ypos.
		/// </summary>
		private int ytoprect
		{

			get { return ycentre - (this.hauteurlignepx / 2); }

		}
		
		public modeligne currentmodeligne { get; set; }

		

		public void updaterender()
		{
			litinfoligne();
			this.StateHasChanged();
		}
		public void traitecontenu()
		{
			string[] mots = this.infoligne.contenu.Split(" ");

			
		}

		public static int modevisu { get; set; }
		private int nbmots { get => this.infoligne.contenu.Split(" ").Length; }
        /// <summary>
        /// Only the initiales mode produces text: "le petit chat" gives " l p c", with a leading
        /// space, and empty words from double spaces are skipped. Every other mode gives an empty
        /// string.
        /// </summary>
        public string affichecontenu { 
			get {
				string res = ""; 
				switch (this.currentmodeligne) { 
					case modeligne.initiales: {
							foreach (string motcourant in this.infoligne.contenu.Split(" "))
							{
								if (!string.IsNullOrEmpty(motcourant)) {

									res += " " + motcourant.Substring(0, 1);
								}
							}
							break;
						} 
					
				}
				return res;
            } 
		}
		/// <summary>
		/// Compares the Infoligne references, so two components sharing the same Infoligne both
		/// count as selected.
		/// </summary>
		public bool isselected { get { 
				if (selectedLigne == null) { return false; }
				return infoligne == selectedLigne.infoligne;
			
			} }

		private string strokecolor { get {
				if (this.isselected) { return colorof(colored.trait_lettre_mot_selected); }
				return colorof(colored.trait_lettre_mot_not_selected);
            } }
		/// <summary>
		/// Static initializers run in textual order, so both lists capture the colour values set
		/// above.
		/// </summary>
		public static List<string> defaultcolors { get; set; } = getcolorlist();
		public static List<string> dedicatedcolors { get; set; } = getcolorlist();
        /// <summary>
        /// Entry i sets the colour at enum position i: fond, selected stroke, unselected stroke,
        /// then font. Null or empty entries keep the current colour, and entries past the fourth
        /// are ignored.
        /// </summary>
        public static void setcolorlist(List<string> lst)
        {
			
			if (lst != null)
			{
				for (int i = 0; i < lst.Count; i++)
				{
					if (!string.IsNullOrEmpty(lst[i]))
					{
						setcolor((colored)i, lst[i]);
					}
				}
			}
        }

        /// <summary>
        /// Lists the colours in enum order, the same order setcolorlist reads.
        /// </summary>
        public static List<string> getcolorlist()
        {
            List<string> res = new List<string>();
			Array arr = Enum.GetValues(typeof(colored));
			foreach (colored c in arr)
			{
				res.Add(colorof(c));
			}
			return res; 
        }
		private static int _jeudecouleurs = 0;
        /// <summary>
        /// Switching from 0 to 1 applies the saved dedicated palette. Switching from 1 to 0 first
        /// saves the current colours as the dedicated palette, then applies the defaults. Any other
        /// change only stores the value.
        /// </summary>
        public static int jeudecouleurs { get => _jeudecouleurs; 
			set
			{
				if (_jeudecouleurs != value)
				{
					switch (_jeudecouleurs)
					{
						case 0:
							switch (value)
							{
								case 1: //retour a un jeu dédié
									setcolorlist(dedicatedcolors); break;
							}
							break;
						case 1:
							switch (value)
							{
								case 0:	//importatnt, avant de passer au jeux par défaut, on sauvegarde les couleurs utilisées
									dedicatedcolors = getcolorlist();
									setcolorlist(defaultcolors);
									break;
							}
							break;
					}
					_jeudecouleurs = value;
		}
            } }
    }
}
