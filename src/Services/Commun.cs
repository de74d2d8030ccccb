/*
 * Shared layout state: two flags and two events. A caller sets a flag, then calls notifiernavmenu
 * or notifierlayout so every subscriber to the matching event can re-read it.
 */
namespace zenlanix.Services
{
    public class Commun
    {
        public bool masquesidebar { get; set; }
        public bool hidenavmenu { get; set;}
        public event Action? OnChangenavmenu;
        public event Action? OnChangelayout;
        private void NotifyStateChangednavmenu() => OnChangenavmenu?.Invoke();
        private void NotifyStateChangedlayout() => OnChangelayout?.Invoke();
        public void notifiernavmenu()
        {
            NotifyStateChangednavmenu();
        }
		public void notifierlayout()
		{
			NotifyStateChangedlayout();
		}
        
        

    }
}
