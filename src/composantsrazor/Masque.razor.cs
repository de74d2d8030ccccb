/*
 * Lays out the mask over the video. Lines are spaced by a percentage of the height around a
 * vertically centred point. Selecting or replacing the mask clears the shared Ligne selection.
 * Corner clicks send a command to the parent or return to the start page. visuligne reads and
 * changes the display mode of the selected line.
 */
using zenlanix.Utils;
using zenlanix.modeles;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace zenlanix.composantsrazor
{
    public partial class Masque
    {
        private int _width = 0;
        private int decalagevertical = 0;

        [Parameter]
        public int height { get; set; }
        [Parameter]
        public int width { get; set; }
        [Parameter]
        public EventCallback<Ligne> masqueonselectligne { get; set; }
        [Parameter]
        public EventCallback<int> masqueonselectcmd { get; set; }

        public int margecontroles { get; set; }

        [Parameter]
        public int nblignes { get => _nblignes; set { _nblignes = value; this.StateHasChanged(); } }
        public void updatedim()
        {
            StateHasChanged();

        }

        /// <summary>
        /// Example: height 800 with margecontroles 10 gives 720.
        /// </summary>
        private int reducedheight => height - prop(this.height, this.margecontroles);
        int prop(int origine, int pourcentage)
        {
            return origine * pourcentage / 100;
        }
        Formmodel formmodel = new Formmodel();
        int _nblignes = 2;
        private int hauteurligne = 20;

        public void sethauteurligne(int v)
        {
            this.hauteurligne = v;
            StateHasChanged();
        }
        private class Formmodel
        {

            public Formmodel() { }
        }
        int espacementligne = 10;
        private int yligne(int n)
        {
            int res = 0;
            res = n * prop(height, espacementligne);
            res = centery(-hauteurligne / 2) + res;
            return res;


        }
        private Infomasque _infomasque;
        public Infomasque infomasque
        {
            get { return _infomasque; }
            // Assigning a new mask clears the selected line, because it would still belong to the
            // previous mask.
            set { _infomasque = value; Ligne.selectedLigne = null; this.StateHasChanged(); }
        }
        public void updaterender()
        {
            this.StateHasChanged();
        }
        /// <summary>
        /// The getter returns simple when no line is selected. The setter writes to the selected
        /// line and re-renders only that line, so it needs a selection.
        /// </summary>
        private Ligne.modeligne visuligne
        {
            get
            {
                if (Ligne.selectedLigne != null)
                {
                    return Ligne.selectedLigne.currentmodeligne;
                }
                return Ligne.modeligne.simple;
            }
            set
            {
                if (value != visuligne)
                {
                    Ligne.selectedLigne.currentmodeligne = value;
                    Ligne.selectedLigne.updaterender();
                }
            }
        }

        [Inject] NavigationManager nm { get; set; }


        private void btnclicked()
        {

        }


		bool modemenu = false;
		/// <summary>
		/// Toggles the menu and sends command 0 to the parent.
		/// </summary>
		private void leftcornerclicked()
		{ 
			modemenu= !modemenu;
            masqueonselectcmd.InvokeAsync(0);
        }
        private void rightcornerclicked()
        {
			nm.NavigateTo("",false,false);
        }
		public void selectligne()
		{
		}
		private int centerx(int delta)
		{
			return prop(this.width, 50)+delta;
		}
		private int centery(int delta)
		{
			// decalagevertical shifts the centre by a percentage of the height: 10 moves it from
			// 50 to 60 percent.
			return prop(this.height,50+decalagevertical)+delta;
		}
	}
}
